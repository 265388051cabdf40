/*
 * Makes a static thorns object a level element the ball can take but not roll on; its collider
 * spans the cell and is lowered by a quarter unit. It has no per-frame behaviour.
 */
using UnityEngine;

public class ElementThorns : LevelElementBase
{	
	//=================================================
	// static methods
	//================================================= 
	public static ElementThorns getElement(GameObject thornsGO)
	{
		ElementThorns elementClass = thornsGO.AddComponent<ElementThorns>();
		elementClass.initialize();
		return elementClass;
	}

	//=================================================
	// methods
	//=================================================		
	public override void initialize()
	{		
		base.initialize();		
		addBoxCollider( new Vector3(0.5f, 0.5f, 0.5f) );
		// Same collider placement as the dynamic thorns while they are up.
		boxCollider.center = new Vector3(0.0f, -0.25f, 0.0f);
	}
	
	public override LevelElementType getElementType()
	{
		return LevelElementType.Thorns;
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
