/*
 * On start, turns off the particle emitter's continuous emission and makes one Emit call.
 */
using UnityEngine;

public class EmitOn : MonoBehaviour 
{

	// Use this for initialization
	private void Start ()
	{
		var particle = gameObject.GetComponent<ParticleEmitter>();	
		particle.emit = false;
			
		particle.Emit ();

	}

}
