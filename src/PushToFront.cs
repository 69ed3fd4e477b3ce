using UnityEngine;

public class PushToFront : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        // The "Foreground" sorting layer must exist in the project's layer list.
        gameObject.GetComponent<MeshRenderer>().sortingLayerName = "Foreground";
        // Order 50 draws this mesh above anything lower on the same layer.
        gameObject.GetComponent<MeshRenderer>().sortingOrder = 50;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
