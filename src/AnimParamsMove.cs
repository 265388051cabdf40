/// <summary>
/// Move parameters built one of two ways: with an ice-skating flag and no linked element, or with a
/// linked element and ice skating off.
/// </summary>
public class AnimParamsMove : GameAnimationParamsBase
{
	private BallMoveType _moveType;

	private bool _iceSkating;

	public AnimParamsMove(ElementBall ball, BallMoveType moveType, bool iceSkating)
	{
		_type = GameAnimationType.Move;
		_ball = ball;
		_moveType = moveType;
		_iceSkating = iceSkating;
		_linkedElement = null;
	}

	public AnimParamsMove(ElementBall ball, BallMoveType moveType, LevelElementBase linkedElement)
	{
		_type = GameAnimationType.Move;
		_ball = ball;
		_moveType = moveType;
		// A linked move is never an ice-skating move.
		_iceSkating = false;
		_linkedElement = linkedElement;
	}

	public BallMoveType getBallMoveType()
	{
		return _moveType;
	}

	public bool isIceSkating()
	{
		return _iceSkating;
	}
}
