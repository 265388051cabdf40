/*
 * Long jump: arcs the ball three units forward to a rounded point over 0.7 s. It uses a four-point
 * curve raised one unit, while the mesh makes a full 360-degree turn about the ball's right axis.
 */
using UnityEngine;

public class AnimJumpLong : AnimJumpBase
{
	public const float ANIMATION_TIME = 0.7f;

	public const float ROTATE_ANGLE_MESH = 360f;

	public override void initialize()
	{
		base.initialize();
		_time = ANIMATION_TIME;
		fromPoint = ballTransform.position;
		toPoint = fromPoint + 3f * ballTransform.forward;
		toPoint = SimpleOperations.getRoundedVector(toPoint);
		bezierCurves = new BezierCurves(fromPoint, fromPoint + ballTransform.up, toPoint + ballTransform.up, toPoint);
		initializeAngles(0f, ROTATE_ANGLE_MESH);
	}

	public override void onAnimation()
	{
		// Progress is 1 - _time / 0.7. For example, 0.35 s left gives t = 0.5, the middle of the
		// arc.
		ballTransform.position = bezierCurves.calculate(1f - _time / ANIMATION_TIME);
		float angle = ROTATE_ANGLE_MESH * Time.deltaTime / ANIMATION_TIME;
		ballMeshTransform.RotateAround(ballMeshTransform.position, ballTransform.right, angle);
	}

	public override float getAnimationTime()
	{
		return ANIMATION_TIME;
	}
}
