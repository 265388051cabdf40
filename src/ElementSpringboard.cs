/*
 * Makes a springboard object a level element the ball can take but not roll on, with a flat box
 * collider set low in its cell; it has no per-frame behaviour.
 */
using UnityEngine;

public class ElementSpringboard : LevelElementBase
{	
	//=================================================
	// static methods
	//================================================= 
	public static ElementSpringboard getElement(GameObject springboardGO)
	{
		ElementSpringboard elementClass = springboardGO.AddComponent<ElementSpringboard>();
		elementClass.initialize();
		return elementClass;
	}

	//=================================================
	// methods
	//=================================================		
	public override void initialize()
	{		
		base.initialize();					
		addBoxCollider( new Vector3(0.5f, 0.3f, 0.5f) );
		// Lowers the collider a quarter unit from the object's origin, toward the cell floor.
		boxCollider.center = new Vector3(0.0f, -0.25f, 0.0f);	
	}
	
	public override LevelElementType getElementType()
	{
		return LevelElementType.Springboard;
	}
	
	public override bool isCanTakeElement()
	{
		return true;
	}
	
	public override bool isCanMoveOnElement()
	{
		return false;
	}
}
