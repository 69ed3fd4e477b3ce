using UnityEngine;

/// <summary>
/// Touch input for the game scenes' camera: sends the finger's OnTouch messages to the object it is on.
/// </summary>
public class TouchInput : MonoBehaviour {

	Ray ray;
	RaycastHit rayCastHit;
	GameObject touched;

	// Update is called once per frame
	void Update () {

		GameObject hit = null;
		if(Input.GetMouseButton(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out rayCastHit,float.PositiveInfinity)){
				hit = rayCastHit.transform.gameObject;
			}
		}

		// The object the finger was on hears that it was lifted, or that the finger slid off it.
		if(touched != null && touched != hit){
			if(Input.GetMouseButton(0)){
				touched.SendMessage("OnTouchExit");
			}else{
				touched.SendMessage("OnTouchUp");
			}
		}

		if(hit != null){
			if(hit == touched){
				hit.SendMessage("OnTouchStay");
			}else{
				hit.SendMessage("OnTouchDown");
			}
		}
		touched = hit;
	}
}
