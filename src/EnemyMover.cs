/*
 * Drives an enemy rigidbody by physics each step: while aggressive and given a player, it pushes
 * and turns toward them. Every step, aggressive or not, it eases the ship back toward y = 0 and
 * damps its spin. Speed is held down by rewriting drag and scaling velocity rather than by capping
 * it directly.
 */
using UnityEngine;

public class EnemyMover : MonoBehaviour {

	public float speed = 1f;
	public float maxSpeed = 5f;
	public Transform player;

	public float velocityBleed = 0.9f;

	/// <summary>
	/// With the default of 0 the Lerp factor is 0, so the ship never turns until this is set.
	/// </summary>
	public float turnSmoothing = 0f;

	public bool aggressive = false;


	// Use this for initialization
	void Awake () {
	
	}

	void FixedUpdate () {
		if (aggressive && player != null) {
			Vector3 targetDirection = player.position - transform.position;
			MoveWithForce (targetDirection);
			RotateTowardsPlayer (targetDirection);
		}
		// These run even when idle, so knocked ships settle back to the plane and stop spinning.
		FixYMovement ();
		CalmAngularSpinning();
	}

	void RotateTowardsPlayer(Vector3 targetDirection) {
		// A zero direction means the ship is on the player, where LookRotation has no heading.
		if (targetDirection != Vector3.zero) {
			Quaternion targetRotation = Quaternion.LookRotation (targetDirection, Vector3.up);
			Quaternion newRotation = Quaternion.Lerp (rigidbody.rotation, targetRotation, turnSmoothing * Time.deltaTime);
			
			rigidbody.MoveRotation (newRotation);
		}
	}

	void MoveWithForce(Vector3 targetDirection) {
		rigidbody.AddForce(targetDirection * speed); //turns targetDirection into force with speed being it's weight
		ClampSpeed ();
		// The bleed runs after the force, so each step ends at 90% of the pushed velocity.
		BleedVelocity (velocityBleed);
	}

	void BleedVelocity(float velocityBleed) {
		rigidbody.velocity = rigidbody.velocity * velocityBleed;
	}

	void MoveWithVelocity(Vector3 targetDirection) {
		rigidbody.velocity = targetDirection.normalized * speed;
		ClampSpeed ();
	}

	void ClampSpeed () {
		float wantedVelocity = 10f; //max speed here
		float velChange = 0.3f;
		float wantedDrag = wantedVelocity / velChange;
		
		// 10 / 0.3 gives about 33.3; with a 0.02 step this is 33.3 / 1.67, a drag of about 20.
		rigidbody.drag = wantedDrag / (wantedDrag * Time.fixedDeltaTime + 1);
	}

	void CalmAngularSpinning() {
		// In FixedUpdate deltaTime is the fixed step, so about 2% of the spin is removed each step
		// at 0.02.
		rigidbody.angularVelocity = Vector3.Lerp (rigidbody.angularVelocity, Vector3.zero, Time.deltaTime);
	}

	void FixYMovement() {
		//when touching environemnt corners, this will fix ship into lock to horizontal plane
		if (rigidbody.position.y < -0.1f || rigidbody.position.y > 0.1f) {
			// It closes 20% of the gap per step: y = 1 becomes 0.8, then 0.64, until it is inside
			// ±0.1.
			rigidbody.position = Vector3.Lerp(rigidbody.position, new Vector3(rigidbody.position.x, 0, rigidbody.position.z), 0.2f);
		}
	}

	void SetAggressiveOn(){
		this.aggressive = true ;
	}
}
