/*
 * Inspector data for a laser: its colour, length and an enabled flag, plus a texture path per
 * colour and a check of the length.
 */
using UnityEngine;

public class LaserParams : MonoBehaviour
{
	//=================================================
	// fields - public
	//=================================================	
    public LaserParams.ColorType colorType;
    public int LaserLength = 1;
	public bool LaserEnabled = true;
	
	//=================================================
	// C# - enum
	//=================================================
	public enum ColorType
	{
		Red,
		Yellow,
		Green,
	}
	
	//=================================================
	// static methods
	//=================================================
	public static string getLaserTextureName(LaserParams.ColorType type)
	{		
		// The enum name becomes part of the path, e.g. Yellow gives
		// "Textures/Elements/laser_Yellow".
		return "Textures/Elements/laser_" + type.ToString();
	}
	
	//=================================================
	// methods
	//=================================================
	public bool isValuesHaveErrors()
	{	
		bool ret = false;
		
		// Only the length is checked; anything below 1 is logged and reported as an error.
		if(LaserLength < 1)
		{
			SLog.logError("LaserParams: LaserLength == " + LaserLength.ToString());
			ret = true;
		}
		
		return ret;
	}
}
