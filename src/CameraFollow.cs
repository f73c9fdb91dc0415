using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform target; //The Transform the camera component will follow

	private Vector3 offset;
	
	public float smoothing = 5f; //The speed with which the camera will be following

	// Use this for initialization
	void Start ()
	{
		// Offset is taken once from the scene layout, so target must be assigned before Start; the
		// null check below only covers a target lost later.
		offset = transform.position - target.position; //the offset will be calculated here. It is the vector we can use to calculate position of the camera into arbitrary direction next
	}
	
	void FixedUpdate ()
	{
		if (target != null) { //If the target is not null, the camera will follow it
			Vector3 targetCamPos = target.position + offset; //targetCamPos is a Vector3 - basically the position, to which the camera will travel. It's value is related to the target's position plus an offset for the camera
			// In FixedUpdate deltaTime is the fixed step, so each step closes smoothing*dt of the
			// gap: 5 * 0.02 = 10%.
			transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime); //Vector3.Lerp is a function to travel from the Vector3's actual position to it's destination point (the targetCamPos). "smoothing" is the variable which takes care how slow or fast this movement will take place
		}
	}
}
