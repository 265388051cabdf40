/*
 * Turns the ball in place by -90 degrees about its right axis over 0.2 s while the mesh turns 60
 * degrees.
 */
using UnityEngine;

public class AnimMoveOnCubeInside : AnimMoveBase
{
	public const float ANIMATION_TIME = 0.2f;
	public const float ROTATE_ANGLE = -90f;
	public const float ROTATE_ANGLE_MESH = 60f;

	public override void initialize()
	{
		base.initialize();
		_time = ANIMATION_TIME;
		fromPoint = ballTransform.position;
		toPoint = fromPoint;
		initializeAngles(ROTATE_ANGLE, ROTATE_ANGLE_MESH);
	}

	public override void onAnimation()
	{
		// Each frame turns a deltaTime share. A 0.02 s frame gives -90 * 0.02 / 0.2 = -9 degrees.
		float angle = ROTATE_ANGLE * Time.deltaTime / ANIMATION_TIME;
		ballTransform.RotateAround(ballTransform.position, ballTransform.right, angle);
		float meshAngle = ROTATE_ANGLE_MESH * Time.deltaTime / ANIMATION_TIME;
		ballMeshTransform.RotateAround(ballMeshTransform.position, ballTransform.right, meshAngle);
	}
}
