/*
 * Slides a ball one unit along its forward direction over 0.25 s while turning its mesh 120
 * degrees. It moves by per-frame increments instead of sampling a curve.
 */
using UnityEngine;

public class AnimIceSkating : AnimMoveBase
{
	public const float ANIMATION_TIME = 0.25f;
	public const float DISTANCE = 1f;
	public const float ROTATE_ANGLE_MESH = 120f;

	public static AnimParamsIceSkating getParams(ElementBall ball)
	{
		return new AnimParamsIceSkating(ball);
	}

	public override void initialize()
	{
		base.initialize();
		_time = ANIMATION_TIME;
		fromPoint = ballTransform.position;
		toPoint = fromPoint + DISTANCE * ballTransform.forward;
		initializeAngles(0f, ROTATE_ANGLE_MESH);
	}

	public override void onAnimation()
	{
		// At 60 fps, deltaTime is about 0.0167, so the fraction is about 0.067 and about 15 frames
		// cover the unit.
		float fraction = Time.deltaTime / ANIMATION_TIME;
		ballTransform.position += (toPoint - fromPoint) * fraction;
		float angle = ROTATE_ANGLE_MESH * Time.deltaTime / ANIMATION_TIME;
		ballMeshTransform.RotateAround(ballMeshTransform.position, ballMeshTransform.right, angle);
	}
}
