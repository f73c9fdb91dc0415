using UnityEngine;

public class EnemyController : MonoBehaviour {

	public float startHealth = 0f;

	private float health = 0f;

	void Start () {
		// With the default startHealth of 0, the first hit already reports destroyed.
		this.health = startHealth;
	}

	/// <summary>
	/// Flat 10 damage per hit; returns true once health is zero or below.
	/// </summary>
	public bool CauseDamage(GameObject projectile) {
		rigidbody.AddForce (projectile.rigidbody.velocity); //gaining velocity from projectile
		health -= 10f; //temporary solution, this reduces enemy's HP at fixed value independently with weapon power
		if (this.health <= 0f) {
			return true;
		} 
		return false;
	}

	public bool CauseDamage(GameObject projectile, WeaponFireDamage weaponFireDamage) {
		// Push scales with projectile momentum, velocity times mass.
		rigidbody.AddForce (projectile.rigidbody.velocity * projectile.rigidbody.mass); //gaining velocity from projectile
		health -= weaponFireDamage.GetDamage(); //this reduces enemy's HP by the damage of the weapon fire
		if (this.health <= 0f) {
			return true;
		} 
		return false;
	}

	void Impact(GameObject projectile) {
		rigidbody.AddForce (projectile.rigidbody.velocity);
	}
	
	/// <summary>
	/// Reached by name through SendMessageUpwards; any hit makes the enemy aggressive.
	/// </summary>
	void HitTest(WeaponFireDamage damage) {
		EnemyMover mover = GetComponent<EnemyMover> ();
		mover.aggressive = true;
	}
}
