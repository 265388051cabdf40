/*
 * Holds the level's start corner, distance and roll choices for the camera fly-in and converts
 * them into the numbers AnimBirdFly uses. The distance type decides both the flight length and its
 * duration. The start corner decides the sign and size of the side and vertical offsets and the
 * direction of the roll.
 */
using UnityEngine;

public class AnimParamsBirdFly : GameAnimationParamsBase {
	LevelParams.BirdFlyStartType _startType;
	LevelParams.BirdFlyDistanceType _distanceType;
	LevelParams.BirdFlyRotateType _rotateType;

	public AnimParamsBirdFly(ElementBall ball, LevelParams.BirdFlyStartType startType, LevelParams.BirdFlyDistanceType distanceType, LevelParams.BirdFlyRotateType rotateType)
	{
		_type = GameAnimationType.BirdFly;
		_ball = ball;
		_startType = startType;
		_distanceType = distanceType;
		_rotateType = rotateType;
	}

	public LevelParams.BirdFlyStartType getStartType()
	{
		return _startType;
	}

	public LevelParams.BirdFlyDistanceType getDistanceType()
	{
		return _distanceType;
	}

	public LevelParams.BirdFlyRotateType getRotateType()
	{
		return _rotateType;
	}

	/// <summary>
	/// Short and Normal last 1.2 s; Far, VeryFar and any other value last 1.5 s.
	/// </summary>
	public float getAnimationTime()
	{
		switch(_distanceType)
		{
		case LevelParams.BirdFlyDistanceType.Short:
			return 1.2f;
		case LevelParams.BirdFlyDistanceType.Normal:
			return 1.2f;
		case LevelParams.BirdFlyDistanceType.Far:
			return 1.5f;
		case LevelParams.BirdFlyDistanceType.VeryFar:
			return 1.5f;
		}
		return 1.5f;
	}

	public float getAnimationOffset()
	{
		return 0.1f;
	}

	/// <summary>
	/// Any value not listed falls back to 20 units.
	/// </summary>
	public float getDistanceLength()
	{
		switch(_distanceType)
		{
		case LevelParams.BirdFlyDistanceType.Short:
			return 15f;
		case LevelParams.BirdFlyDistanceType.Normal:
			return 25f;
		case LevelParams.BirdFlyDistanceType.Far:
			return 40f;
		case LevelParams.BirdFlyDistanceType.VeryFar:
			return 70f;
		}
		return 20f;
	}

	/// <summary>
	/// Positive means the start point lies to the right, because AnimBirdFly subtracts this times
	/// the right vector inside a term that is then subtracted. Example: BottomLeft halves 1 to 0.5
	/// and, not being a right corner, returns -0.5; TopRight returns 1.
	/// </summary>
	public float getStartLengthRight()
	{
		float length = 1f;
		if(_startType == LevelParams.BirdFlyStartType.BottomRight || _startType == LevelParams.BirdFlyStartType.BottomLeft)
		{
			length /= 2f;
		}
		if(_startType == LevelParams.BirdFlyStartType.TopRight || _startType == LevelParams.BirdFlyStartType.BottomRight)
		{
			return length;
		}
		return -length;
	}
	
	/// <summary>
	/// Top corners give +0.5 (start above) and all others give -0.5 (start below).
	/// </summary>
	public float getStartLengthTop()
	{
		float length = 0.5f;
		if(_startType == LevelParams.BirdFlyStartType.TopLeft || _startType == LevelParams.BirdFlyStartType.TopRight)
		{
			return length;
		}
		return -length;
	}

	/// <summary>
	/// Any other rotate type gives 0, meaning no roll; left corners negate the angle, so TopLeft
	/// with Degree90 returns -90.
	/// </summary>
	public float getRotateAngle()
	{
		float angle = 0;
		if(_rotateType == LevelParams.BirdFlyRotateType.Degree60)
		{
			angle = 60f;
		}
		else if(_rotateType == LevelParams.BirdFlyRotateType.Degree90)
		{
			angle = 90f;
		}
		else if(_rotateType == LevelParams.BirdFlyRotateType.Degree120)
		{
			angle = 120f;
		}
		if(_startType == LevelParams.BirdFlyStartType.TopLeft || _startType == LevelParams.BirdFlyStartType.BottomLeft)
		{
			return -angle;
		}
		return angle;
	}
}
