/*
 * Vibrates the handheld device only when the local user settings report vibration on.
 */
using UnityEngine;


public class VibroManager
{
	public static void vibrate()
	{
		if (LocalUserSettings.getSettings().isVibroOn())
		{
			Handheld.Vibrate();
		}
	}
}
