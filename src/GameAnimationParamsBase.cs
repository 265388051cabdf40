/*
 * Base data carrier for an animation request: the type tag the manager switches on, the ball, and
 * an optional linked element that makes ball motion relative to it. Subclasses set these fields in
 * their constructors.
 */
using UnityEngine;

public class GameAnimationParamsBase{
	public GameAnimationType _type;
	public ElementBall _ball;

	public LevelElementBase _linkedElement;

	public GameAnimationType getAnimationType()
	{
		return _type;
	}

	public ElementBall getElementBall()
	{
		return _ball;
	}
	
	public LevelElementBase getLinkedElement()
	{
		return _linkedElement;
	}
}
