/*
 * Keeps game-wide settings in static fields. Open worlds, open levels, sound and vibration are
 * read from PlayerPrefs once, when the class is first used, and each setter writes straight back;
 * star counts are read and written in PlayerPrefs on every call. The other statics are plain
 * values that reset when the app restarts.
 */
using System;
using UnityEngine;

public class GameSettings
{
	public static int secondWorldStarsTarget = 70;
	public static int thirdWorldStarsTarget = 140;
	
	public static bool cameFromLevel = false;
	
	public static bool showWorldsPanel = false;

	static int openWorlds = PlayerPrefs.GetInt("OpenWorlds", 1);
	public static int OpenWorlds
	{
		get
		{
			return openWorlds;
		}
		set
		{
			openWorlds = value;
			PlayerPrefs.SetInt("OpenWorlds", openWorlds);
		}
	}
	
	public static int lastPlayedWorld = 0;
	public static int lastPlayedLevel = 0;

	static int openLevels = PlayerPrefs.GetInt("OpenLevels", 1);	
	public static int OpenLevels
	{
		get
		{
			return openLevels;
		}
		set
		{
			openLevels = value;			
			PlayerPrefs.SetInt("OpenLevels", openLevels);
		}
	}
	
	/// <summary>
	/// Stored as 1 or 0; defaults to 1, so sound starts on.
	/// </summary>
	static bool soundOn = Convert.ToBoolean( PlayerPrefs.GetInt("SoundOn", 1) );
	public static bool SoundOn
	{
		get
		{
			return soundOn;
		}
		set
		{
			soundOn = value;
			PlayerPrefs.SetInt("SoundOn", Convert.ToInt32(soundOn));
		}
	}
	
	static bool vibrationOn = Convert.ToBoolean( PlayerPrefs.GetInt("VibrationOn", 1) );
	public static bool VibrationOn
	{
		get
		{
			return vibrationOn;
		}
		set
		{
			vibrationOn = value;
			PlayerPrefs.SetInt("VibrationOn", Convert.ToInt32(vibrationOn));
		}
	}
		
	public static int GetStarsForLevel(int world, int level)
	{
		// Get and Set must build the same key; world 2, level 5 gives "world2_level5_starts".
		string keyString = "world" + world.ToString() + "_level" + level.ToString() + "_starts";
		return PlayerPrefs.GetInt(keyString, 0);
	}
	
	public static void SetStarsForLevel(int world, int level, int stars)
	{
		string keyString = "world" + world.ToString() + "_level" + level.ToString() + "_starts";
		PlayerPrefs.SetInt(keyString, stars);
	}
	
	public static int GetStarsForWorld(int world)
	{
		int worldStars = 0;
		
		// Sums levels 1 to 30; a level never saved counts as 0.
		for(int i = 1; i <= 30; i++)
		{
			worldStars += GetStarsForLevel(world, i);
		}
		
		return worldStars;
	}
	
	public static int GetTotalStars()
	{		
		int stars = 0;
		
		for(int i = 1; i <= 3; i++)
		{
			stars += GetStarsForWorld(i);
		}
		
		return stars; 
	}
}
