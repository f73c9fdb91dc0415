using UnityEngine;

public class FriendlyAggressionController : MonoBehaviour {

	public bool aggressionEnabled = true;

	/// <summary>
	/// Repeats every physics step for each enemy inside, passing that enemy.
	/// </summary>
	void OnTriggerStay (Collider other) {
		if (aggressionEnabled == true && other.tag == "Enemy")
		{
			SendMessageUpwards (Messages.FireOn, other.gameObject);
		}
	}
}
