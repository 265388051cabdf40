/*
 * Wraps a teleport object as a level element the ball can take but not roll on, and exposes the
 * colour set on its TeleportParams component. The params are read once in initialize; the collider
 * is small and lowered toward the cell floor.
 */
using UnityEngine;

public class ElementTeleport : LevelElementBase
{	
	//=================================================
	// fields
	//=================================================		
	private		TeleportParams	teleportParams;
	
	//=================================================
	// static methods
	//================================================= 
	public static ElementTeleport getElement(GameObject teleportGO)
	{
		ElementTeleport elementClass = teleportGO.AddComponent<ElementTeleport>();
		elementClass.initialize();
		return elementClass;
	}

	//=================================================
	// methods
	//=================================================		
	public override void initialize()
	{		
		teleportParams = gameObject.GetComponent<TeleportParams>();
		// A missing component is only logged; setup continues, and getColorType would then throw
		// on the null field.
		if(teleportParams == null)
		{
			SLog.logError("LevelController: Element Teleport don't have TeleportParams");
		}
		
		base.initialize();					
		addBoxCollider( new Vector3(0.3f, 0.2f, 0.3f) );
		boxCollider.center = new Vector3(0.0f, -0.4f, 0.0f);
	}
	
	public override LevelElementType getElementType()
	{
		return LevelElementType.Teleport;
	}
	
	public override bool isCanTakeElement()
	{
		return true;
	}
	
	public override bool isCanMoveOnElement()
	{
		return false;
	}
	
	public TeleportParams.ColorType getColorType()
	{
		return teleportParams.colorType;
	}
}
