/// <summary>
/// Hot failure parameters, holding only the ball and the animation type.
/// </summary>
public class AnimParamsHotFail : GameAnimationParamsBase
{
	public AnimParamsHotFail(ElementBall ball)
	{
		_type = GameAnimationType.HotFail;
		_ball = ball;
	}
}
