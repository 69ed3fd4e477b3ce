using UnityEngine;

public class TheSpawner : MonoBehaviour {
    public ObsManager obsManager;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Any tag containing "Player" counts, not only an exact match.
        if (coll.tag.Contains("Player"))
        {
            obsManager.spawnerCall();
            // Removing itself makes each spawner request at most one spawn.
            Destroy(gameObject);
        }
    }
}
