/*
 * Stores user options and star counts in PlayerPrefs behind a lazily created shared instance. Each
 * setter saves to disk at once.
 */
using UnityEngine;

public class LocalUserSettings
{
	public const int	SETTINGS_VERSION	= 1;

	private static LocalUserSettings settings = null;

	public LocalUserSettings ()
	{
		// A missing key reads as 0, which never equals 1, so the first run writes the defaults:
		// sound on, vibration off.
		if (PlayerPrefs.GetInt ("SettingsVersion") != SETTINGS_VERSION) {
			setSound (true);
			setVibro (false);
			PlayerPrefs.SetInt ("SettingsVersion", SETTINGS_VERSION);
			PlayerPrefs.Save ();
		}
	}

	public static LocalUserSettings getSettings ()
	{
		// Calls from getSettings share one instance, so the defaults check runs only once in that
		// way.
		if (settings == null) {
			settings = new LocalUserSettings ();
		}
		return settings;
	}

	public bool	isSoundOn ()
	{
		return intToBool (PlayerPrefs.GetInt ("Sound", 0));
	}

	public void setSound (bool enabled)
	{
		PlayerPrefs.SetInt ("Sound", boolToInt (enabled));
		PlayerPrefs.Save ();
	}


	public bool	isVibroOn ()
	{
		return intToBool (PlayerPrefs.GetInt ("Vibro", 0));
	}

	public void setVibro (bool enabled)
	{
		PlayerPrefs.SetInt ("Vibro", boolToInt (enabled));
		PlayerPrefs.Save ();
	}


	public bool	isShowFPSOn ()
	{
		return intToBool (PlayerPrefs.GetInt ("ShowFPS", 0));
	}

	public void setShowFPS (bool enabled)
	{
		PlayerPrefs.SetInt ("ShowFPS", boolToInt (enabled));
		PlayerPrefs.Save ();
	}

	public int getAllStarsCount ()
	{
		return PlayerPrefs.GetInt ("AllStarsCount", 0);
	}

	public void setAllStarsCount (int stars)
	{
		PlayerPrefs.SetInt ("AllStarsCount", stars);
		PlayerPrefs.Save ();
	}

	public int getLevelStarsCount (int worldNumber, int levelNumber)
	{
		// Star keys combine "Stars_" with the level's scene name, so each world and level pair
		// gets its own key. A level never saved reads as 0.
		string starsKey = "Stars_"+SceneBase.getLevelSceneName (worldNumber, levelNumber);
		return PlayerPrefs.GetInt (starsKey, 0);
	}

	public void setLevelStarsCount (int worldNumber, int levelNumber, int stars)
	{
		string starsKey = "Stars_"+SceneBase.getLevelSceneName (worldNumber, levelNumber);
		PlayerPrefs.SetInt (starsKey, stars);
		PlayerPrefs.Save ();
	}

	private bool intToBool (int value)
	{
		// Only a stored 1 counts as true; any other value, including a missing key's 0, is false.
		if (value == 1) {
			return true;
		} else {
			return false;
		}
	}

	private int boolToInt (bool value)
	{
		return value ? 1 : 0;
	}
}
