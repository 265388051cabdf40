/*
 * Pauses and resumes the game by setting Unity's Time.timeScale, remembering the game speed to
 * restore on resume.
 */
using UnityEngine;

public class TimeController : MonoBehaviour
{
	static float gameTimeScale = 1.0f;
	
	static bool pause = false;

	public static bool getPause()
	{
		return pause;
	}

	public static void setPause(bool value)
	{
		if (value == true)
		{
			Time.timeScale = 0;
		}
		else
		{
			// Resuming restores the stored game speed, not 1.
			Time.timeScale = gameTimeScale;
		}
		
		pause = value;
	}
	
	public static void setGameTimeScale(float value)
	{
		gameTimeScale = value;
		// Applies at once, even while paused, and leaves the pause flag as it is.
		Time.timeScale = gameTimeScale;
	}
}
