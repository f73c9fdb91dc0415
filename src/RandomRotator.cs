using UnityEngine;

public class RandomRotator : MonoBehaviour {

	public float tumble;

	// Use this for initialization
	void Start () {
		// Random spin whose magnitude is at most tumble.
		rigidbody.angularVelocity = Random.insideUnitSphere * tumble;
	}
	
}
