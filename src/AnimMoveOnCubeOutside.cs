using UnityEngine;

public class AnimMoveOnCubeOutside : AnimMoveBase
{
	public const float ANIMATION_TIME = 0.5f;
	public const float DISTANCE = 1f;
	public const float ROTATE_ANGLE = 90f;
	public const float ROTATE_ANGLE_MESH = 180f;
	private Vector3 middlePoint;
	private bool setMiddlePoint;

	/// <summary>
	/// Two halves of 0.25 s each: first forward to the edge point, then down one unit around it.
	/// </summary>
	public override void initialize()
	{
		base.initialize();
		_time = 0.5f;
		if (linkedAnimation)
		{
			fromPoint = ballTransform.position - linkedTransform.position;
			// Linked points are offsets from the linked transform, so the ball follows it while it
			// moves.
			middlePoint = ballTransform.up + ballTransform.forward;
			toPoint = ballTransform.forward;
		}
		else
		{
			fromPoint = ballTransform.position;
			// Unlinked points are snapped world positions: one unit ahead, then one unit down from
			// there.
			middlePoint = fromPoint + 1f * ballTransform.forward;
			middlePoint = SimpleOperations.getRoundedVector(middlePoint);
			toPoint = middlePoint - 1f * ballTransform.up;
			toPoint = SimpleOperations.getRoundedVector(toPoint);
		}
		bezierCurves = new BezierCurves(fromPoint, middlePoint);
		initializeAngles(90f, 180f);
	}

	public override void onAnimation()
	{
		// First half: curve parameter 0 to 1 as _time falls from 0.5 to 0.25.
		if (_time > 0.25f)
		{
			Vector3 vector = bezierCurves.calculate(1f - (_time - 0.25f) / 0.25f);
			if (linkedAnimation)
			{
				ballTransform.position = linkedTransform.position + vector;
			}
			else
			{
				ballTransform.position = vector;
			}
		}
		else if (_time > 0f)
		{
			// On the first frame of the second half, snap to the middle point and build the second
			// curve once.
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
			Vector3 vector2 = bezierCurves.calculate(1f - _time / 0.25f);
			if (linkedAnimation)
			{
				ballTransform.position = linkedTransform.position + vector2;
			}
			else
			{
				ballTransform.position = vector2;
			}
		}
		// The 90-degree turn happens only between 0.375 and 0.125 s left; after that the rotation
		// snaps to its final value.
		if (_time <= 0.375f && _time >= 0.125f)
		{
			float angle = 90f * Time.deltaTime / 0.25f;
			ballTransform.RotateAround(ballTransform.position, ballTransform.right, angle);
		}
		else if (_time < 0.125f)
		{
			ballTransform.rotation = toAngle;
		}
		float angle2 = 180f * Time.deltaTime / 0.5f;
		ballMeshTransform.RotateAround(ballMeshTransform.position, ballTransform.right, angle2);
	}

	/// <summary>
	/// The move cannot be stopped during the turn window, so the ball is never left part-rotated.
	/// </summary>
	public override bool isCanStopAnimation()
	{
		if (_time <= 0.375f && _time >= 0.125f)
		{
			return false;
		}
		return true;
	}
}
