using System;
using UnityEngine;
using UnityEngine.UI;


public class EnemyManager : MonoBehaviour {

	public GameObject enemy;				// The enemy prefab to be spawned.
	public Transform[] spawnPoints;			// An array of the spawn points this enemy can spawn from.
	public float spawnTime = 3f;			// How long between each spawn.


	// Use this for initialization
	void Start () {
		InvokeRepeating ("Spawn", spawnTime, spawnTime);
	}


	private void Spawn() {
		try {

		GameObject player = GameObject.FindWithTag("Player");

		if (player) {

			// Spawns 20 units ahead and 20 right of the player, facing as the player does.
			GameObject newEnemy = Instantiate(enemy , player.transform.position + Vector3.forward*20f + Vector3.right*20f , player.transform.rotation) as GameObject ;
			// Prefab must carry EnemyMover, or this lands in the catch below.
			EnemyMover em = newEnemy.GetComponent<EnemyMover>();
			em.player = player.transform;
		}
		else {
			Debug.Log ("no player") ;
		}
		}catch(NullReferenceException nre) {
						Debug.LogError ("nre: " + nre.StackTrace);
				}
	}
}
