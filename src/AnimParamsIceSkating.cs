/// <summary>
/// Ice-skating parameters, holding only the ball and the animation type.
/// </summary>
public class AnimParamsIceSkating : GameAnimationParamsBase
{
	public AnimParamsIceSkating(ElementBall ball)
	{
		_type = GameAnimationType.IceSkating;
		_ball = ball;
	}
}
