/*
 * Turns on the exit sprite and the particle object when the exit is activated.
 */
using UnityEngine;

public class ExitParts : MonoBehaviour {

	public SpriteRenderer Exitfx2;
	public GameObject Particles;

	public void ActivateExit(){
		Exitfx2.enabled = true;
		Particles.SetActive(true);
	}

}
