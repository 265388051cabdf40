/*
 * Runs the frame-driven lifecycle of a one-shot animation added as a component. After
 * initializeBase, Update waits out _offset and calls onAnimationStart once. It then calls
 * onAnimation while _time stays positive and onAnimationEnd once. After waiting _delayOnEnd it
 * calls onDelayEnd, which notifies the manager and destroys the component. Subclasses set the
 * timers in initialize and override the hooks.
 */
using UnityEngine;

public class GameAnimationBase : MonoBehaviour {
	public float _time;
	public float _offset;
	public float _delayOnEnd;
	
	public GameAnimationType _type;
	public GameAnimationParamsBase _animParams;
	public GameAnimationManager _gameAnimationManager;

	bool isAnimationStart = false;
	bool isAnimationEnd = false;
	
	bool initializedBase = false;

	public void initializeBase(GameAnimationType type, GameAnimationParamsBase animParams, GameAnimationManager gameAnimationManager)
	{
		_type = type;
		_animParams = animParams;
		_gameAnimationManager = gameAnimationManager;
		initializedBase = true;
	}

	public virtual void initialize()
	{
		SLog.log("GameAnimationBase.initialize(): Must be owerride!");
	}

	void Update()
	{
		// Nothing runs until initializeBase sets this flag, so the offset and timers are not
		// consumed before setup.
		if(initializedBase)
		{
			if(_offset > 0f)
			{
				_offset -= Time.deltaTime;
				return;
			}
			if(!isAnimationStart)
			{
				isAnimationStart = true;
				onAnimationStart();
			}
			// Example: with _time 1.0 at 60 fps there are about 59 onAnimation frames; the frame
			// that crosses zero calls onAnimationEnd instead, so the end hook must set the final
			// pose.
			_time -= Time.deltaTime;
			if(_time > 0f)
			{
				onAnimation();
			}
			else
			{
				if(!isAnimationEnd)
				{
					isAnimationEnd = true;
					onAnimationEnd();
				}
				if(_delayOnEnd > 0f)
				{
					_delayOnEnd -= Time.deltaTime;
				}
				else
				{
					// Destroy removes the component after this frame, so Update does not run again
					// and onDelayEnd is called only once.
					onDelayEnd();
				}
			}
		}
	}

	public virtual void onAnimationStart()
	{
		
	}

	public virtual void onAnimation()
	{
		
	}
	
	public virtual void onAnimationEnd()
	{
		
	}

	public virtual void onDelayEnd()
	{
		_gameAnimationManager.onAnimationEnd(_type);
		destroySelf();
	}

	public virtual void destroySelf()
	{
		_gameAnimationManager = null;
		_animParams = null;
		Destroy(this);
	}

	public virtual float getAnimationTime()
	{
		SLog.log("GameAnimationBase.getAnimationTime(): Must be owerride!");
		return 0f;
	}

	public virtual bool isCanStopAnimation()
	{
		return false;
	}

	/// <summary>
	/// Stopping destroys the component without calling onAnimationEnd or notifying the manager.
	/// </summary>
	public virtual void stopAnimation()
	{
		destroySelf();
	}
}
