/*
 * Component whose Start and Update methods are empty.
 */
using UnityEngine;

public class BallFallParams : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
