using UnityEngine;

/// <summary>
/// Holds the parts the ball breaks into. It lies under the ball, beside the ball mesh.
/// </summary>
public class BallPartsHolder : MonoBehaviour
{
	/// <summary>
	/// Gravity turns toward the fall direction, as for a falling brick, and every part falls.
	/// </summary>
	public void DestroyAnimation(Vector3 fallDirection)
	{
		Physics.gravity = fallDirection * 9.8f;
		foreach (ElementBallPart part in GetComponentsInChildren<ElementBallPart>())
		{
			part.Fall();
		}
	}

	/// <summary>
	/// The ball shrinks away into the exit.
	/// </summary>
	public void ExitAnimation()
	{
		transform.parent.GetComponentInChildren<AnimBallScale>().TeleportInAnimation();
	}
}
