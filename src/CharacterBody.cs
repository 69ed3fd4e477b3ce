/*
 * Resets the parent player after a hit. Die, and a collision while the parent is right of x -3.65,
 * both do the same steps. They spawn a rotated explosion, face the player right, put it back at
 * the start position, stop it, record lastMeters, play the hit sound and, outside time-attack,
 * take a life. Cloud triggers add two seconds to the game timer and are destroyed.
 */
using UnityEngine;

public class CharacterBody : MonoBehaviour {

	Vector3 pos;
	public GameObject explosion;
	CharacterMovement player;
	GameManager manager;

	// Use this for initialization
	void Start () {
		player = transform.parent.GetComponent<CharacterMovement>();
		// The start position is captured once. Every reset returns the player here.
		pos = player.transform.position;
		manager = GameObject.FindWithTag("Manager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Die()
	{
		GameObject eff = Instantiate(explosion,transform.position,Quaternion.identity) as GameObject;
		eff.transform.eulerAngles = new Vector3(0,0,90);
		player.speed = Mathf.Abs(player.speed);
		// Positive speed and scale together restore rightward running.
		player.scale.x = Mathf.Abs(player.scale.x);
		player.transform.localScale = player.scale;
		// GameManager compares lastMeters with bestMeters, so best height only updates after a
		// hit.
		manager.lastMeters = manager.meters; 
		player.transform.position = pos;
		player.rigidbody2D.velocity = new Vector2(0,0);
		manager.audio.PlayOneShot (manager.hitSound,0.6f);

		if(!manager.isTime){
			manager.life--;
		}
	}

	void OnCollisionEnter2D (Collision2D coll){
		// Collisions while the parent is at or left of x -3.65 do nothing.
		if(transform.parent.position.x > -3.65f)
		{
			GameObject eff = Instantiate(explosion,transform.position,Quaternion.identity) as GameObject;
			eff.transform.eulerAngles = new Vector3(0,0,90);
			player.speed = Mathf.Abs(player.speed);
			player.scale.x = Mathf.Abs(player.scale.x);
			player.transform.localScale = player.scale;
			manager.lastMeters = manager.meters; 
			player.transform.position = pos;
			player.rigidbody2D.velocity = new Vector2(0,0);
			manager.audio.PlayOneShot (manager.hitSound,0.6f);

			if(!manager.isTime){
				manager.life--;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll){

		if(coll.tag.Contains("Cloud"))
		{
			player.manager.gameTimer += 2;
			Destroy(coll.gameObject);
		}
	}
}
