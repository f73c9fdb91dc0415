/*
 * Handles hits on an enemy's inner collider, tagged EnemyInternals, whose parent holds the
 * EnemyController. Weapon fire spawns a hit effect, pushes the enemy, makes it aggressive and
 * deals the projectile's damage. If health runs out, it plays the explosion, adds score and
 * destroys the parent.
 */
using UnityEngine;

public class HitEnemy : MonoBehaviour {

	public GameObject explosion;
	public GameObject enemyHitExplosion;
	public int scoreValue;
	private GameController gameController;
	private EnemyController enemyController;

	void Start () {
		
		gameController = Singleton<GameController>.Instance;
		enemyController = GetComponentInParent<EnemyController>(); 
	}

	void OnTriggerEnter (Collider other) 
	{

		// Scenery and the enemy's own body never count as hits.
		if(other.tag == Tags.Boundary || 
		   other.tag == Tags.EnemySpawnPoints ||
		   other.tag == Tags.EnemyInternals ||
		   other.tag == Tags.ShopStation ||
			(this.tag == Tags.EnemyInternals && other.tag == Tags.Enemy))
		{
			return; 
		}//if
		
		// Only weapon fire damages the internals; any other contact is logged and ignored.
		if(this.tag == Tags.EnemyInternals && other.tag != Tags.WeaponFire) {
			
			Debug.Log ("EnemyInternals this: " + this.GetInstanceID () + this + " TAG: [" + this.tag + "] other: " + other + other.GetInstanceID () + " TAG: [" + other.tag + "]");
			return;
		}//if
		
		
		if(this.tag == Tags.EnemyInternals && other.tag == Tags.WeaponFire) {
			
			Instantiate(enemyHitExplosion, other.gameObject.transform.position, other.gameObject.transform.rotation);
			WeaponFireDamage wfd = other.gameObject.GetComponent<WeaponFireDamage>();
			
			// Impact and HitTest reach EnemyController, which adds the projectile's velocity as
			// force and sets EnemyMover aggressive.
			SendMessageUpwards ("Impact", other.gameObject); //here shot gets some impulse force from projectile
			SendMessageUpwards ("HitTest", wfd);
			
			
			// This pushes again by velocity times mass, subtracts the projectile's damage and
			// returns true at zero health or below.
			bool isDestroyed = enemyController.CauseDamage(other.gameObject, wfd);
			wfd.Impacted(this.gameObject);

			if( isDestroyed ) {
				Instantiate(explosion, transform.position, transform.rotation);
				gameController.AddScore(scoreValue);
				// The whole enemy is the parent, so this needs a parent transform.
				Destroy(transform.parent.gameObject);
			}
		}//if
	}//OnTriggerEnter
	
}
