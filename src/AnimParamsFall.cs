/// <summary>
/// Fall parameters: the ball, and whether it falls in place instead of one unit down.
/// </summary>
public class AnimParamsFall : GameAnimationParamsBase
{
	private bool _fallOnPlace;

	public AnimParamsFall(ElementBall ball, bool fallOnPlace)
	{
		_type = GameAnimationType.Fall;
		_ball = ball;
		_fallOnPlace = fallOnPlace;
	}

	public bool isFallOnPlace()
	{
		return _fallOnPlace;
	}
}
