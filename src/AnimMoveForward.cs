/*
 * Rolls the ball one unit forward to a rounded point over 0.3 s on a straight curve, with a
 * 120-degree mesh turn. The move may be stopped at any time.
 */
using UnityEngine;

public class AnimMoveForward : AnimMoveBase
{
	public const float ANIMATION_TIME = 0.3f;
	public const float DISTANCE = 1f;
	public const float ROTATE_ANGLE_MESH = 120f;

	public override void initialize()
	{
		base.initialize();
		_time = ANIMATION_TIME;
		if (linkedAnimation)
		{
			// When linked, the points are offsets from the linked transform. The ball goes from
			// its current offset to the ball's up vector.
			fromPoint = ballTransform.position - linkedTransform.position;
			toPoint = ballTransform.up;
		}
		else
		{
			fromPoint = ballTransform.position;
			toPoint = fromPoint + DISTANCE * ballTransform.forward;
			toPoint = SimpleOperations.getRoundedVector(toPoint);
		}
		bezierCurves = new BezierCurves(fromPoint, toPoint);
		initializeAngles(0f, ROTATE_ANGLE_MESH);
	}

	public override float getAnimationTime()
	{
		return ANIMATION_TIME;
	}

	public override bool isCanStopAnimation()
	{
		return true;
	}
}
