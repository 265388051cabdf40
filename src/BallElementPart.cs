using UnityEngine;

/// <summary>
/// Empty behaviour with no logic.
/// </summary>
public class BallElementPart : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
