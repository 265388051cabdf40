/*
 * Moves a level element one cube at a time along its facing direction, rolling its child model as
 * it goes, and turns to another direction when the way ahead is blocked. Update counts down one
 * ANIMATION_TIME per step; when the countdown runs out, startAnimMove snaps to the target cell and
 * picks the next target using isCanMoveForward and the shared LevelElements lookup. Motion stops
 * for pause or game end, and for good once onBallCollision has been called.
 */
using UnityEngine;

public class ElementRoller : LevelElementBase
{
	//=================================================
	// fields	
	//=================================================	
	private	Transform	modelTransform;
	private	Transform	_transform;
	
	private LevelElements _levelElements;
	
	public	const	float	ANIMATION_TIME = 1.0f;		// in secs
	public	const	float	DISTANCE = 1.0f;			// one cube
	
	/// <summary>
	/// Seconds left in the current step; starting at zero makes the first unpaused Update begin a
	/// move at once.
	/// </summary>
	private 	float time;
	private		bool ballCollision;
	
	private		Vector3	   				fromPoint;	
	private		Vector3 				toPoint;
	
	/// <summary>
	/// World rotation of the model at setup, restored at the start of each step so rolling spin
	/// never accumulates.
	/// </summary>
	private		Quaternion				modelBaseRotation;
	
	//=================================================
	// static methods
	//================================================= 
	public static ElementRoller getElement(GameObject rollerGO, LevelElements levelElements)
	{
		ElementRoller elementClass = rollerGO.AddComponent<ElementRoller>();
		elementClass.initialize(levelElements);
		return elementClass;
	}
	
	//=================================================
	// methods
	//=================================================		
	public void initialize( LevelElements levelElements )
	{
		_levelElements = levelElements;
		
		_transform = transform;
		
		// remove start direction object
		Destroy( transform.Find("StartDirection").gameObject );
		
		modelTransform = _transform.Find("Model");
		
		modelBaseRotation = modelTransform.rotation;
		
		base.initialize();		
		addBoxCollider( new Vector3(0.4f, 0.3f, 0.4f) );
		boxCollider.center = new Vector3(0.0f, -0.1f, 0.0f);
		boxCollider.enabled = true;
		
		time = 0.0f;
		
		fromPoint = _transform.position;
		// Equal points make any motion before the first step zero; startAnimMove sets the real
		// target.
		toPoint = fromPoint;
	}
	
	public override LevelElementType getElementType()
	{
		return LevelElementType.Roller;
	}
	
	public override bool isCanTakeElement()
	{
		return false;
	}
	
	public override bool isCanMoveOnElement()
	{
		return false;
	}
	
	public override bool isStaticPosition()
	{
		return false;
	}
	
	/// <summary>
	/// Left empty so outside calls cannot change the collider; only onBallCollision turns it off.
	/// </summary>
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
		
		if( !TimeController.getPause() && !GameMainController.isGameEnd()  && !ballCollision)
		{					
			time -= Time.deltaTime;
			
			if( time > 0.0f )
			{
				float deltaPosPercent = Time.deltaTime / ANIMATION_TIME;
				
				// Each frame adds the share of one step that deltaTime is of ANIMATION_TIME; at 60
				// fps that is 1/60 of DISTANCE. The sum can miss the exact cell, which the
				// rounding in startAnimMove corrects.
				_transform.position += (toPoint - fromPoint) * deltaPosPercent;
				
				// 720 degrees per step, so the model turns twice while crossing one cube.
				float deltaRot = 720.0f * Time.deltaTime / ANIMATION_TIME;				
				modelTransform.RotateAround( modelTransform.position, modelTransform.right, deltaRot );
			}	
			else
			{
				startAnimMove();
			}
		}
	}
	
	private void startAnimMove()
	{
		time = ANIMATION_TIME;
		
		_transform.position = SimpleOperations.getRoundedVector(toPoint, false);
		modelTransform.rotation = modelBaseRotation;
		
		bool done = false;
		// When blocked it turns +90, then a further 180 (net -90), then a further -90 (net 180),
		// so the order tried is ahead, +90, -90, behind; a fourth failure makes no turn.
		for(int count = 0; count < 4; count++)
		{
			if(!done)
			{
				if( isCanMoveForward() )
				{
					done = true;
				}
				else
				{
					float angle = 0.0f;
					if(count == 0)
					{
						angle = 90.0f;
					}
					else if(count == 1)
					{
						angle = 180.0f;
					}
					else if(count == 2)
					{
						angle = -90.0f;
					}
					
					_transform.RotateAround( _transform.position, _transform.up, angle );
					modelTransform.RotateAround( modelTransform.position, modelTransform.right, -angle );
				}
			}
		}
		
		fromPoint = _transform.position;
		
		// When no direction is free the roller stays in its cell and tries again after another
		// ANIMATION_TIME.
		if(done)
		{
			toPoint = fromPoint + DISTANCE * _transform.forward;
		}
		else
		{
			SLog.log("ElementRoller: can't move forward!");
			toPoint = fromPoint;
		}
	}
	
	/// <summary>
	/// Free only when the cell below-ahead holds an element that can be moved on and the cell
	/// straight ahead is empty.
	/// </summary>
	private bool isCanMoveForward()
	{
		Vector3 pos = ElementsAround.getPositionAround( _transform, ElementsAroundType.BottomForward );
		LevelElementBase element = _levelElements.getElementByPosition( pos );
		if(element != null)
		{
			if( element.isCanMoveOnElement() )
			{
				Vector3 wallPos = ElementsAround.getPositionAround( _transform, ElementsAroundType.Forward );
				LevelElementBase wallElement = _levelElements.getElementByPosition( wallPos );
				if(wallElement == null)
				{
					return true;
				}
			}
		}
		
		return false;
	}		
}
