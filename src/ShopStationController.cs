/*
 * Runs a shop station's purchases: BuyGun and UpgradeWeapon look up the player by tag and change
 * its weapons, doing nothing if no player exists.
 */
using UnityEngine;

public class ShopStationController : MonoBehaviour {
	
	public GameObject[] stockWeapons;
	public string[] weaponNames;
	private Weapon defenceWeapon;
	public Transform shotSpawn;
	
	void Start () {
		// The factory builds a cannon from a descriptor that carries only its name.
		WeaponDescriptor wd = new WeaponDescriptor();
		wd.name = "BasicCannon";
		GameObject basicCannonObj = WeaponFactory.createWeaponGameObject(wd);
		defenceWeapon = basicCannonObj.GetComponent<BasicCannon>();
	}
	
	public void BuyGun() {
		Debug.Log ("station got BuyGun");
		GameObject player = GameObject.FindWithTag ("Player");
		if (player != null) {
			PlayerController pc = player.GetComponent<PlayerController>();
			// This needs at least one entry in weaponNames and a PlayerController on the player.
			pc.SetWeapon2( WeaponFactory.GetWeapon<MonoBehaviour>(weaponNames[0]) );
		}
	}
	
	public void UpgradeWeapon() {
		GameObject player = GameObject.FindWithTag ("Player");
		if (player != null) {
			// One level up per call, Level3 at most.
			Weapon weapon = player.GetComponent<PlayerController>().weapon;
			if (weapon.GetUpgradeLevel () != UpgradeLevel.Level3) {
				// Adding 1 to the enum moves the weapon to the next UpgradeLevel value.
				weapon.SetUpgradeLevel (weapon.GetUpgradeLevel () + 1);
			}
		}
	}
	
	void OnDestroy() {
		Debug.Log ("ShopStationController Script was destroyed");
	}
}
