/*
 * Moves the ball in two 0.25 s legs, first from its start to a middle point and then from there to
 * the end point. With a linked element, the points are offsets from it. The body turns 90 degrees
 * while 0.375 to 0.125 s remain; after that it is set to toAngle. The mesh turns 180 degrees over
 * the whole move, and stopping is refused during the body turn.
 */
using UnityEngine;

public class AnimMoveOnCubeOutside : AnimMoveBase
{
	public const float ANIMATION_TIME = 0.5f;
	public const float DISTANCE = 1f;
	public const float ROTATE_ANGLE = 90f;
	public const float ROTATE_ANGLE_MESH = 180f;
	private Vector3 middlePoint;
	private bool setMiddlePoint;

	public override void initialize()
	{
		base.initialize();
		_time = ANIMATION_TIME;
		if (linkedAnimation)
		{
			fromPoint = ballTransform.position - linkedTransform.position;
			middlePoint = ballTransform.up + ballTransform.forward;
			toPoint = ballTransform.forward;
		}
		else
		{
			fromPoint = ballTransform.position;
			middlePoint = fromPoint + DISTANCE * ballTransform.forward;
			middlePoint = SimpleOperations.getRoundedVector(middlePoint);
			toPoint = middlePoint - DISTANCE * ballTransform.up;
			toPoint = SimpleOperations.getRoundedVector(toPoint);
		}
		bezierCurves = new BezierCurves(fromPoint, middlePoint);
		initializeAngles(ROTATE_ANGLE, ROTATE_ANGLE_MESH);
	}

	public override void onAnimation()
	{
		// _time above 0.25 means the first leg. For example, 0.375 left gives t = 1 - (0.375 -
		// 0.25) / 0.25 = 0.5.
		if (_time > 0.25f)
		{
			Vector3 curvePoint = bezierCurves.calculate(1f - (_time - 0.25f) / 0.25f);
			if (linkedAnimation)
			{
				ballTransform.position = linkedTransform.position + curvePoint;
			}
			else
			{
				ballTransform.position = curvePoint;
			}
		}
		else if (_time > 0f)
		{
			// On the first frame of the second leg, the ball is put exactly on the middle point
			// and the curve is rebuilt from there. The flag keeps this to one time.
			if (!setMiddlePoint)
			{
				if (linkedAnimation)
				{
					ballTransform.position = linkedTransform.position + middlePoint;
				}
				else
				{
					ballTransform.position = middlePoint;
				}
				bezierCurves = new BezierCurves(middlePoint, toPoint);
				setMiddlePoint = true;
			}
			Vector3 curvePoint = bezierCurves.calculate(1f - _time / 0.25f);
			if (linkedAnimation)
			{
				ballTransform.position = linkedTransform.position + curvePoint;
			}
			else
			{
				ballTransform.position = curvePoint;
			}
		}
		// The turn window is 0.25 s wide, centred on the leg change. Each frame turns 90 *
		// deltaTime / 0.25 degrees.
		if (_time <= 0.375f && _time >= 0.125f)
		{
			float angle = ROTATE_ANGLE * Time.deltaTime / 0.25f;
			ballTransform.RotateAround(ballTransform.position, ballTransform.right, angle);
		}
		else if (_time < 0.125f)
		{
			// After the window the rotation is set to toAngle, not accumulated, so frame-sized
			// steps leave no residue.
			ballTransform.rotation = toAngle;
		}
		float meshAngle = ROTATE_ANGLE_MESH * Time.deltaTime / ANIMATION_TIME;
		ballMeshTransform.RotateAround(ballMeshTransform.position, ballTransform.right, meshAngle);
	}

	public override bool isCanStopAnimation()
	{
		// Stopping is allowed only outside the turn window.
		if (_time <= 0.375f && _time >= 0.125f)
		{
			return false;
		}
		return true;
	}
}
