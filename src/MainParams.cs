/*
 * Fixed feature switches. Multi-touch is off and debug logging is on only in the macOS or Windows
 * editor; the other switches return constants.
 */
using UnityEngine;

public class MainParams
{

	public static string version = "1.0";
	public MainParams ()
	{
	}

	public static bool isLoadResourcesOn ()
	{
		return	false;
	}

	public static bool isMultiTouchOn ()
	{
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
			return false;
		} else {
			return	true;
		}
	}



	public static bool isGameControlWithButtons ()
	{
		return true;
	}

	public static bool isDebugLogOn ()
	{
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
			return true;
		} 
		return false;
	}

	public static bool  isRoundElementPosition ()
	{
		return true;
	}
}
