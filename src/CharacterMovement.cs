/*
 * Moves the player only while GameManager.isGame is set. FixedUpdate runs it sideways at speed.
 * When grounded, it jumps if the jump button is down and reverses direction by negating scale and
 * speed together. Update wraps the player across the horizontal limits, and any collision marks it
 * grounded again.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour {

	public float speed;
	public float jumpForce;
	public float xLimit;
	public float xEdge;

	public bool grounded;
	public bool canFlip;

	public GameObject jumpButObj;
	public GameObject flipButObj;
	Button jumpBut;
	Button flipBut;

	public AudioClip jumpSound;
	public AudioClip flipSound;
	public AudioClip scoreSound;
	[HideInInspector] public AudioSource audio;
	[HideInInspector] public GameManager manager;

	public Vector3 scale;

	// Use this for initialization
	void Start () {
		jumpBut = jumpButObj.GetComponent<Button>();	
		flipBut = flipButObj.GetComponent<Button>();
		audio = GetComponent<AudioSource>();
		manager = GameObject.FindWithTag("Manager").GetComponent<GameManager>();
		// The sign of scale.x records facing. CharacterBody and GameManager read and change this
		// cached copy.
		scale = transform.localScale;
	}

	void FixedUpdate()
	{
		if(manager.isGame){
			// In the editor, the mouse also drives the player: a held left button jumps and a
			// right click flips, with no canFlip gate.
			if(Application.isEditor)
			{
				if(grounded){
					if(Input.GetMouseButton(0))
					{
						grounded = false;
						rigidbody2D.AddForce(new Vector2(0,jumpForce));
						audio.PlayOneShot(jumpSound);

						// Velocity is read right after AddForce, before the physics step applies
						// it. Above 7 upward, velocity is zeroed.
						if(rigidbody2D.velocity.y > 7)
						{
							rigidbody2D.velocity = new Vector2(0,0);
						}
					}
					if(Input.GetMouseButtonDown(1))
					{
						scale.x = -scale.x;
						transform.localScale = scale;
						speed = -speed;
						audio.PlayOneShot(flipSound);
					}
				}
			}

			if(grounded)
			{
				if(jumpBut.isDown)
				{
					grounded = false;
					rigidbody2D.AddForce(new Vector2(0,jumpForce));
					audio.PlayOneShot(jumpSound);

					if(rigidbody2D.velocity.y > 7)
					{
						rigidbody2D.velocity = new Vector2(0,0);
					}
				}

				// canFlip makes a held flip button act once. It clears on a flip and is set again
				// only when the button reports up while grounded.
				if(canFlip && flipBut.isDown)
				{
					scale.x = -scale.x;
					transform.localScale = scale;
					speed = -speed;
					canFlip = false;
					audio.PlayOneShot(flipSound);
				}
				if(flipBut.isUp)
				{
					canFlip = true;
				}

			}
			
			transform.Translate(speed*Time.deltaTime,0,0);
		}

	}
	
	// Update is called once per frame
	void Update () {

		// Wrapping follows facing. For example, with xLimit 3, a right-facing player at x 3.1
		// moves to -3.
		if(transform.localScale.x > 0){
			if(transform.position.x > xLimit){
				Vector3 pos = transform.position;
				pos.x = -xLimit;
				transform.position = pos;
			}
		}else{
			if(transform.position.x < -xLimit){
				Vector3 pos = transform.position;
				pos.x = xLimit;
				transform.position = pos;
			}
		}
	}

	/// <summary>
	/// Any collision at all counts as landing.
	/// </summary>
	void OnCollisionEnter2D(){
		grounded = true;
	}
}
