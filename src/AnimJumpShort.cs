/*
 * Short jump: one unit forward to a rounded point over 0.5 s on a curve raised one unit, with a
 * 240-degree mesh turn. It differs from the normal jump in distance and in always rounding.
 */
using UnityEngine;

public class AnimJumpShort : AnimJumpBase
{
	public const float ANIMATION_TIME = 0.5f;

	public const float ROTATE_ANGLE_MESH = 240f;

	public override void initialize()
	{
		base.initialize();
		_time = ANIMATION_TIME;
		fromPoint = ballTransform.position;
		toPoint = fromPoint + ballTransform.forward;
		toPoint = SimpleOperations.getRoundedVector(toPoint);
		bezierCurves = new BezierCurves(fromPoint, fromPoint + ballTransform.up, toPoint + ballTransform.up, toPoint);
		initializeAngles(0f, ROTATE_ANGLE_MESH);
	}

	public override float getAnimationTime()
	{
		return ANIMATION_TIME;
	}
}
