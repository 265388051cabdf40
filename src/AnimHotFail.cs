/*
 * Runs a hot ball's failure animation. On start it breaks the ball into parts along its fall
 * direction, plays the fire crash sound, vibrates when vibration is on, and hides the hot-color
 * mesh. The ball then holds for one second after a 0.1 s offset, followed by a 0.5 s end delay.
 * The curve built in initialize starts and ends at the same point, rising one unit between.
 */
using System.Collections;
using UnityEngine;

public class AnimHotFail : GameAnimationBase
{
	public const float ANIMATION_OFFSET = 0.1f;
	public const float ANIMATION_TIME = 1f;
	public const float ANIMATION_DELAY_ON_END = 0.5f;
	public Vector3 fromPoint;
	public Vector3 toPoint;
	public BezierCurves bezierCurves;
	public Transform ballTransform;

	public static AnimParamsHotFail getParams(ElementBall ball)
	{
		return new AnimParamsHotFail(ball);
	}

	public override void initialize()
	{
		ballTransform = _animParams.getElementBall().getTransform();
		_offset = ANIMATION_OFFSET;
		_time = ANIMATION_TIME;
		_delayOnEnd = ANIMATION_DELAY_ON_END;
		fromPoint = ballTransform.position;
		toPoint = fromPoint;
		bezierCurves = new BezierCurves(fromPoint, fromPoint + ballTransform.up, toPoint + ballTransform.up, toPoint);
	}

	public override void onAnimationStart()
	{
		ElementBall ball = ballTransform.GetComponent<ElementBall>();
		Vector3 fallDirection = ball.getFallDirection();
		ball.partsHolder.DestroyAnimation(fallDirection);
		SoundController.instance.PlayBallCrashFire();
		if (GameSettings.VibrationOn)
		{
			Handheld.Vibrate();
		}
		// A BallHotColor must exist under the ball. The null check only covers that object lacking
		// a MeshRenderer.
		MeshRenderer meshRenderer = ballTransform.GetComponentInChildren<BallHotColor>().GetComponent<MeshRenderer>();
		if (meshRenderer != null)
		{
			meshRenderer.enabled = false;
		}
	}

	private IEnumerator DestroyAnimation()
	{
		yield return new WaitForSeconds(0.05f);
		ElementBallPart[] parts = Object.FindObjectsOfType<ElementBallPart>();
		foreach (ElementBallPart elementBallPart in parts)
		{
			elementBallPart.Fall();
		}
	}

	public override void onAnimation()
	{
	}

	public override void onAnimationEnd()
	{
		// toPoint equals the start position, so the ball ends where it began.
		ballTransform.position = toPoint;
	}

	public override void destroySelf()
	{
		// References are dropped before the base cleanup runs.
		ballTransform = null;
		bezierCurves = null;
		base.destroySelf();
	}
}
