using UnityEngine;

public class WeaponController : MonoBehaviour
{
	private Weapon weapon;

	public Transform shotSpawn; //the transform of the projectile who will fire this 'gun' object is anchored to this 'gun' object
	public float fireRate; //interval between each projectile firing
	public float delay; //if you want to delay the first fire happen let's say 0.5s after the game is started

	void Start ()
	{ 
		weapon = WeaponFactory.GetWeapon<BasicCannon>( Prefabs.DefaultCannon);
		weapon.SetProjectileSpawn(this.shotSpawn);
		// The cannon is built here; shots leave from shotSpawn at Level3.
		weapon.SetUpgradeLevel ( UpgradeLevel.Level3);
	}
	
	/// <summary>
	/// Reached only by name from elsewhere; renaming it stops firing.
	/// </summary>
	void Fire() { //fire function that defines what will be fired after each interval
		weapon.Shoot();
	}
}
