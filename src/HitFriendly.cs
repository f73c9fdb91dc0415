/*
 * Reacts to objects entering a friendly's trigger.
 */
using UnityEngine;

public class HitFriendly : MonoBehaviour {
	private GameController gameController;
	public GameObject explosion;

	void Start () {
		gameController = Singleton<GameController>.Instance;
	}

	void OnTriggerEnter (Collider other) 
	{
		WeaponFireDamage wfd;
		if(other.tag == Tags.WeaponFire) {
			wfd = other.gameObject.GetComponent<WeaponFireDamage>();
		}

		// Only an untagged object handles weapon fire here: it logs the contact and destroys the
		// projectile, with no score or explosion.
		if(this.tag == "Untagged" && other.tag == Tags.WeaponFire) {
			
			Debug.Log("untagged this: " + this.GetInstanceID() + this + " TAG: [" + this.tag + "] other: " + other + other.GetInstanceID() + " TAG: [" + other.tag + "]");
			Destroy (other.gameObject);
			return;

		}
	}
}
