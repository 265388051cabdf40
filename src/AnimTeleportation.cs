/*
 * Teleports the ball. On start the scene's AnimBallScale plays its teleport-in animation. After
 * 0.4 s the ball takes the target position, rounded with roundY false, and the target rotation. A
 * star explosion then spawns at the unrounded target, the ball is notified, and the teleport-out
 * animation plays.
 */
using UnityEngine;

public class AnimTeleportation : GameAnimationBase
{
	public const float ANIMATION_TIME = 0.4f;

	private AnimBallScale animBallScale;

	public static AnimParamsTeleportation getParams(ElementBall ball, Vector3 toPosition, Quaternion toRotation)
	{
		return new AnimParamsTeleportation(ball, toPosition, toRotation);
	}

	public override void initialize()
	{
		_time = ANIMATION_TIME;
		// The first AnimBallScale found in the scene is used, not one taken from the ball.
		animBallScale = Object.FindObjectOfType<AnimBallScale>();
	}

	public override void onAnimationStart()
	{
		animBallScale.TeleportInAnimation();
	}

	public override void onAnimation()
	{
	}

	public override void onAnimationEnd()
	{
		Transform ballTransform = _animParams.getElementBall().getTransform();
		Vector3 toPosition = ((AnimParamsTeleportation)_animParams).getToPosition();
		// The position is rounded with roundY false, while the explosion below uses the raw
		// target.
		ballTransform.position = SimpleOperations.getRoundedVector(toPosition, roundY: false);
		ballTransform.rotation = ((AnimParamsTeleportation)_animParams).getToRotation();
		ParticlesBase.createBase(ResourcesBase.load("Prefabs/Explosion/ExplosionStar2") as GameObject, toPosition, "ExplosionStar");
		_animParams.getElementBall().onBallChangePosition();
		animBallScale.TeleportOutAnimation();
	}

	public override void destroySelf()
	{
		base.destroySelf();
	}
}
