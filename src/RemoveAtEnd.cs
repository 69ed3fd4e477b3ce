/*
 * Destroys the game object this component sits on when callDestroy runs.
 */
using UnityEngine;

public class RemoveAtEnd : MonoBehaviour {
	void callDestroy () {
        Destroy(gameObject);
    }
	
	
}
