/// <summary>
/// Rotate parameters: the ball and a turn direction, which getAngle maps to degrees of turn.
/// </summary>
public class AnimParamsRotateBall : GameAnimationParamsBase
{
	public enum RotateType
	{
		Left,
		Right,
		Back
	}

	private RotateType _rotateType;

	public AnimParamsRotateBall(ElementBall ball, RotateType rotateType)
	{
		_type = GameAnimationType.RotateBall;
		_ball = ball;
		_rotateType = rotateType;
	}

	public RotateType getRotateType()
	{
		return _rotateType;
	}

	public float getAngle()
	{
		if (_rotateType == RotateType.Left)
		{
			return -90f;
		}
		if (_rotateType == RotateType.Right)
		{
			return 90f;
		}
		if (_rotateType == RotateType.Back)
		{
			// Back gives -180. Any value outside the three cases gives 0.
			return -180f;
		}
		return 0f;
	}
}
