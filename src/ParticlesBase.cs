/*
 * Instantiates a prefab at a position with a random whole-degree yaw from 0 to 359, then names it.
 */
using UnityEngine;

public class ParticlesBase : MonoBehaviour
{

	public static GameObject createBase (GameObject prefab, Vector3 position, string name)
	{
		int angle = Random.Range(0, 360);
		var randomRotation = Quaternion.Euler(0, angle, 0);	
		var emitter = Instantiate(prefab, position, randomRotation);	
		emitter.name = name;
				
		return (emitter);
	}
}
