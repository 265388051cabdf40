/*
 * Shared base for jump animations. It builds jump parameters and, when a jump starts, notifies the
 * ball's scale animation before the base start logic.
 */
using UnityEngine;

public class AnimJumpBase : BallAnimationBase
{
	public static AnimParamsJump getParams(ElementBall ball, BallJumpParams ballJumpParams, bool roundPosition)
	{
		return new AnimParamsJump(ball, ballJumpParams, roundPosition);
	}

	public override void onAnimationStart()
	{
		_animParams.getElementBall().getAnimBallScale().onJumpAnimationStart();
		base.onAnimationStart();
	}

	public override void onAnimationEnd()
	{
		base.onAnimationEnd();
	}
}
