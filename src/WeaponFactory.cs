/*
 * Instantiates weapon prefabs from Resources, either by descriptor name or by prefab name and
 * component type.
 */
using System;
using UnityEngine;

public class WeaponDescriptor{
	public string name; 
	public float damage;
	public int price; 
}

public class WeaponFactory{

	public static GameObject createWeaponGameObject(WeaponDescriptor descriptor){

		// Only the name is read; any name other than "BasicCannon" yields null.
		if (descriptor.name == "BasicCannon") {
			return (GameObject)UnityEngine.Object.Instantiate (Resources.Load(Prefabs.DefaultCannon));
		}

		return null; 
	}

	public static Weapon GetWeapon<T>(String prefabName) where T : Component{
		GameObject weaponObject = (GameObject)UnityEngine.Object.Instantiate (Resources.Load(prefabName));
		// Yields null when T is absent or does not implement Weapon.
		return weaponObject.GetComponent<T> () as Weapon; 
	}
}
