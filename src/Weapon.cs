/*
 * Contract for weapons used by ships and turrets: firing, aimed firing, damage, price, upgrade
 * level and spawn point.
 */
using UnityEngine;

public interface Weapon
{

	void Shoot ();

	void ShootAt (Rigidbody target);

	float GetBaseDamage ();

	int GetBasePrice ();

	void SetUpgradeLevel (UpgradeLevel level);

	UpgradeLevel GetUpgradeLevel ();

	void SetProjectileSpawn (Transform spawn);
}
