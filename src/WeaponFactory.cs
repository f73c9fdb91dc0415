using System;
using UnityEngine;

/// <summary>
/// Only name is read by the factory.
/// </summary>
public class WeaponDescriptor{
	public string name; 
	public float damage;
	public int price; 
}

public class WeaponFactory{

	/// <summary>
	/// Only "BasicCannon" is recognised; any other name returns null.
	/// </summary>
	public static GameObject createWeaponGameObject(WeaponDescriptor descriptor){

		if (descriptor.name == "BasicCannon") {
			GameObject weaponPrefab = (GameObject)UnityEngine.Object.Instantiate (Resources.Load(Prefabs.DefaultCannon));
			return weaponPrefab;
		}

		return null; 
	}

	/// <summary>
	/// Casts component T to Weapon; gives null if T is absent or does not implement Weapon.
	/// </summary>
	public static Weapon GetWeapon<T>(String prefabName) where T : Component{
		GameObject weaponPrefab = (GameObject)UnityEngine.Object.Instantiate (Resources.Load(prefabName));
		Weapon weapon = weaponPrefab.GetComponent<T> () as Weapon; 
		return weapon;
	}
}
