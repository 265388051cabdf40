/*
 * Laser hit on a ball. On start it splits the ball into parts along its fall direction, plays the
 * laser crash sound and hides the hot-color mesh. It then holds for one second plus a 0.5 s end
 * delay. Its params are of the captured type, which also carries the ball.
 */
using UnityEngine;

public class AnimLaser : GameAnimationBase
{
	public const float ANIMATION_TIME = 1f;
	public const float ANIMATION_VISIBLE_TIME = 0.1f;
	public const float ANIMATION_INVISIBLE_TIME = 0.05f;
	public const float ANIMATION_DELAY_ON_END = 0.5f;
	public Transform ballMeshTransform;
	public Renderer ballMeshRenderer;
	public float stateTime;
	public bool visible;

	public static AnimParamsCaptured getParams(ElementBall ball)
	{
		return new AnimParamsCaptured(ball);
	}

	public override void initialize()
	{
		ballMeshTransform = _animParams.getElementBall().getBallMeshTransform();
		ballMeshRenderer = ballMeshTransform.GetComponent<Renderer>();
		_time = ANIMATION_TIME;
		_delayOnEnd = ANIMATION_DELAY_ON_END;
		// stateTime starts at 1 - 0.1 = 0.9, with visible set to true.
		stateTime = ANIMATION_TIME - ANIMATION_VISIBLE_TIME;
		visible = true;
	}

	public override void onAnimationStart()
	{
		ElementBall elementBall = _animParams.getElementBall();
		Vector3 fallDirection = elementBall.getFallDirection();
		elementBall.partsHolder.DestroyAnimation(fallDirection);
		SoundController.instance.PlayBallCrashLaser();
		// A BallHotColor must exist under the ball. The null check only handles a missing
		// MeshRenderer on it.
		MeshRenderer meshRenderer = elementBall.GetComponentInChildren<BallHotColor>().GetComponent<MeshRenderer>();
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
	}

	public override void destroySelf()
	{
		// Only the mesh transform reference is cleared before the base cleanup.
		ballMeshTransform = null;
		base.destroySelf();
	}
}
