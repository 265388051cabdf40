/*
 * Teleport parameters: the ball, plus the position and rotation it takes when the teleport ends.
 */
using UnityEngine;

public class AnimParamsTeleportation : GameAnimationParamsBase
{
	private Vector3 _toPosition;

	private Quaternion _toRotation;

	public AnimParamsTeleportation(ElementBall ball, Vector3 toPosition, Quaternion toRotation)
	{
		_type = GameAnimationType.Teleportation;
		_ball = ball;
		_toPosition = toPosition;
		_toRotation = toRotation;
	}

	public Vector3 getToPosition()
	{
		return _toPosition;
	}

	public Quaternion getToRotation()
	{
		return _toRotation;
	}
}
