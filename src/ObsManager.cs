/*
 * Builds the climbing course in batches of five rows. Each row is a preObs instance placed 1.9
 * units above the last and parented here. Classic rows stand at one x and each hides one plank;
 * time-attack rows take random x positions. Each batch ends by placing a spawner on the batch's
 * second row and handing it this manager, and spawnerCall continues from lastY. Restart destroys
 * every child and starts again from y -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObsManager : MonoBehaviour {

	public GameObject preObs;
	public List<GameObject> obstacles = new List<GameObject>();
	public GameObject theSpawner;
	/// <summary>
	/// lastY is the height of the next row and only grows between restarts.
	/// </summary>
	float lastY;
	float lastX;
	/// <summary>
	/// luck is the index of the plank a row hides. It carries over from row to row and from batch
	/// to batch.
	/// </summary>
	int luck;
	int preLuck;
	int lastLuck;
	GameManager manager;

	// Use this for initialization
	void Start () {
		manager = GameObject.FindWithTag("Manager").GetComponent<GameManager>();
		Restart();
	}

	public void Restart()
	{
		// Destroy takes effect at the end of the frame, so looping over the children is not
		// disturbed.
		foreach(Transform child in transform)
		{
			Destroy(child.gameObject);
		}
		obstacles = new List<GameObject>();

		lastY = -1;
		if(manager.isTime){
			spawn();
		}else{
			newSpawn();
		}
	}

	public void spawnerCall()
	{
		if(manager.isTime){
			spawn();
		}else{
			newSpawn();
		}
	}

	void newSpawn(){

		// Every classic row sits at x -1.8, and only the hidden plank varies.
		float xx = -1.8f;

		for (int i = 0; i < 5; i++) {

			// After an earlier batch, the first row hides plank 2 if the row below hid plank 0,
			// and plank 0 otherwise. On the very first batch, luck keeps the value it already has.
			if(i == 0)
			{
				if(obstacles.Count > 0)
				{
					preLuck = obstacles[obstacles.Count-1].GetComponent<Planks>().removedObj;
					if(preLuck == 0)
					{
						luck = 2;
					}else{
						luck = 0;
					}
				}
				
				Vector3 pos = new Vector3(xx,lastY,0);
				GameObject obj = Instantiate(preObs,pos,Quaternion.identity) as GameObject;
				obj.transform.parent = transform;
				obstacles.Add(obj);
				obj.GetComponent<Planks>().removeOne(luck);
				obj.GetComponent<Planks>().removedObj = luck;
			}else if(i > 0 && i < 4)
			{
				preLuck = obstacles[obstacles.Count-1].GetComponent<Planks>().removedObj;
				// Redraws until luck differs from the row below; the integer Range gives 0, 1 or
				// 2. After that, a 2 above a 1 becomes 0, so rows hiding 1 then 2 end up hiding 1
				// then 0.
				while(preLuck == luck)
				{
					luck = Random.Range(0,3);
				}
				if(preLuck == 1 && luck == 2)
				{
					luck = 0;
				}
				Vector3 pos = new Vector3(xx,lastY,0);
				GameObject obj = Instantiate(preObs,pos,Quaternion.identity) as GameObject;
				obj.transform.parent = transform;
				obstacles.Add(obj);
				obj.GetComponent<Planks>().removeOne(luck);
				obj.GetComponent<Planks>().removedObj = luck;
				lastLuck = luck;
			}else if(i == 4)
			{
				preLuck = obstacles[obstacles.Count-1].GetComponent<Planks>().removedObj;
				while(preLuck == luck)
				{
					// The last row draws only 1 or 2, though the 1-then-2 rule can still turn it
					// into 0.
					luck = Random.Range(1,3);
				}
				if(preLuck == 1 && luck == 2)
				{
					luck = 0;
				}
				Vector3 pos = new Vector3(xx,lastY,0);
				GameObject obj = Instantiate(preObs,pos,Quaternion.identity) as GameObject;
				obj.transform.parent = transform;
				obstacles.Add(obj);
				obj.GetComponent<Planks>().removeOne(luck);
				obj.GetComponent<Planks>().removedObj = luck;
			}




			lastY += 1.9f;
		}
		// obstacles[Count-4] is the second of the five rows just added.
		GameObject sp = Instantiate(theSpawner,obstacles[obstacles.Count-4].transform.position,Quaternion.identity) as GameObject;
		sp.transform.parent = transform;
		sp.GetComponent<TheSpawner>().obsManager = GetComponent<ObsManager>();
	}

	public void spawn()
	{
		for (int i = 0; i < 5; i++) {
			// The float Range gives x between 0.8 and 4, inclusive.
			lastX = Random.Range(0.8f,4);
			Vector3 pos = new Vector3(lastX,lastY,0);
			GameObject obj = Instantiate(preObs,pos,Quaternion.identity) as GameObject;
			obj.transform.parent = transform;
			obstacles.Add(obj);
			if(i > 0)
			{

				// A row under 1.5 to the right of the row below shifts right by 1.8 and wraps by
				// 4. For example, below 1.0, a draw of 2.0 gives 3.8.
				if(pos.x > obstacles[obstacles.Count-2].transform.position.x)
				{
					if(pos.x - obstacles[obstacles.Count-2].transform.position.x < 1.5f)
					{
						pos.x += 1.8f;
						if(pos.x >= 4)
						{
							pos.x -= 4;
						}
						obj.transform.position = pos;
					}
				}
				// This check also sees a wrapped x. For example, below 2.0, a draw of 3.0 becomes
				// 4.8, then 0.8, which is left of 2.0, so it is set 1.5 left of that row, to 0.5.
				if(pos.x <= obstacles[obstacles.Count-2].transform.position.x)
				{
					pos.x = obstacles[obstacles.Count-2].transform.position.x - 1.5f;
					obj.transform.position = pos;
				}

			}
			lastY += 1.9f;
		}
		GameObject sp = Instantiate(theSpawner,obstacles[obstacles.Count-4].transform.position,Quaternion.identity) as GameObject;
		sp.transform.parent = transform;
		sp.GetComponent<TheSpawner>().obsManager = GetComponent<ObsManager>();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
