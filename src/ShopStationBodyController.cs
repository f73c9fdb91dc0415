/*
 * Eases the station back to its starting pose, so pushes from collisions are undone gradually.
 */
using UnityEngine;

public class ShopStationBodyController : MonoBehaviour {

	Vector3 startPosition;
	Quaternion startRotation ;
	
	void Start () {
		startPosition = transform.position;
		startRotation = transform.rotation;
	}
	void Update () {

	}

	void FixedUpdate() {
		if(transform.position != startPosition ) {
			// At a 0.02 step the factor is 0.06, closing 6% of the remaining gap each physics
			// step.
			transform.position = Vector3.Lerp(transform.position, startPosition , Time.deltaTime*3);
		}
	
		if( Quaternion.Angle(transform.rotation , startRotation) != 0 ) {
			transform.rotation = Quaternion.Lerp(transform.rotation, startRotation, Time.deltaTime*3);
		}
	}
}
