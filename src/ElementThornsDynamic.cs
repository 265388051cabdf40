/*
 * Raises and lowers a thorns model in a repeating cycle: up for TIME_UP, a short ANIMATION_TIME
 * slide down, down for TIME_DOWN, a slide up, then again. The collider is off from the start of
 * the slide down until the slide up ends, and a sound plays as each slide completes. Pause and
 * game end hold the cycle; onBallCollision stops it for good and turns the collider off.
 */
using UnityEngine;

public class ElementThornsDynamic : LevelElementBase
{	
	//=================================================
	// fields
	//=================================================						
	private		Transform	modelTransform;
	private		AudioSource	audioSource;
	
	private		Vector3		modelPositionUp = new Vector3(0.0f, -0.5f, 0.0f);
	private		Vector3		modelPositionDown = new Vector3(0.0f, -0.8f, 0.0f);
	
	public	const	float		ANIMATION_TIME = 0.2f;	// in secs
	public	const	float		TIME_UP = 1.0f;			// in secs
	public	const	float		TIME_DOWN = 2.0f;		// in secs
	/// <summary>
	/// Countdown for the current phase, which is either a wait or a slide.
	/// </summary>
	private 	float time;
	/// <summary>
	/// True during a slide, false during a wait.
	/// </summary>
	private		bool moveAnimation;
	private		bool ballCollision;
	
	/// <summary>
	/// Position held during the last wait; it flips only when a slide finishes.
	/// </summary>
	private		bool			thornsUp = true;
	
	private		BezierCurves	bezierCurves;
	
	//=================================================
	// static methods
	//================================================= 
	public static ElementThornsDynamic getElement(GameObject thornsDynamicGO)
	{
		ElementThornsDynamic elementClass = thornsDynamicGO.AddComponent<ElementThornsDynamic>();
		elementClass.initialize();
		return elementClass;
	}

	//=================================================
	// methods
	//=================================================		
	public override void initialize()
	{		
		modelTransform = transform.Find("Model");
		
		audioSource = GetComponent<AudioSource>();
		
		base.initialize();		
		addBoxCollider( new Vector3(0.5f, 0.5f, 0.5f) );
		boxCollider.center = new Vector3(0.0f, -0.25f, 0.0f);
		boxCollider.enabled = true;
		
		time = TIME_UP;
		
		bezierCurves = new BezierCurves(modelPositionUp, modelPositionDown);
	}
	
	public override LevelElementType getElementType()
	{
		return LevelElementType.ThornsDynamic;
	}
	
	public override bool isCanTakeElement()
	{
		return true;
	}
	
	public override bool isCanMoveOnElement()
	{
		return false;
	}		
	
	public override void setBoxColliderEnabled(bool enabled)
	{
	}	
	
	public void onBallCollision()
	{
		boxCollider.enabled = false;
		ballCollision = true;
	}
		
	private void Update()
	{
		updateBase();
		
		if( !TimeController.getPause() && !GameMainController.isGameEnd() && !ballCollision )
		{					
			time -= Time.deltaTime;
			
			// With the default constants one full cycle takes 1 + 0.2 + 2 + 0.2 = 3.4 seconds.
			if( time < 0.0f )
			{
				if(moveAnimation)
				{
					moveAnimation = false;
					
					if(thornsUp)
					{
						audioSource.PlayOneShot(SoundController.instance.ThornsOut);
					}
					else
					{
						audioSource.PlayOneShot(SoundController.instance.ThornsIn);
					}
					
					if(thornsUp)
					{
						// Snaps to the exact end position, since the last slide frame may stop
						// short of it.
						time = TIME_DOWN;
						modelTransform.localPosition = modelPositionDown;
					}
					else
					{
						time = TIME_UP;
						boxCollider.enabled = true;
						modelTransform.localPosition = modelPositionUp;
					}
					
					thornsUp = !thornsUp;	
				}
				else
				{
					moveAnimation = true;
					time = ANIMATION_TIME;
					
					if(thornsUp)
					{
						boxCollider.enabled = false;
					}
				}
			}
			else
			{
				if(moveAnimation)
				{
					float percent;
					
					// Going down the curve parameter rises from 0 to 1; going up the same path is
					// run backwards, from 1 to 0.
					if(!thornsUp)
					{
						percent = time / ANIMATION_TIME;
						modelTransform.localPosition = bezierCurves.calculate( percent );
					}
					else
					{
						percent = 1.0f - (time / ANIMATION_TIME);
						modelTransform.localPosition = bezierCurves.calculate( percent );
					}
				}
			}
		}
	}	
}
