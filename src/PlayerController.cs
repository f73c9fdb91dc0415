/*
 * Drives the player ship. Each physics step, input applies force, damps velocity and spin, turns
 * the ship toward its movement or by yaw input, and pulls it back to y = 0. Fire buttons trigger a
 * primary cannon created in Start and an optional second weapon set by SetWeapon2. Hull health
 * drops from weapon-fire triggers and collisions and is mirrored to the HUD; at 0 the ship
 * explodes, reports to GameController and is destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class Boundary {
	public float xMin, xMax, zMin, zMax;
}

public class PlayerController : MonoBehaviour {

	private GameController gameController;
	private HudController hudController; 

	private Vector3 movement; 
	/// <summary>
	/// Starts far in the past so rotation toward movement is active from the first frame.
	/// </summary>
	private float lastYawTime = -99999; 

	public float speed;
	public float turnSmoothing = 50f;
	/// <summary>
	/// Applied to velocity each physics step: with no input, a speed of 10 becomes 9.5, then 9.025.
	/// </summary>
	public float velocityBleed = 0.95f;
	public float tilt;
	public Boundary boundary;

	public GameObject shot; 
	public GameObject shot2; 
	public Transform shotSpawn;

	public Weapon weapon; 
	public Weapon weapon2;

	public float hullHealth = 100.0f;
	/// <summary>
	/// Set from hullHealth in Start and lowered by UpdateDamage; the ship is destroyed at 0 or
	/// below.
	/// </summary>
	public float hullHealthCurrent;

	public GameObject playerExplosion;
	public GameObject hitExplosion;

	void Start () {
		hullHealthCurrent = hullHealth; 
		gameController = Singleton<GameController>.Instance;
		if (gameController == null) {
			Debug.Log ("Cannot find 'GameController' script");
		}

		hudController = ObjectUtils.GetController<HudController> (Tags.Hud); 

		if (hudController == null) {
			Debug.Log ("Cannot find 'hudController' script");
		} else {
			hudController.SetHealth (hullHealthCurrent); 
		}

		// Creates a separate cannon object from the DefaultCannon resource prefab; it must be
		// given shotSpawn before Update calls Shoot.
		weapon = WeaponFactory.GetWeapon<BasicCannon> (Prefabs.DefaultCannon);
		weapon.SetProjectileSpawn (shotSpawn);
	}
	
	void Update () {
		if (Input.GetButton("Fire1"))
		{
			// Called every frame the button is held; the cannon's own cooldown decides whether a
			// shot actually fires.
			weapon.Shoot (); 
		}
		if (Input.GetButton("Fire2") && weapon2 != null)
		{
			weapon2.Shoot (); 
		}
	}
	
	void FixedUpdate () {
		float moveHorizontal = Input.GetAxis ("Horizontal");
		float moveVertical = Input.GetAxis ("Vertical");
		float moveYaw = Input.GetAxis ("Yaw");
		bool strafing = Input.GetButton ("Strafe");

		Move (moveHorizontal, moveVertical);
		RotatingTowardsMovement (moveHorizontal, moveVertical, strafing);
		YawRotate (moveYaw); 
		CalmAngularSpinning (); 
		FixYMovement (); 
	}

	void CalmAngularSpinning(){
		// Removes a deltaTime fraction of the spin each step, about 2% at a 0.02 s physics step.
		rigidbody.angularVelocity = Vector3.Lerp (rigidbody.angularVelocity, Vector3.zero, Time.deltaTime);
	}

	void FixYMovement(){
		if(rigidbody.position.y < -0.1f || rigidbody.position.y > 0.1f){
			rigidbody.position = Vector3.Lerp(rigidbody.position, new Vector3(rigidbody.position.x, 0.0f, rigidbody.position.z), 0.2f);
		}
	}

	void Move(float h, float v){
		
		Vector3 forceMovement = new Vector3 (h, 0.0f, v); 

		rigidbody.AddForce (forceMovement * speed);
		rigidbody.velocity = rigidbody.velocity * velocityBleed;
	}

	void RotatingTowardsMovement(float horizontal, float vertical, bool strafing){
		if (!strafing) {
			if (horizontal != 0 || vertical != 0) {

				// only rotate towards latest movement if no combat recent  
				if(Time.time - lastYawTime >= 1.5f){

					Vector3 movementVector = new Vector3 (horizontal, 0.0f, vertical);
					if (movementVector != Vector3.zero) {
						Quaternion targetRotation = Quaternion.LookRotation (movementVector, Vector3.up);
						// In FixedUpdate deltaTime is the physics step; with turnSmoothing 50 and
						// a 0.02 s step the factor is 1, so the ship snaps to the movement
						// direction in one step.
						Quaternion newRotation = Quaternion.Lerp (rigidbody.rotation, targetRotation, turnSmoothing * Time.deltaTime);
						
						rigidbody.MoveRotation (newRotation);
					}
				}

			}
		}
	}

	void YawRotate(float rotate){
		// The yaw axis value times 200 gives degrees per second.
		float rotationSpeedTargeting = 200f; 

		if (rotate != 0) {
			// set rotation vector when not over counter 
			Vector3 yawRotationVector = new Vector3(0.0f,rotate * rotationSpeedTargeting, 0.0f);
			Quaternion deltaRotation = Quaternion.Euler(yawRotationVector * Time.deltaTime); 
			rigidbody.MoveRotation(rigidbody.rotation * deltaRotation); 

			// feature - if user presses yaw keys stop any rotation towards current movement angle
			lastYawTime  = Time.time; 
		}
	}

	void OnTriggerEnter(Collider other) {

		// These tagged triggers cause neither damage nor a hit effect.
		if(other.tag == Tags.Boundary || other.tag == Tags.EnemySpawnPoints || other.tag == Tags.EnemyInternals || other.tag == Tags.ShopStation){
			return;
		}

		if (other.tag == Tags.WeaponFire)
		{
			WeaponFireDamage weaponFireDamage = other.gameObject.GetComponent<WeaponFireDamage> (); 
			UpdateDamage (weaponFireDamage, other.rigidbody.position);
			// Damage is read and applied before the shot is told it hit, since Impacted may
			// destroy it.
			weaponFireDamage.Impacted (gameObject); 
		}

		// Any other trigger, including weapon fire, also spawns a hit effect halfway between the
		// two objects.
		Instantiate (hitExplosion, Vector3.Lerp(transform.position, other.transform.position, 0.5f), other.transform.rotation);
	}

	void UpdateDamage(WeaponFireDamage weaponFireDamage, Vector3 position){
		UpdateDamage (weaponFireDamage.GetDamage (), position);
	}

	void UpdateDamage(float damage, Vector3 position){
		hullHealthCurrent = hullHealthCurrent - damage;

		if (hudController != null) {
			hudController.SetHealth (hullHealthCurrent);
		}
		
		// check if killed
		if(hullHealthCurrent <= 0){
			Instantiate (playerExplosion, position, Quaternion.identity); 
			gameController.Killed ();
			// Destroy takes effect at the end of the frame, so the explosion and the Killed call
			// above still run with this object intact.
			Destroy (gameObject); 
		}	
	}

	void OnCollisionEnter(Collision collision){
		int count = 0;
		Vector3 collisionNormal = new Vector3 (0, 0, 0);
		Vector3 relativeVelocity = Vector3.zero;
		Vector3 point = Vector3.zero;

		foreach (ContactPoint contact in collision.contacts) {
			count++;
	     	collisionNormal += contact.normal;
			relativeVelocity += collision.relativeVelocity;
			point = contact.point; 
			Debug.DrawRay (contact.point, contact.normal, Color.red);	// easy way to show normal force
		}

		// Every contact adds the same collision.relativeVelocity, so its average equals that
		// value; the normal is a true average of the contact normals.
		collisionNormal /= count;
		relativeVelocity /= count; 
 
		// Damage scales with closing speed along the contact normal times the other body's mass;
		// a contact that is not closing does none. Static scenery has no body, so the ship's own
		// mass stands in for it.
		Rigidbody otherBody = collision.rigidbody != null ? collision.rigidbody : rigidbody;
		// Example: an averaged normal (0,0,1), a relative velocity of (0,0,4) and another mass of
		// 2 give 4 × 2 = 8 damage, while a relative velocity of (0,0,−4) gives 0.
		float damage = Mathf.Max (0f, Vector3.Dot (collisionNormal, relativeVelocity)) * otherBody.mass;

		Debug.Log (
			"coll: "			+ collision.relativeVelocity 
		+ " | " + collision.relativeVelocity.magnitude
			+ " | " + otherBody.mass	+ " ||| "
			+ collisionNormal		+ " | " 
			+ relativeVelocity	+ " | "
			+ damage
		); 


		// Applied at the last contact point, where the explosion appears if the ship dies.
		UpdateDamage (damage, point);

	}

	/// <summary>
	/// Also points the new weapon at this ship's shotSpawn so Update can fire it with Fire2.
	/// </summary>
	public void SetWeapon2(Weapon weapon){
		weapon2 = weapon;
		weapon2.SetProjectileSpawn (shotSpawn);
	}
}
