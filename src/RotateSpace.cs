/*
 * Spins the object about its z axis at one degree per second, independent of frame rate.
 */
using UnityEngine;

public class RotateSpace : MonoBehaviour {

	private float rotationStep = 1;

	void Update () {
		transform.Rotate (Vector3.forward * rotationStep * Time.deltaTime);
	}
}
