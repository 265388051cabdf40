/*
 * Turns a game object into a level element the ball can take but not roll on, spinning its child
 * model about the local vertical axis while the game is not paused. The static factory adds and
 * initializes the component in one call.
 */
using UnityEngine;

public class ElementPill : LevelElementBase
{	
	//=================================================
	// fields
	//=================================================								
	private	Transform	modelTransform;

	//=================================================
	// static methods
	//================================================= 
	public static ElementPill getElement(GameObject pillGO)
	{
		ElementPill elementClass = pillGO.AddComponent<ElementPill>();
		elementClass.initialize();
		return elementClass;
	}

	//=================================================
	// methods
	//=================================================		
	public override void initialize()
	{
		// Update rotates this child every frame, so the object needs a child named Model.
		modelTransform = transform.Find("Model");
				
		base.initialize();		
		addBoxCollider( new Vector3(0.5f, 0.5f, 0.5f) );
	}
	
	public override LevelElementType getElementType()
	{
		return LevelElementType.Pill;
	}
	
	public override bool isCanTakeElement()
	{
		return true;
	}
	
	public override bool isCanMoveOnElement()
	{
		return false;
	}
	
	private void Update()
	{
		updateBase();
				
		if( !TimeController.getPause() )
		{			
			// 50 degrees per second scaled by frame time, so the spin speed does not depend on
			// frame rate.
			float angle = 50.0f * Time.deltaTime;		
			modelTransform.localEulerAngles += new Vector3( 0.0f, angle, 0.0f );
		}
	}	
}
