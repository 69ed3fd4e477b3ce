using UnityEngine;
using System.Collections;

/// <summary>
/// Turns obj on 1.2 seconds after start and drives the camera's menu animation.
/// </summary>
public class TimedActivator : MonoBehaviour
{
	public GameObject obj;
    public GameObject menuCamera;
    private Animator cameraAnim;
   

	

		// Use this for initialization
		void Start () 
		{
		// The coroutine runs up to its first yield right away, so menuCamera is already re-found
		// when the next line reads it.
		StartCoroutine(Activate());
        cameraAnim = menuCamera.GetComponent<Animator>();
        if (cameraAnim != null)
        {
            cameraAnim.SetBool("IsMenu", false);
        }
		}
    public void Show()
    {
        Debug.Log("33");
        menuCamera.GetComponent<Animator>().SetTrigger("Play");
        menuCamera.GetComponent<Camera>().enabled = true;
    }
		
		
		public IEnumerator Activate()
		{
        // Overrides the Inspector value with the scene object named "Main Camera".
        menuCamera = GameObject.Find("Main Camera");
		yield return new WaitForSeconds (1.2f);
		obj.SetActive (true);		
		}

		// Update is called once per frame
		void Update ()
		{
		
		}
	}
