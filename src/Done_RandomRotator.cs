/*
 * Once at start, gives the rigidbody a random spin of up to tumble.
 */
using UnityEngine;

public class Done_RandomRotator : MonoBehaviour
{
	public float tumble;

	void Start ()
	{
		rigidbody.angularVelocity = Random.insideUnitSphere * tumble;
	}
}
