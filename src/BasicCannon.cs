/*
 * Fires projectile prefabs for one weapon, limited by a cooldown. Shoot and ShootAt both pass
 * through checkAndUpdateFire, then create the shot at the spawn point set by SetProjectileSpawn.
 * Each shot's Mover gets this cannon's shotSpeed, and its WeaponFireDamage is linked back here so
 * hits read this cannon's damage. ShootAt first computes a lead point with FirstOrderIntercept, so
 * a moving target is met where it will be. SetUpgradeLevel raises shot speed, and the stored level
 * also shortens the cooldown through GetFireRate.
 */
using UnityEngine;

//  weapon fire factory / weapon fire controller 
public class BasicCannon : MonoBehaviour, Upgradeable, Weapon, WeaponUpgradeable {

	public GameObject shot;
	public float shotSpeed;
	public float baseFireRate = 1.0f;

	
	/// <summary>
	/// Earliest game time at which the next shot may fire; it starts at 0, so the first shot goes
	/// as soon as Time.time is above 0.
	/// </summary>
	private float nextFire;
	/// <summary>
	/// Defaults to Level1, the enum's zero value, until SetUpgradeLevel is called.
	/// </summary>
	private UpgradeLevel upgradeLevel;

	/// <summary>
	/// Must be set through SetProjectileSpawn before Shoot or ShootAt, which read its position and
	/// rotation.
	/// </summary>
	private Transform projectileSpawnPoint; 

	public float baseDamage = 10.0f;
	public int basePrice = 50;

	void Start () {}

	public void SetProjectileSpawn(Transform spawn){
		projectileSpawnPoint = spawn;
	}


	public void Shoot(){
		if (checkAndUpdateFire ()) {
			GameObject clone = Instantiate(shot, projectileSpawnPoint.position, projectileSpawnPoint.rotation) as GameObject;
			// Speed is set right after Instantiate and before the clone's Mover.Start runs, so the
			// Mover launches with this cannon's shotSpeed.
			Mover mover = clone.GetComponent<Mover> (); 
			mover.speed = shotSpeed; 
			
			WeaponFireDamage weaponFireDamage = clone.GetComponent<WeaponFireDamage>();
			// Lets the projectile report this cannon's base damage when it hits.
			weaponFireDamage.weapon = this;

			audio.Play ();
		}
	}

	/// <summary>
	/// Gate shared by both fire methods: once the cooldown has passed it books the next allowed
	/// time and returns true; otherwise it returns false and changes nothing.
	/// </summary>
	private bool checkAndUpdateFire(){
		if (Time.time > nextFire) {
			nextFire = Time.time + GetFireRate();
			return true;
		}
		
		return false; 
	}

	/// <summary>
	/// Returns the delay between shots, so higher levels fire faster: with baseFireRate 1.0 the gap
	/// is 0.5 s at Level1, 0.45 s at Level2 and 0.4 s at Level3.
	/// </summary>
	private float GetFireRate(){
		if (upgradeLevel == UpgradeLevel.Level1) {
			return baseFireRate * 0.5f;
		} else if (upgradeLevel == UpgradeLevel.Level2) {
			return baseFireRate * 0.45f;
		} else {
			return baseFireRate * 0.4f;
		}
	}

	public void ShootAt(Rigidbody target){

		// target a position, not a rotation 

		if (checkAndUpdateFire ()) {

			GameObject clone;
			if(target != null){

				// Aims from the spawn point and treats the shooter as still; a target with no
				// attached rigidbody counts as not moving.
				Vector3 targetPosition = FirstOrderIntercept(projectileSpawnPoint.position, Vector3.zero, shotSpeed, target.position, target.rigidbody ? target.rigidbody.velocity : Vector3.zero);
				Debug.DrawRay(projectileSpawnPoint.position, targetPosition - projectileSpawnPoint.position, Color.red, 1.0f);

				Quaternion targetRotation = Quaternion.LookRotation(targetPosition - projectileSpawnPoint.position, Vector3.up);
				clone = Instantiate(shot, projectileSpawnPoint.position, targetRotation) as GameObject; 
				
			} else {
				// With no target the shot leaves along the spawn point's own facing, as in Shoot.
				clone = Instantiate(shot, projectileSpawnPoint.position, projectileSpawnPoint.rotation) as GameObject; 
			}

			// setup mover
			Mover mover = clone.GetComponent<Mover> (); 
			mover.speed = shotSpeed; 
			
			WeaponFireDamage weaponFireDamage = clone.GetComponent<WeaponFireDamage>();
			weaponFireDamage.weapon = this;

			audio.Play ();
		}
	}

	public float GetBaseDamage (){ 
		return baseDamage; 
	}

	public int GetBasePrice(){
		return basePrice; 
	}


	public void Upgrade (UpgradeLevel upgradeLevel){
		Debug.Log ("upgrade: " + upgradeLevel);
	}

	/// <summary>
	/// Each call multiplies the current shotSpeed, so the change compounds: shotSpeed 20 set to
	/// Level3 twice becomes 24, then 28.8. Level1 leaves speed as is, and fire rate follows
	/// upgradeLevel through GetFireRate.
	/// </summary>
	public void SetUpgradeLevel(UpgradeLevel level){
		upgradeLevel = level;
		
		if (upgradeLevel == UpgradeLevel.Level2) {
			shotSpeed = shotSpeed * 1.1f;
		}else if(upgradeLevel == UpgradeLevel.Level3){
			shotSpeed = shotSpeed * 1.2f;
		}
	}
	public UpgradeLevel GetUpgradeLevel(){
		return upgradeLevel;
	}


	// Based on process described in: http://www.gamasutra.com/view/feature/131790/predictive_aim_mathematics_for_ai_.php?page=3

	public static Vector3 FirstOrderIntercept(
		Vector3 shooterPosition,
		Vector3 shooterVelocity,
		float shotSpeed,
		Vector3 targetPosition,
		Vector3 targetVelocity){
		// Works in the shooter's frame, then maps the intercept time back onto the target's path;
		// with a time of 0 the result is the target's current position.
		Vector3 targetRelativePosition = targetPosition - shooterPosition; 
		Vector3 targetRelativeVelocity = targetVelocity - shooterVelocity;

		float t = FirstOrderInterceptTime (
			shotSpeed, 
			targetRelativePosition,
			targetRelativeVelocity);

		// Get intercept point
		return targetPosition + t * targetRelativeVelocity;
	}

	/// <summary>
	/// Solves |P + V t| = s·t for the earliest t ≥ 0, i.e. (V·V − s²)t² + 2(V·P)t + P·P = 0.
	/// Example: P = (10,0,0), V = (0,0,5), s = 10 gives a = −75, b = 0, c = 100 and roots ±1.155.
	/// t1 is negative, so t2 = 1.155 is returned and the aim point becomes (10,0,5.77).
	/// </summary>
	public static float FirstOrderInterceptTime(
		float shotSpeed,
		Vector3 targetRelativePosition,
		Vector3 targetRelativeVelocity){

		float velocitySquared = targetRelativeVelocity.sqrMagnitude;
		// A target nearly at rest relative to the shooter is aimed at directly.
		if( velocitySquared < 0.001f)
			return 0f;

		float a = velocitySquared - shotSpeed * shotSpeed;

		//handle similar velocities
		if (Mathf.Abs (a) < 0.001f) {
			// When target and shot speeds match, the quadratic turns linear and t = −c/b; a target
			// moving away gives a negative t, which is clamped to 0.
			float t = -targetRelativePosition.sqrMagnitude/(2f*Vector3.Dot(targetRelativeVelocity, targetRelativePosition));
			
			return Mathf.Max(t, 0f); //don't shoot back in time
		}

		float b = 2f * Vector3.Dot (targetRelativeVelocity, targetRelativePosition);
		float c = targetRelativePosition.sqrMagnitude;
		float determinant = b * b - 4f * a * c;

		if (determinant > 0f) { //determinant > 0; two intercept paths (most common)
			float t1 = (-b + Mathf.Sqrt (determinant)) / (2f * a),
					t2 = (-b - Mathf.Sqrt (determinant)) / (2f * a);
			if (t1 > 0f) {
				if (t2 > 0f)
					return Mathf.Min (t1, t2); //both are positive
				else
					return t1; //only t1 is positive
			} else
				return Mathf.Max (t2, 0f); //don't shoot back in time
		} else if (determinant < 0f) //determinant < 0; no intercept path
			return 0f;
		else //determinant = 0; one intercept path, pretty much never happens
			return Mathf.Max (-b / (2f * a), 0f); //don't shoot back in time
	}

	private static Vector3 CalculateLead(Rigidbody target, Vector3 startPosition, Vector3 targetVelocity, float projectileSpeed){
		Vector3 A = targetVelocity;
		Vector3 B = target.position - startPosition;
		float a = A.sqrMagnitude - projectileSpeed*projectileSpeed;
		float b = 2 * Vector3.Dot(B,A);
		float c = B.sqrMagnitude;
		
		if (a >= 0) {
			Debug.LogError("No solution exists");
			return target.position;
		}

		float sqrt = Mathf.Sqrt(b*b - 4*a*c);
		float t1 = (-b + sqrt)/(2*a);
		float t2 = (-b-sqrt)/(2*a);
		float t = t1 < 0 ? t2 : t1;
		
		return target.position + A * t;
	}
}
