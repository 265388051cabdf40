/// <summary>
/// Thorns-touch parameters, holding only the ball and the animation type.
/// </summary>
public class AnimParamsOnThornsTouch : GameAnimationParamsBase
{
	public AnimParamsOnThornsTouch(ElementBall ball)
	{
		_type = GameAnimationType.OnThornsTouch;
		_ball = ball;
	}
}
