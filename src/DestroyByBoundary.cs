/*
 * Destroys weapon fire leaving this trigger; anything else that exits is logged and pauses the
 * editor.
 */
using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
	void OnTriggerExit (Collider other) 
	{
		if(other.tag == Tags.WeaponFire)
		{
			Destroy(other.gameObject);
		}
		else {
			Debug.Log( "!!!!!!!!!!!!! boundary try destroy: " + other + " pos: " + other.transform.position);
			Debug.Break();
		}
	}
}
