/*
 * Repeatedly spawns the shot prefab at shotSpawn's pose and plays the attached audio.
 */
using UnityEngine;

public class Done_WeaponController : MonoBehaviour
{
	public GameObject shot;
	public Transform shotSpawn;
	public float fireRate;
	public float delay;

	void Start ()
	{
		// The first Fire comes after delay seconds, then one every fireRate seconds.
		InvokeRepeating("Fire", delay, fireRate);
	}

	void Fire ()
	{
		Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
		this.audio.Play();
	}
}
