using UnityEngine;

/// <summary>
/// Destroys both this object and what it touches and awards scoreValue, unless one of the filters
/// below returns first.
/// </summary>
public class DestroyByContact : MonoBehaviour
{
	public GameObject explosion;
	public GameObject playerExplosion;
	public GameObject enemyHitExplosion;
	public int scoreValue;
	
	private GameController gameController;
	
	void Start ()
	{
		// AddScore below uses this, so the instance must exist when a contact passes the filters.
		gameController = Singleton<GameController>.Instance;
		
		if (gameController == null) //If no game controller instance is available, gameController will remain null
		{
			Debug.Log ("Cannot find 'GameController' script");
		}   
	}

	void OnTriggerEnter (Collider other) 
	{
		// Filters run in order and any match leaves both objects alive; enemies ignore other
		// enemies and internals ignore enemies.
		if(other.tag == Tags.Boundary ||
		   other.tag == Tags.EnemySpawnPoints ||
		   other.tag == Tags.EnemyInternals ||
		   other.tag == Tags.ShopStation ||
		   (this.tag == Tags.Enemy && other.tag == Tags.Enemy) ||
		   (this.tag == Tags.EnemyInternals && other.tag == Tags.Enemy)) //we do not want to destroy bolts when in collides with boundary neither we want to destroy those when they collide with enemy
		{              
			return; 
		}//if
		
		if(other.tag == Tags.Player)//kind of preventing mechanisms.. we do not destroy player on enemy's wave collision nor neither its bolts when they collides with player
		{
			return; //we "return" from OnTriggerEnter to prevent destroying object which triggered mechanism (bolts or asteroids)
		}//if
		

		// Untagged objects let weapon fire pass through, logged only.
		if(this.tag == "Untagged" && other.tag == Tags.WeaponFire) {
			Debug.Log("untagged this: " + this.GetInstanceID() + this + " TAG: [" + this.tag + "] other: " + other + other.GetInstanceID() + " TAG: [" + other.tag + "]");
			return;
		}
		
		Debug.Log("this: " + this.GetInstanceID() + this + " TAG: [" + this.tag + "] other: " + other + other.GetInstanceID() + " TAG: [" + other.tag + "]");

			// Explosion and score come before the destroys, while this transform is still valid.
			Instantiate(explosion, transform.position, transform.rotation);
			gameController.AddScore(scoreValue);

		Debug.Log("destroying: " + this.GetInstanceID() + this + " other: " + other + other.GetInstanceID() + " coll trig: " + other.isTrigger);
		// Destroy takes effect after this frame, so both calls run.
		Destroy(other.gameObject);
		Destroy(gameObject);
	}

	void OnCollisionEnter(Collision collision) {
		Debug.Log ("onCollEnter: " + collision.collider + " this: " + this.GetInstanceID());
	}
	
}
