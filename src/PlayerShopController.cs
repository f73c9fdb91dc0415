/*
 * Shows the panel while the player is inside this trigger and hides it again when they leave.
 */
using UnityEngine;

public class PlayerShopController : MonoBehaviour {

	public GameObject panel;
	
	void OnTriggerEnter (Collider other) {
		if(other.tag == "Player") {
			panel.SetActive(true);
		}
	}
	
	void OnTriggerExit (Collider other) {
		if(other.tag == "Player") {
			panel.SetActive(false);
		}
	}
}
