using UnityEngine;

public class Mute_Killer : MonoBehaviour {

	public GameObject muteObject;
	public SpriteRenderer mute;
	public SpriteRenderer mute1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Turns the mute controls back on whenever scene 1 is loaded.
		if(Application.loadedLevel == 1){
			muteObject.SetActive(true);
			mute.enabled = true;
			mute1.enabled = true;
		}
	}
}
