using UnityEngine;

public class EmitLife : MonoBehaviour 
{

	private float life;

	// Use this for initialization
	private void Start () 
	{
		life = 2f;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// Counts down frame time, so the object is destroyed about 2 seconds after Start.
		life -= Time.deltaTime;
		if (life <= 0)
		{
			Destroy (gameObject);
		}
	}

}
