/*
 * While enabled, sends the Fire message up the hierarchy with the player, each physics step they
 * stay in this trigger.
 */
using UnityEngine;

public class WeaponProximityController : MonoBehaviour {

	public bool weaponEnabled = true;


	void OnTriggerStay (Collider other) {
		if (weaponEnabled == true && other.tag == "Player")
		{
			SendMessageUpwards (Messages.Fire, other.gameObject);
		}
	}
}
