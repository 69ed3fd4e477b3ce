using UnityEngine;

/// <summary>
/// Counts frames for each second of level time and shows the last count; it survives scene loads.
/// </summary>
public class FPSDisplayScript : MonoBehaviour {

	float timeA;
	public int fps;
	public int lastFPS;
	public GUIStyle textStyle;

	// Use this for initialization
	void Start () {
		timeA = Time.timeSinceLevelLoad;

		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {

		// Level time starts again at each scene load, and so does the count.
		if(Time.timeSinceLevelLoad < timeA){
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}

		if(Time.timeSinceLevelLoad - timeA <= 1){
			fps++;
		}else{
			// The +1 adds back the frame that closes the window, which is not counted in fps.
			lastFPS = fps+1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
	}

	void OnGUI(){
		GUI.Label(new Rect(450,5,30,30),""+lastFPS,textStyle);
	}
}
