/*
 * Holds a ray, a raycast hit and an Inspector-set text mesh.
 */
using UnityEngine;
using Tapjoy;

public class TapjoyPersistentObject : MonoBehaviour {

	Ray ray;
	RaycastHit rayCastHit;

	public TextMesh getTapPointsText;

}
