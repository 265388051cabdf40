/*
 * Queues and runs game animations one at a time on its own GameObject. addAnimation starts a
 * request at once when nothing runs, otherwise appends it. startAnimation maps the type, plus the
 * move or jump subtype, to a component, initializes it and records it as current. When that
 * component finishes it calls onAnimationEnd, which starts the next queued request and then
 * reports the finished type to GameMainController. stopAnimation ends the current animation and
 * discards the queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameAnimationManager : MonoBehaviour {
	GameMainController _gameMainController;

	bool animationNow;
	GameAnimationType animationNowType;
	GameAnimationBase animationNowClass;

	/// <summary>
	/// True only while the current animation is a move whose params report ice skating.
	/// </summary>
	bool iceSkatingAnimation;

	public List<GameAnimationParamsBase> animationList = new List<GameAnimationParamsBase>();

	public static GameAnimationManager getGameAnimationManager(GameObject gameAnimationManagerGO, GameMainController gameController)
	{
		GameAnimationManager animationManager = gameAnimationManagerGO.AddComponent<GameAnimationManager>();
		animationManager.initialize(gameController);
		return animationManager;
	}

	void initialize(GameMainController gameMainController)
	{
		_gameMainController = gameMainController;
	}

	public bool isAnimationNow()
	{
		return animationNow;
	}
	public bool isIceSkatingAnimation()
	{
		return iceSkatingAnimation;
	}

	public GameAnimationType getAnimationNowType()
	{
		return animationNowType;
	}
	
	public GameAnimationBase getAnimationNow()
	{
		return animationNowClass;
	}
	
	/// <summary>
	/// Requests that arrive while one animation runs wait in first-in, first-out order.
	/// </summary>
	public void addAnimation(GameAnimationParamsBase animParams)
	{
		if(!animationNow)
		{
			startAnimation(animParams);
		}
		else
		{
			animationList.Add(animParams);
		}
	}

	void startAnimation(GameAnimationParamsBase animParams)
	{
		if(animParams == null)
		{
			SLog.logError("GameAnimationManager.startAnimation(): animParams == null");
			return;
		}
        
		GameAnimationType type = animParams.getAnimationType();
		GameAnimationBase animation = null;

		// Reset on every start, so only move requests can turn it on.
		iceSkatingAnimation = false;

		if(type == GameAnimationType.Move)
		{
			AnimParamsMove animParamsMove = (AnimParamsMove)animParams;
			BallMoveType moveType = animParamsMove.getBallMoveType();
			iceSkatingAnimation = animParamsMove.isIceSkating();

			if(moveType == BallMoveType.MoveSimple)
			{
				animation = gameObject.AddComponent<AnimMoveForward>();
			}
			else if(moveType == BallMoveType.MoveOnCubeInside)
			{
				animation = gameObject.AddComponent<AnimMoveOnCubeInside>();
				// Moves on the inside of a cube never count as ice skating, whatever the params
				// say.
				iceSkatingAnimation = false;
			}
			else if(moveType == BallMoveType.MoveOnCubeOutside)
			{
				animation = gameObject.AddComponent<AnimMoveOnCubeOutside>();
			}
			else if(moveType == BallMoveType.MoveStop && iceSkatingAnimation)
			{
				animation = gameObject.AddComponent<AnimMoveForward>();
			}
		}
		else if(type == GameAnimationType.Jump)
		{
			// The jump sound plays before the jump type is checked, even when no jump component
			// matches.
			SoundController.instance.PlayBallJump();

			BallJumpType jumpType = ((AnimParamsJump)animParams).getBallJumpParams().getJumpType();
			if(jumpType == BallJumpType.JumpLong)
			{
				animation = gameObject.AddComponent<AnimJumpLong>();
			}
			else if(jumpType == BallJumpType.JumpNormal)
			{
				animation = gameObject.AddComponent<AnimJumpNormal>();
			}
			else if(jumpType == BallJumpType.JumpShort)
			{
				animation = gameObject.AddComponent<AnimJumpShort>();
			}
			else if(jumpType == BallJumpType.JumpOnPlace)
			{
				animation = gameObject.AddComponent<AnimJumpOnPlace>();
			}
		}
		else if(type == GameAnimationType.RotateBall)
		{
			animation = gameObject.AddComponent<AnimRotateBall>();
		}
		else if(type == GameAnimationType.Fall)
		{
			animation = gameObject.AddComponent<AnimFall>();
		}
		else if(type == GameAnimationType.BirdFly)
		{
			animation = gameObject.AddComponent<AnimBirdFly>();
		}
		else if(type == GameAnimationType.OnThornsTouch)
		{
			animation = gameObject.AddComponent<AnimOnThornsTouch>();
		}
		else if(type == GameAnimationType.IceSkating)
		{
			animation = gameObject.AddComponent<AnimIceSkating>();
		}
		else if(type == GameAnimationType.Teleportation)
        {
			animation = gameObject.AddComponent<AnimTeleportation>();
		}
		else if(type == GameAnimationType.HotFail)
        {
            animation = gameObject.AddComponent<AnimHotFail>();
		}
		else if(type == GameAnimationType.Captured)
        {
			animation = gameObject.AddComponent<AnimCaptured>();
		}

		// Unmatched types also end here: their params are dropped, and no animation is current.
		if(animation == null)
		{
			animationNow = false;
			SLog.logError("GameAnimationManager startAnimation: type == " + type.ToString() + ", GameAnimationBase animation == null");
			return;
		}

		// initializeBase must come first because subclass initialize methods read _animParams.
		animation.initializeBase(type, animParams, this);
		animation.initialize();

		// The current-animation state is set only after a component was created and initialized.
		animationNow = true;
		animationNowType = type;
		animationNowClass = animation;
	}

	public bool isCanStopAnimation() {
		if(animationNowClass != null) {
			return animationNowClass.isCanStopAnimation();
		}
		return false;
	}
	
	/// <summary>
	/// Requires a current animation, which isCanStopAnimation checks. The queue is cleared, and
	/// GameMainController is not told about the stop.
	/// </summary>
	public void stopAnimation() {
		animationNowClass.stopAnimation();
		animationNowClass = null;
		animationNow = false;
		animationList.Clear();
	}

	public void onAnimationEnd(GameAnimationType type)
	{
		// Cleared first, because startAnimation below may set a new current animation.
		animationNowClass = null;
		if(animationList.Count == 0)
		{
			animationNow = false;
		}
		else
		{
			// The next request starts before the controller is told about the finished one, so
			// during onGameAnimationEnd isAnimationNow already reflects the new animation.
			startAnimation(animationList[0]);
			animationList.RemoveAt(0);
		}
		_gameMainController.onGameAnimationEnd(type);
	}
}
