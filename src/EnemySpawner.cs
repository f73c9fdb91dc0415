using UnityEngine;
using System.Collections;

public class EnemySpawner : MonoBehaviour {

	public GameObject enemy; //the game objects spawner will spawn
	public float spawnWait = 0.5f; //seconds between any enemy spawn 
	public float startWait = 5f; //seconds to wait before start spawning first enemy
	public float waveWait = 10f; //seconds to wait before spawning another wave
	public int numberEnemies = 1; //how many enemy spawns in one round
	public bool randomSpawner = false; //if spawner uses random generation in time intervals (when true), or it's triggered on specific condition (when false)

	private bool triggered = false;
	private GameController gameController;

	// Use this for initialization
	void Start () {
		// SpawnWaves calls GetPlayer on this, so it must be found whenever randomSpawner is set.
		gameController = ObjectUtils.GetController<GameController> ("GameController");
		if (this.randomSpawner) {
			StartCoroutine (SpawnWaves ());
		}
	}

	void OnTriggerEnter (Collider otherCollider) {
		// Trigger mode fires once per spawner, only on the player's entry.
		if (!randomSpawner) {
			GameObject player = GameObject.FindWithTag("Player");
			if (!triggered && player != null && otherCollider.tag == "Player") {
				triggered = true;
				float spread = 4f;
				for (int i = 0; i < numberEnemies; ++i) {
					// Beyond the spawner, away from the player, by four times the player-to-spawner
					// vector: spawner (0,0,10), player (0,0,8) gives (0,0,18), then (0,0,22).
					Vector3 distance = (transform.position - player.transform.position) * 4f;
					Vector3 spawnPosition = transform.position + distance + new Vector3 (0, 0, i*spread);
					GameObject newEnemy = Instantiate (enemy, spawnPosition, transform.rotation) as GameObject; //spawns new enemy from 'enemy' object
					EnemyMover em = newEnemy.GetComponent<EnemyMover>();
					// Enemies get the player as target but stay passive until aggressive is set.
					em.player = player.transform;
				}//for
			}//if
		}//if
	}
		
	IEnumerator SpawnWaves () {
		//this waits some seconds before spawning first enemy, then spawns it when next spawning interval is triggered (waveWait)
		yield return new WaitForSeconds (startWait);

		// Runs until this object is destroyed or deactivated; one enemy every spawnWait +
		// waveWait, 10.5 s with the defaults.
		while(true) {
			for (int i = 0; i < 1; i++) { //random spawner will generate one enemy object thanks to this for loop
				// x within ±5 of the spawner; y and z match it.
				Vector3 spawnPosition = new Vector3 (Random.Range (transform.position.x - 5, transform.position.x + 5), transform.position.y, transform.position.z); //range of random number generation
				Quaternion spawnRotation = Quaternion.identity; //Quaternion.identity is rotation when angles are 0,0,0
				GameObject enemyInstance = Instantiate (enemy, spawnPosition, spawnRotation) as GameObject; //spawns new enemy from 'enemy' object
				EnemyMover em = enemyInstance.GetComponent<EnemyMover>();
				// Enemies without EnemyMover, or spawned with no player, stay passive.
				if(em != null && gameController.GetPlayer() != null) {
					em.player = gameController.GetPlayer().transform;
					em.aggressive = true;
				}
				Debug.Log ("spawned enemy");
				yield return new WaitForSeconds (spawnWait);
			}//for
			yield return new WaitForSeconds (waveWait);
		}//while
	}//IEnumerator SpawnWaves
}//public class EnemySpawner : MonoBehaviour
