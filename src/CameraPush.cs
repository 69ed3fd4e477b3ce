/*
 * Scrolls the camera upward after the Goat in levels 2 and 3, starting 1.5 seconds after play
 * begins.
 */
using UnityEngine;
using System.Collections;

public class CameraPush : MonoBehaviour {

	Transform trans;
	public Vector3 pos;
	public GameObject players;
	public float limitDistance;
	public float amountToAdd;
	public float speed;
	public float addNow;
	public float dist;
	public bool isStart;
	GameManager manager;

	// Use this for initialization
	void Start () {
		isStart = true;
		trans = transform;
		pos = trans.position;
		manager = GameObject.FindWithTag("Manager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {

		// A new StartGame coroutine starts every frame in these levels. Each one sets players and
		// clears isStart after its wait.
		if(Application.loadedLevel == 2 || Application.loadedLevel == 3){
			StartCoroutine(StartGame());
		}else{
			isStart = true;
		}

		if(!isStart){

			dist = pos.y - players.transform.position.y;

			if(!manager.isTime){
				dist = pos.y - (players.transform.position.y + 2); 
			}

			// The camera moves by -dist*3 per second while dist is below limitDistance. For
			// example, with the goat 2 above, pos.y grows by 6*deltaTime. Outside time-attack, the
			// target sits 2 units above the goat.
			if(dist < limitDistance)
			{
				pos.y += -dist*Time.deltaTime*3;
				
			}
			trans.position = pos;
		}
	}

	public IEnumerator StartGame()
	{
		yield return new WaitForSeconds (1.5f);
		players = GameObject.Find("Goat");
		isStart = false;
	}


}
