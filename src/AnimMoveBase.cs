/*
 * Base for ball moves. It builds move params with either an ice-skating flag or a linked level
 * element. On start it begins the scale animation and the roll sound, and the sound is switched
 * off when the component is disabled.
 */
using UnityEngine;

public class AnimMoveBase : BallAnimationBase
{
	public static AnimParamsMove getParams(ElementBall ball, BallMoveType moveType, bool iceSkating)
	{
		return new AnimParamsMove(ball, moveType, iceSkating);
	}

	public static AnimParamsMove getParams(ElementBall ball, BallMoveType moveType, LevelElementBase linkedElement)
	{
		return new AnimParamsMove(ball, moveType, linkedElement);
	}

	public override void onAnimationStart()
	{
		_animParams.getElementBall().getAnimBallScale().onMoveAnimationStart();
		// The roll sound goes to the first ElementBall the scene search returns.
		Object.FindObjectOfType<ElementBall>().PlayRollSound(true);
		base.onAnimationStart();
	}

	private void OnDisable()
	{
		Object.FindObjectOfType<ElementBall>().PlayRollSound(false);
	}
}
