/*
 * Breaks a ball on thorns. On start it splits the ball into parts along its fall direction and
 * hides the hot-color mesh. After one second plus a 0.5 s end delay, it puts the ball back at its
 * start position and tells the ball its position changed.
 */
using UnityEngine;

public class AnimOnThornsTouch : GameAnimationBase
{
	public const float ANIMATION_TIME = 1f;
	public const float ANIMATION_DELAY_ON_END = 0.5f;
	public Vector3 fromPoint;
	public Vector3 toPoint;
	public Transform ballTransform;

	public static AnimParamsOnThornsTouch getParams(ElementBall ball)
	{
		return new AnimParamsOnThornsTouch(ball);
	}

	public override void initialize()
	{
		ballTransform = _animParams.getElementBall().getTransform();
		_time = ANIMATION_TIME;
		_delayOnEnd = ANIMATION_DELAY_ON_END;
		fromPoint = ballTransform.position;
		toPoint = fromPoint;
	}

	public override void onAnimationStart()
	{
		ElementBall ball = ballTransform.GetComponent<ElementBall>();
		Vector3 fallDirection = ball.getFallDirection();
		ball.partsHolder.DestroyAnimation(fallDirection);
		// A BallHotColor must exist under the ball. The null check covers only its MeshRenderer.
		MeshRenderer meshRenderer = ballTransform.GetComponentInChildren<BallHotColor>().GetComponent<MeshRenderer>();
		if (meshRenderer != null)
		{
			meshRenderer.enabled = false;
		}
	}

	public override void onAnimation()
	{
	}

	public override void onAnimationEnd()
	{
		ballTransform.position = toPoint;
		// Runs after the position is restored, so the ball reports the final spot.
		_animParams.getElementBall().onBallChangePosition();
	}

	public override void destroySelf()
	{
		ballTransform = null;
		base.destroySelf();
	}
}
