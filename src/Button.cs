/*
 * A touch-driven two-state button. Touch down or stay shows downSprite and sets isDown. Touch up
 * or exit shows upSprite and sets isUp. The two flags always hold opposite values.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public Sprite upSprite;
	public Sprite downSprite;
	SpriteRenderer sr;
	public bool isDown;
	public bool isUp;

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer>();	
	}
	
	void OnTouchDown () {
		sr.sprite = downSprite;
		isDown = true;
		isUp = false;
	}


	void OnTouchStay () {
		sr.sprite = downSprite;
		isDown = true;
		isUp = false;
	}

	void OnTouchUp () {
		sr.sprite = upSprite;
		isDown = false;
		isUp = true;
	}

	void OnTouchExit () {
		sr.sprite = upSprite;
		isDown = false;
		isUp = true;
	}
}
