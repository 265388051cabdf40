/*
 * Sets up a ball's fall. When falling in place it stays at its current spot rounded with roundY
 * false; otherwise it drops one unit against the ball's up direction to a rounded point. It moves
 * along a two-point curve, and the mesh turns 90 degrees.
 */
using UnityEngine;

public class AnimFall : BallAnimationBase
{
	public const float ANIMATION_TIME = 0.15f;
	public const float ROTATE_ANGLE_MESH = 90f;
	public float fallTime;

	public static AnimParamsFall getParams(ElementBall ball, bool fallOnPlace)
	{
		return new AnimParamsFall(ball, fallOnPlace);
	}

	public override void initialize()
	{
		base.initialize();
		fromPoint = ballTransform.position;
		if (((AnimParamsFall)_animParams).isFallOnPlace())
		{
			toPoint = SimpleOperations.getRoundedVector(fromPoint, roundY: false);
			// A fall in place takes half the normal 0.15 s. getAnimationTime returns whichever
			// duration was picked.
			fallTime = 0.075f;
		}
		else
		{
			toPoint = SimpleOperations.getRoundedVector(fromPoint - ballTransform.up);
			fallTime = ANIMATION_TIME;
		}
		bezierCurves = new BezierCurves(fromPoint, toPoint);
		_time = fallTime;
		initializeAngles(0f, ROTATE_ANGLE_MESH);
	}

	public override float getAnimationTime()
	{
		return fallTime;
	}
}
