/*
 * Vibrates the handheld device only when GameSettings.VibrationOn is set.
 */
using UnityEngine;

public static class VibroController
{
	public static void Vibrate()
	{
		if (GameSettings.VibrationOn)
		{
			Handheld.Vibrate();
		}
	}
}
