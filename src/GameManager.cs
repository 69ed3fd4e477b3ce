/*
 * Holds the state and rules of a run. While isGame is set, Update takes the grounded player's
 * height as meters. In classic mode it sets run speed by height bands and ends the run when lives
 * reach zero. In time-attack mode it counts gameTimer down to the end instead. Ending the run
 * shows the game-over panel and an ad; time then stops once both isOver and canStop are set, and
 * bestMeters is saved on quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public bool isGame;
	public bool isOver;
	public bool isPause;
	public bool isMenu;
	public bool isTime;
	public bool canStop;
	public float gameTimer;
	public GameObject player;
	public Sprite deadPlayer;
	public Sprite alivePlayer;
	public AudioClip badBip;
	public AudioClip hitSound;
	AudioSource audio;
	public List<GameObject> hearts = new List<GameObject>();
	public int life;
	public float meters;
	public float bestMeters;
	public float lastMeters;
	public Animator characterAnim;
	CharacterMovement pm;
	public GameObject rectInGame;
	public GameObject rectOver;
	public AdsCaller adsCaller;
	public bool isStart;
	float oldSpeed;

	// Use this for initialization
	void Start () {
		// Time.timeScale carries across scene loads, so a run that ended paused would otherwise
		// start frozen.
		Time.timeScale = 1;
		isStart = true;
		adsCaller = GetComponent<AdsCaller>();
		if(isMenu){
			StartCoroutine(ShowAppLovin());
		}
		audio = GetComponent<AudioSource>();
		bestMeters = PlayerPrefs.GetFloat("best");
		pm = player.GetComponent<CharacterMovement>();
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Space))
		{
			Application.CaptureScreenshot("c:/sn.png");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape marks the run over without clearing isGame, which stops time only when
			// canStop is set.
			isOver = true;
		}

		if(isGame){

			isStart = false;

			if(player.transform.position.y > 0){
				if(pm.grounded){
					// meters changes only while grounded, so it tracks landed height, not jump
					// peaks.
					meters = player.transform.position.y;
				
				if(!isTime){

						// Bands: below 25 gives 5, 25 to 50 gives 5.25, up to 75 gives 5.5, up to
						// 100 gives 6, up to 150 gives 6.1, above gives 6.2. Exactly 25, 50, 75,
						// 100 or 150 matches no band, so speed keeps its last value.
						if(meters < 25){

							pm.speed = 5;

						}else if(meters > 25 && meters < 50){
							
							pm.speed = 5.25f;
							
						}else if(meters > 50 && meters < 75){
							
							pm.speed = 5.5f;
							
						}else if(meters > 75 && meters < 100){
							
							pm.speed = 6;
							
						}else if(meters > 100 && meters < 150){
							
							pm.speed = 6.1f;
							
						}else if(meters > 150){
							
							pm.speed = 6.2f;
							
						}
						// The bands set how fast the goat runs; it keeps running the way it faces.
						pm.speed = Mathf.Sign(pm.scale.x) * Mathf.Abs(pm.speed);
					
				}
				}
			}else{
				meters = 0;
			}



			if(lastMeters > bestMeters)
			{
				bestMeters = lastMeters;
			}

			if(isTime)
			{
				gameTimer -= Time.deltaTime;

				// Ending a time-attack run also sets the animator's Alive parameter to isOver,
				// which is now true.
				if(gameTimer <= 0)
				{
					audio.PlayOneShot (badBip);
					isGame = false;
					isOver = true;
					rectOver.SetActive(true);
					adsCaller.ShowChartBoost();
					characterAnim.SetBool("Alive",isOver);
				}
			}else{
				if(life <= 0)
				{
					isGame = false;
					isOver = true;
					rectOver.SetActive(true);
					adsCaller.ShowChartBoost();
				}
			}
		}
		// isStart is set in Start and cleared on the first isGame frame. Until then, Update leaves
		// timeScale alone.
		if(!isStart){
			if(isOver && canStop)
			{
				Time.timeScale = 0;
			}else{
				Time.timeScale = 1;
			}
		}

	}

	/// <summary>
	/// Menu scenes request the ShowAppLovin ad 1.1 s after Start.
	/// </summary>
	public IEnumerator ShowAppLovin (){
		
		yield return new WaitForSeconds(1.1f);
		
		adsCaller.ShowAppLovin();
		
	}

	void OnApplicationQuit(){
		PlayerPrefs.SetFloat("best",bestMeters);
	}
}
