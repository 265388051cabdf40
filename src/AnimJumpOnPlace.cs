/*
 * Jump in place: over 0.5 s the curve rises one unit and comes back down to the start position,
 * rounded. The mesh turns 240 degrees.
 */
using UnityEngine;

public class AnimJumpOnPlace : AnimJumpBase
{
	public const float ANIMATION_TIME = 0.5f;

	public const float ROTATE_ANGLE_MESH = 240f;

	public override void initialize()
	{
		base.initialize();
		_time = ANIMATION_TIME;
		fromPoint = ballTransform.position;
		toPoint = fromPoint;
		toPoint = SimpleOperations.getRoundedVector(toPoint);
		bezierCurves = new BezierCurves(fromPoint, fromPoint + ballTransform.up, toPoint + ballTransform.up, toPoint);
		initializeAngles(0f, ROTATE_ANGLE_MESH);
	}

	public override float getAnimationTime()
	{
		return ANIMATION_TIME;
	}
}
