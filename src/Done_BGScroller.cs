/*
 * Scrolls the object forward from its start position and wraps it back every tileSizeZ units.
 */
using UnityEngine;

public class Done_BGScroller : MonoBehaviour
{
	public float scrollSpeed;
	public float tileSizeZ;
	
	private Vector3 startPosition;
	
	void Start ()
	{
		startPosition = transform.position;
	}
	
	void Update ()
	{
		// Mathf.Repeat keeps the offset in [0, tileSizeZ): speed 2, tile 10, at 7 seconds gives
		// 14, wrapped to 4.
		float newPosition = Mathf.Repeat (Time.time * scrollSpeed, tileSizeZ);
		transform.position = startPosition + Vector3.forward * newPosition;
	}
}
