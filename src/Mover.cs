/*
 * Launches a rigidbody once at a fixed speed, either along its facing or straight at a target. It
 * turns its collider on shortly after spawn and can hold the body near the y = 0 plane.
 */
using UnityEngine;
using System.Collections;

public class Mover : MonoBehaviour {

	public float speed;
	public Transform target;
	public bool fixY; 

	// Use this for initialization
	void Start () {
		StartCoroutine (EnableColliderLater ());
		if (target == null) {
			rigidbody.velocity = transform.forward * speed;
		} else {
			// Heads for the target at the set speed.
			rigidbody.velocity = (target.position - transform.position).normalized * speed;
		}
	}

	IEnumerator EnableColliderLater(){
		// The collider is expected to start disabled; until 0.14 s after spawn the object collides
		// with nothing.
		yield return new WaitForSeconds(0.14f);	
		Debug.Log("enabling collider");

		Collider c = GetComponent<Collider>();
		c.enabled = true; 
	}

	void FixedUpdate(){
		if(fixY){
			FixYMovement ();
		}
	}

	void FixYMovement(){
		// Outside ±0.1 the height moves 20% of the way to 0 each physics step, e.g. 1.0, 0.8,
		// 0.64, until it is inside the band.
		if(rigidbody.position.y < -0.1f || rigidbody.position.y > 0.1f){
			rigidbody.position = Vector3.Lerp(rigidbody.position, new Vector3(rigidbody.position.x, 0.0f, rigidbody.position.z), 0.2f);
		}
	}
}
