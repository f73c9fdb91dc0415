/*
 * Ties a projectile to the weapon that fired it, supplying that weapon's base damage and removing
 * the projectile on impact when destroyOnImpact is set.
 */
using UnityEngine;

public class WeaponFireDamage : MonoBehaviour {

	public Weapon weapon; 
	public bool destroyOnImpact = true; 

	public float GetDamage(){
		return weapon.GetBaseDamage ();
	}

	public bool Impacted(GameObject impacted){
		if (destroyOnImpact) {
			Destroy(gameObject);
			return true;
		}
		return false;
	}
}
