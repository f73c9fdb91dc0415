/*
 * Serializable inspector pair of X and Z limits, holding data only.
 */
using UnityEngine;

[System.Serializable]
public class Done_Boundary
{
	public float xMin;
	public float xMax;
	public float zMin;
	public float zMax;
}
