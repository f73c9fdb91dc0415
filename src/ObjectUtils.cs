using UnityEngine;


public class ObjectUtils{

	/// <summary>
	/// Returns null when no object has the tag or it lacks component T.
	/// </summary>
	public static T GetController<T> (string tag) where T : Component {
		T textController = null; 
		GameObject textControllerObj = GameObject.FindWithTag (tag); 
		if (textControllerObj != null) {
			textController = textControllerObj.GetComponent<T>(); 
		}

		return textController;
	}
	
}
