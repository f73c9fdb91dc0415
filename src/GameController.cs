/*
 * Runs a play session as a scene singleton. On Start it sets lives and score, starts the
 * hazard-wave and 'Killed' status coroutines, and spawns the player. PlayerController reports
 * deaths through Killed, which either respawns the ship after a delay or ends the game. GameOver
 * then enables the R key to reload the level, and score changes from AddScore go straight to the
 * HUD.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : Singleton<GameController> {


	public GameObject hazard;
	public Vector3 spawnValues;
	public int hazardCount;
	public float spawnWait;
	public float startWait;
	public float waveWait;

	public HudController hudController;


	private bool gameOver;
	private bool restart;
	private int score;

	public GameObject playerPrefab;
	private GameObject player;

	public int totalLives;
	private int currentLives;
	/// <summary>
	/// Set on each death and cleared on respawn; KilledReport reads it to show or hide the 'Killed'
	/// text.
	/// </summary>
	private bool killed;
	
	void Start () {

		currentLives = totalLives;

		gameOver = false;
		restart = false;
		score = 0;
		UpdateScore ();
		StartCoroutine (KilledReport ());
		StartCoroutine (SpawnWaves ());
		InstantiatePlayer ();
		hudController.SetLivesRemaining (currentLives); 
	}

	void Update(){
		if (restart && Input.GetKeyDown (KeyCode.R)) {
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	/// <summary>
	/// Polls once per second and stops after game over, so it never clears the 'Game Over!' text,
	/// which shares a HUD field with 'Killed'.
	/// </summary>
	IEnumerator KilledReport(){
		while(true){
			if(gameOver){
				break; 
			}

			if(killed && !gameOver){
				hudController.ShowKilled();
			}else if(!gameOver){
				hudController.HideKilled(); 
			}
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Spawns hazardCount hazards per wave at a random x within ±spawnValues.x and fixed y and z;
	/// the loop never checks gameOver, so waves continue until the scene reloads.
	/// </summary>
	IEnumerator SpawnWaves ()
	{

		yield return new WaitForSeconds (startWait);
		while (true) {
			for (int i = 0; i < hazardCount; i++) {
				
				Vector3 spawnPosition = new Vector3 (Random.Range (-spawnValues.x, spawnValues.x), spawnValues.y, spawnValues.z);
				Quaternion spawnRotation = Quaternion.identity;
				Instantiate (hazard, spawnPosition, spawnRotation);
				yield return new WaitForSeconds (spawnWait);
			}
			yield return new WaitForSeconds (waveWait);
		}
	}

	void InstantiatePlayer(){
		killed = false; 
		player = Instantiate (playerPrefab) as GameObject;
		CameraFollow cameraFollow = Camera.main.GetComponent<CameraFollow> ();
		cameraFollow.target = player.transform;
		// Enemies already in the scene still point at the destroyed ship, so each one with an
		// EnemyMover is redirected to the new transform.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach(GameObject enemy in enemies){
			EnemyMover mover = enemy.GetComponent<EnemyMover> ();
			if(mover != null){
				mover.player = player.transform;
			}
		}

		// set shopping station panel to false if active to prevent blocking player hud 
		GameObject shopPanel = GameObject.FindWithTag("ShopStationPanel");
		if (shopPanel) {
			shopPanel.SetActive(false);
		}
	}

	public void AddScore(int newScoreValue){
		score += newScoreValue;
		UpdateScore (); 
	}

	void UpdateScore(){
		hudController.SetScore (score);
	}

	/// <summary>
	/// With totalLives 3, the third death brings currentLives to 0 and ends the game. Earlier
	/// deaths respawn the ship after 2 s, and GetPlayer returns null during that wait.
	/// </summary>
	public void Killed(){
		currentLives--;
		killed = true;
		hudController.SetLivesRemaining (currentLives);
		if (currentLives <= 0) {
			GameOver();
		}
		// respawn player
		else{
			player = null;
			StartCoroutine(WaitThenSpawn(2.0f));
		}
	}

	IEnumerator WaitThenSpawn(float waitTime){
		yield return new WaitForSeconds (waitTime);
		InstantiatePlayer ();
	}

	public void GameOver(){
		hudController.ShowGameOverMessage();
		hudController.ShowRestartMessage();
		gameOver = true;
		restart = true;
	}

	public GameObject GetPlayer(){
		return player;
	}
}
