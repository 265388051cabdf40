/*
 * Spins two rolls and the ground by fixed degrees per frame scaled by timeScale, so they stop
 * while the game is paused.
 */
using UnityEngine;

public class ExitAnimation : MonoBehaviour {

	public GameObject Roll1;
	public GameObject Roll2;
	public GameObject Ground;

	void Update () {
		Roll1.transform.Rotate(0,3f *Time.timeScale,0);
		Roll2.transform.Rotate(0,-2f *Time.timeScale,0);
		Ground.transform.Rotate(0,0,-3f*Time.timeScale);
	}
}
