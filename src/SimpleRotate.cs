/*
 * Rotates the object every frame by the set speeds, in degrees per frame and limited to the range
 * -1 to 1.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
	[Range (-1.0f, 1.0f)]
	public float XRotationSpeed;
	[Range (-1.0f, 1.0f)]
	public float YRotationSpeed;
	[Range (-1.0f, 1.0f)]
	public float ZRotationSpeed;
	void Update ()
	{
		transform.Rotate (XRotationSpeed, YRotationSpeed, ZRotationSpeed);
	}
}
