using UnityEngine;
using System.Collections;

public class Intro_Controller : MonoBehaviour {

	public GameObject button;
	public GameObject copyright;
	public int levelToLoad;
	public float waitTime;
	public bool tablet;

	private IEnumerator start2()
	{
		yield return new WaitForSeconds (waitTime);
		animation.CrossFade ("Finger Drop");
		button.animation.CrossFade ("Button Down");
		yield return new WaitForSeconds (0.3f);
		gameObject.audio.Play ();
		yield return new WaitForSeconds (0.55f);
		copyright.animation.CrossFade ("Appear");
		copyright.audio.Play ();

		// After this last wait the next level (the menu) opens.
		yield return new WaitForSeconds (1.6f);
		Application.LoadLevel (levelToLoad);
	}

	// Use this for initialization
	void Start () {
		
			StartCoroutine(start2());

	}

	// Update is called once per frame
	void Update () {
	}
}
