using UnityEngine;

public class EnemyAgressionController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// EnemyMover may sit on this object or a parent; the trigger below needs it.
		enemyMover = GetComponentInParent<EnemyMover>() ;
	}
	
	private EnemyMover enemyMover;

	
	void OnTriggerEnter (Collider other) 
	{
		if(other.tag == "Player")
		{
			enemyMover.aggressive = true; //when player is in range of cone-shaped vision of enemy, enemy gets aggressive.
		}
	}
}
