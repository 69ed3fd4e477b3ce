using UnityEngine;
using System.Collections.Generic;

public class Planks : MonoBehaviour {

	public GameObject cloud;
	public List<GameObject> planks = new List<GameObject>();
	public int removedObj;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Hides the chosen plank and moves the cloud to its place; chosen must be a valid index into
	/// planks.
	/// </summary>
	public void removeOne(int chosen)
	{
		cloud.transform.position = planks[chosen].transform.position;
		planks[chosen].SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
