/*
 * Gives a turret its own BasicCannon, built through WeaponFactory and fired from shotSpawn, and
 * fires it at a target on request.
 */
using UnityEngine;

public class TurretController : MonoBehaviour {

	public Transform shotSpawn;
	private Weapon defenceWeapon;

	void Start () {
		WeaponDescriptor descriptor = new WeaponDescriptor ();
		descriptor.name = "BasicCannon";

		GameObject createdGameObj = WeaponFactory.createWeaponGameObject (descriptor);

		defenceWeapon = createdGameObj.GetComponent<BasicCannon> ();
		defenceWeapon.SetProjectileSpawn (shotSpawn);
	}

	public void FireOn(GameObject target){
		// A target with no rigidbody passes null, so the shot flies along the spawn point's
		// facing.
		defenceWeapon.ShootAt (target.rigidbody);
	}

	void OnDestroy(){
		Debug.Log ("TurretController Script was destroyed"); 
	}
}
