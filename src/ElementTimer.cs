/*
 * Makes a timer pickup a level element the ball can take but not roll on, carrying an integer time
 * bonus and spinning the whole object about the world vertical axis at 25 degrees per second while
 * the game is not paused.
 */
using UnityEngine;

public class ElementTimer : LevelElementBase
{	
	//=================================================
	// fields
	//=================================================								
	private	int		timeBonus;
	
	//=================================================
	// static methods
	//================================================= 
	public static ElementTimer getElement(GameObject timerGO)
	{
		ElementTimer elementClass = timerGO.AddComponent<ElementTimer>();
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
	}
	
	public override LevelElementType getElementType()
	{
		return LevelElementType.Timer;
	}
	
	public override bool isCanTakeElement()
	{
		return true;
	}
	
	public override bool isCanMoveOnElement()
	{
		return false;
	}				
	
	/// <summary>
	/// Returns the stored int as a float; it is 0 until setTimeBonus is called.
	/// </summary>
	public float getTimeBonus()
	{
		return timeBonus;
	}
	
	public void setTimeBonus(int value)
	{
		timeBonus = value;
	}
	
	private void Update()
	{
		updateBase();
				
		if( !TimeController.getPause() )
		{			
			float angle = 25.0f * Time.deltaTime;		
			// Adds to world Euler angles, so the spin axis stays world-up even if the object is
			// tilted.
			getTransform().eulerAngles += new Vector3( 0.0f, angle, 0.0f );
		}
	}		
}
