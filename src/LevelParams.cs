/*
 * Inspector data for a level, a time limit and bird-fly start, distance and rotation settings,
 * plus world and level numbers taken from the scene name. isValuesHaveErrors fills in those
 * numbers, so getWorld and getLevel return 0 until it has run.
 */
using UnityEngine;

public class LevelParams : MonoBehaviour
{
	//=================================================
	// C# - enum
	//=================================================
	public enum BirdFlyStartType
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
	}
	
	public enum BirdFlyDistanceType
	{
		Short,
		Normal,
		Far,
		VeryFar
	}
	
	public enum BirdFlyRotateType
	{
		Degree60,
		Degree90,
		Degree120
	}
	
	//fields
	public int 									time;
	public BirdFlyStartType						birdFlyStartType;
	public BirdFlyDistanceType					birdFlyDistanceType = BirdFlyDistanceType.Normal;
	public BirdFlyRotateType					birdFlyRotateType;
	
	private		int		world;
	private		int		level;
		
	//=================================================
	// methods
	//=================================================
	public int getWorld()
	{
		return world;
	}
	
	public int getLevel()
	{
		return level;
	}
	
	public bool isValuesHaveErrors()
	{	
		bool ret = false;
		
		string levelName = Application.loadedLevelName;
		
		if( isLevelNameHaveErrors(levelName) )
		{
			SLog.logError("LevelParams: level name == " + levelName);
			ret = true;
		}
		
		// The time limit must be positive.
		if(time <= 0)
		{
			SLog.logError("LevelParams: time == " + time.ToString());
			ret = true;
		}
		
		return ret;
	}
	
	private bool isLevelNameHaveErrors(string levelName)
	{
		try
		{
			// Expects names like "world2_level15": splitting on '_' gives "world2" and "level15",
			// and Substring(5) drops the five-letter prefix, giving 2 and 15. More than one
			// underscore, or a non-number after the prefix, counts as an error.
			if(	levelName.Contains("world") &&
				levelName.Contains("level") &&
				levelName.Contains("_"))
			{			
				string[] nameParts = levelName.Split('_');
				if( nameParts.Length == 2 )
				{
					string worldString = nameParts[0];
					world = int.Parse( worldString.Substring(5, worldString.Length - 5) );
					
					string levelString = nameParts[1];
					level = int.Parse( levelString.Substring(5, levelString.Length - 5) );
					
					return false;
				}
			}
		}
		catch(System.Exception e)
		{
			// Parse exceptions are logged only when debug logging is on; the name is still
			// reported as an error.
			if( MainParams.isDebugLogOn() )
			{
				SLog.logError("Exception: " + e.Message);
			}
		}
		
		return true;
	}
}
