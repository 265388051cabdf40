using UnityEngine;

public class AnimMoveOnCubeInside : AnimMoveBase
{
	public const float ANIMATION_TIME = 0.2f;
	public const float ROTATE_ANGLE = -90f;
	public const float ROTATE_ANGLE_MESH = 60f;

	/// <summary>
	/// Turns the ball -90 degrees about its right axis in place, which is how it moves onto an
	/// inside face.
	/// </summary>
	public override void initialize()
	{
		base.initialize();
		_time = 0.2f;
		fromPoint = ballTransform.position;
		toPoint = fromPoint;
		initializeAngles(-90f, 60f);
	}

	public override void onAnimation()
	{
		// Spreads -90 degrees over 0.2 s by frame time.
		float angle = -90f * Time.deltaTime / 0.2f;
		ballTransform.RotateAround(ballTransform.position, ballTransform.right, angle);
		float angle2 = 60f * Time.deltaTime / 0.2f;
		ballMeshTransform.RotateAround(ballMeshTransform.position, ballTransform.right, angle2);
	}
}
