/*
 * Runs the main menu. Each left click raycasts into 3D colliders and acts on the hit object's
 * name: starting a mode, exiting, blinking, or toggling mute. Both mode loads play the same timed
 * sequence of animator triggers before loading their scene. Exit shows an exit ad only once the
 * menu has been open for more than five seconds.
 */
using UnityEngine;
using System.Collections;

public class ChooseMode : MonoBehaviour {

	Ray ray;
	/// <summary>
	/// Physics.Raycast only hits 3D colliders, so the menu buttons need them.
	/// </summary>
	RaycastHit rayCastHit;

	public GameObject menuGoat;
	public GameObject runningGoat;
	public GameObject idleGoat;
	public GameObject muteObject;
	public AudioSource goatSound;
	public AudioSource music;
	public TextMesh Text3D_classicModeBestHeight;
	public SpriteRenderer classicButton;
	public SpriteRenderer timeAButton;
	public SpriteRenderer timeAButton2;
	public bool muted;
	public bool mutedAll;
	/// <summary>
	/// While this is set, Update forces the camera animator's IsMenu to true every frame. The load
	/// coroutines clear it before setting IsMenu to false.
	/// </summary>
	public bool canChangeisMenu;
	public Color classicCol;
	public Color timeACol;
	public SpriteRenderer mute;
	public SpriteRenderer mute1;

	public Animator baaAnim;
	public Animator cameraAnim;
	public Animator eyes;
	public Animator muteAllAnim;
	public Animator muteAnim;
	public GameObject muteAnimObject;
	public GameObject muteAllAnimObject;

	public GameManager manager;
	public bool adsOnExit;
	public float waitTime;

	// Use this for initialization
	void Start () {
		muteAllAnimObject = GameObject.Find("Mute Anim 1");
		muteAnimObject = GameObject.Find("Mute Anim");
		muteObject = GameObject.Find("Mute Colliders");
		muteAnim = muteAnimObject.GetComponent<Animator>();
		muteAllAnim = muteAllAnimObject.GetComponent<Animator>();
		// Reads the "best" key that GameManager saves on quit, rounded to whole metres; for
		// example, 42.6 shows as "Best Height: 43m".
		Text3D_classicModeBestHeight.text = "Best Height: " + PlayerPrefs.GetFloat("best").ToString("0") + "m";
		mute = muteAnimObject.GetComponentInChildren<SpriteRenderer>();
		mute1 = muteAllAnimObject.GetComponentInChildren<SpriteRenderer>();
	}

	// Update is called once per frame
	void Update () {

		// waitTime counts menu seconds. Once it passes 5, adsOnExit latches true and never resets
		// here.
		if(!adsOnExit){
			waitTime += 1*Time.deltaTime;
			if(waitTime > 5){
				adsOnExit = true;
			}
		}

		if(canChangeisMenu){
			if(cameraAnim != null){
				cameraAnim.SetBool("IsMenu",true);
			}else{
				// The animator is fetched lazily, so the frame that finds it does not set IsMenu.
				cameraAnim = GameObject.Find("Main Camera").GetComponent<Animator>();
			}
		}

		if(Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(ray,out rayCastHit,float.PositiveInfinity)){
				if(rayCastHit.transform.name == "button_classicMode"){
					classicButton.color = classicCol;
					StartCoroutine(LoadClassic());
				}

				if(rayCastHit.transform.name == "button_timeAttackMode"){
					timeAButton.color = classicCol;
					timeAButton2.color = classicCol;
					StartCoroutine(LoadTimeAttack());
				}

				if(rayCastHit.transform.name == "button_exit"){
					rayCastHit.transform.GetComponent<SpriteRenderer>().color = Color.red;
					StartCoroutine(Exit());
				}

				if(rayCastHit.transform.name == "button_blink"){
					eyes.SetTrigger("Blink");
				}

				// button_mute silences all audio through AudioListener.volume and pairs with
				// muteAnim and mutedAll. button_muteMusic mutes only the music source and pairs
				// with muteAllAnim and muted.
				if(rayCastHit.transform.name == "button_mute")
				{
					if(!mutedAll){
						muteAnim.SetBool("muted",true);
						AudioListener.volume = 0;
						mutedAll = true;
					}else if(mutedAll){
						muteAnim.SetBool("muted",false);
						AudioListener.volume = 1;
						mutedAll = false;
					}
				}

				if(rayCastHit.transform.name == "button_muteMusic")
				{
					if(!muted){
						muteAllAnim.SetBool("muted",true);
						music.mute = true;
						muted = true;
					}else if(muted){
						muteAllAnim.SetBool("muted",false);
						music.mute = false;
						muted = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// The short wait lets the red tint show first. After that, either AdsCaller shows the ad and
	/// quits two seconds later, or the game quits after 0.25 s.
	/// </summary>
	public IEnumerator Exit (){
		yield return new WaitForSeconds(0.1f);


		
		if(adsOnExit){
			// manager must be set in the Inspector, since Start never assigns it.
			manager.adsCaller.ShowChartBoostOnExit();
		}else{
			Invoke("ExitGameNow",0.25f);
		}
		
	}
	
	private void ExitGameNow (){
		Application.Quit();
	}

	/// <summary>
	/// The timeline is: the tap starts the animations, 0.16 s later the button tint resets and the
	/// camera plays, and 1.2 s after that the mute controls hide and the scene loads.
	/// </summary>
	public IEnumerator LoadClassic()
	{
		baaAnim.SetTrigger("Pan");
		goatSound.Play();
		menuGoat.GetComponent<Animator>().SetTrigger("Start");
		idleGoat.SetActive(false);
		// Find returns only active objects, so a second tap finds "Eyes" hidden already.
		GameObject eyesObject = GameObject.Find("Eyes");
		if(eyesObject){
			eyesObject.SetActive(false);
		}
		runningGoat.SetActive(true);
		yield return new WaitForSeconds(0.16f);
		classicButton.color = timeACol;
		Camera.main.GetComponent<Animator>().SetTrigger("Play");
		yield return new WaitForSeconds(1.2f);
		// The mute colliders are found again if the reference has turned null. Find only returns
		// active objects.
		if(!muteObject){
			muteObject = GameObject.Find("Mute Colliders");
		}
		muteObject.SetActive(false);
		mute.enabled = false;
		mute1.enabled = false;
		canChangeisMenu = false;
		// cameraAnim is only assigned by Update, after canChangeisMenu has been set.
		cameraAnim.SetBool("IsMenu",false);
		Camera.main.GetComponent<Animator>().SetTrigger("Rise");
		Application.LoadLevel("ClassicMode");
	}
	
	/// <summary>
	/// Runs the same sequence as LoadClassic, tinting both time-attack buttons and loading the
	/// TimeAttack scene.
	/// </summary>
	public IEnumerator LoadTimeAttack()
	{
		baaAnim.SetTrigger("Pan");
		goatSound.Play();
		menuGoat.GetComponent<Animator>().SetTrigger("Start");
		idleGoat.SetActive(false);
		GameObject eyesObject = GameObject.Find("Eyes");
		if(eyesObject){
			eyesObject.SetActive(false);
		}
		runningGoat.SetActive(true);
		yield return new WaitForSeconds(0.16f);
		timeAButton.color = timeACol;
		timeAButton2.color = timeACol;
		Camera.main.GetComponent<Animator>().SetTrigger("Play");
		yield return new WaitForSeconds(1.2f);
		if(!muteObject){
			muteObject = GameObject.Find("Mute Colliders");
		}
		muteObject.SetActive(false);
		mute.enabled = false;
		mute1.enabled = false;
		canChangeisMenu = false;
		cameraAnim.SetBool("IsMenu",false);
		Camera.main.GetComponent<Animator>().SetTrigger("Rise");
		Application.LoadLevel("TimeAttack");
	}
}
