using UnityEngine;

/// <summary>
/// Has only empty Start and Update.
/// </summary>
public class AnimationStopper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
