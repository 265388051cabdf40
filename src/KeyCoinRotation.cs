/*
 * Spins its object each physics step by per-axis angles set in the inspector.
 */
using UnityEngine;

public class KeyCoinRotation : MonoBehaviour {

	public float XRotation;
	public float YRotation;
	public float ZRotation;

	void FixedUpdate () {
		this.transform.Rotate (new Vector3 (XRotation, YRotation, ZRotation));
	}
}
