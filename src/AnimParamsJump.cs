/// <summary>
/// Jump parameters: the ball, its BallJumpParams, and whether the normal jump rounds its landing
/// point.
/// </summary>
public class AnimParamsJump : GameAnimationParamsBase
{
	private BallJumpParams _ballJumpParams;

	private bool _roundPosition;

	public AnimParamsJump(ElementBall ball, BallJumpParams ballJumpParams, bool roundPosition)
	{
		_type = GameAnimationType.Jump;
		_ball = ball;
		_ballJumpParams = ballJumpParams;
		_roundPosition = roundPosition;
	}

	public BallJumpParams getBallJumpParams()
	{
		return _ballJumpParams;
	}

	public bool isRoundPosition()
	{
		return _roundPosition;
	}
}
