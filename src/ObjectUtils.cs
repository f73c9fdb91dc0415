/*
 * Fetches a component of type T from the first object with a given tag, returning null when no
 * such object or component exists.
 */
using UnityEngine;


public class ObjectUtils{

	public static T GetController<T> (string tag) where T : Component {
		T controller = null; 
		GameObject taggedObject = GameObject.FindWithTag (tag); 
		if (taggedObject != null) {
			controller = taggedObject.GetComponent<T>(); 
		}

		return controller;
	}
	
}
