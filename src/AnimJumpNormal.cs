/*
 * Normal jump: two units forward over 0.5 s on a curve raised one unit, with a 240-degree mesh
 * turn. The landing point is rounded only when the params request it.
 */
using UnityEngine;

public class AnimJumpNormal : AnimJumpBase
{
	public const float ANIMATION_TIME = 0.5f;

	public const float ROTATE_ANGLE_MESH = 240f;

	public override void initialize()
	{
		base.initialize();
		_time = ANIMATION_TIME;
		fromPoint = ballTransform.position;
		toPoint = fromPoint + 2f * ballTransform.forward;
		if (((AnimParamsJump)_animParams).isRoundPosition())
		{
			toPoint = SimpleOperations.getRoundedVector(toPoint);
		}
		bezierCurves = new BezierCurves(fromPoint, fromPoint + ballTransform.up, toPoint + ballTransform.up, toPoint);
		initializeAngles(0f, ROTATE_ANGLE_MESH);
	}

	public override float getAnimationTime()
	{
		return ANIMATION_TIME;
	}
}
