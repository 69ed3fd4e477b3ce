using UnityEngine;
using System.Collections;

/// <summary>
/// Enables obj's 3D BoxCollider after waitTime seconds, so it cannot be hit before then.
/// </summary>
public class TimedActivator1 : MonoBehaviour
{
	public GameObject obj;
	public float waitTime;


	

		// Use this for initialization
		void Start () 
		{
		StartCoroutine(Activate());
		}
		
		
		public IEnumerator Activate()
		{
		// WaitForSeconds uses scaled time, so a paused time scale delays this.
		yield return new WaitForSeconds (waitTime);
            obj.GetComponent<BoxCollider>().enabled = true;
		}

		// Update is called once per frame
		void Update ()
		{
		
		}
	}
