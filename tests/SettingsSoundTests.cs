/*
 * Checks the player settings, the FPS overlay and the sound, music and vibration controllers. The
 * tests drive them through PlayerPrefs, settings switches and scene loads. Most results are read
 * from each AudioSource's played list, or from Handheld.vibrateCount for vibration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SettingsSoundTests : PanelTest
{
	/// <summary>
	/// Returns the name of the most recently played clip, or null when the source has played
	/// nothing yet.
	/// </summary>
	private static string LastPlayed(AudioSource source)
	{
		return source.played.Count > 0 ? source.played[source.played.Count - 1].name : null;
	}

	[Fact]
	public void StarsAddUpOverThirtyLevelsAWorldAndThreeWorlds()
	{
		GameSettings.SetStarsForLevel(1, 1, 3);
		GameSettings.SetStarsForLevel(1, 30, 2);
		GameSettings.SetStarsForLevel(1, 31, 3);
		GameSettings.SetStarsForLevel(2, 5, 1);
		GameSettings.SetStarsForLevel(3, 30, 3);
		GameSettings.SetStarsForLevel(4, 1, 3);
		// The stored key is spelled "starts" as it stands.
		Assert.Equal(2, PlayerPrefs.GetInt("world1_level30_starts"));
		Assert.Equal(new[] { 5, 1, 3, 9 }, new[] { GameSettings.GetStarsForWorld(1), GameSettings.GetStarsForWorld(2),
			GameSettings.GetStarsForWorld(3), GameSettings.GetTotalStars() });
	}

	[Theory]
	[InlineData(0, true, false)]
	[InlineData(LocalUserSettings.SETTINGS_VERSION, false, true)]
	public void OnlyAnotherSettingsVersionResetsTheSwitchesKeepingStarsAndFps(int version, bool sound, bool vibro)
	{
		PlayerPrefs.SetInt("SettingsVersion", version);
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Vibro", 1);
		PlayerPrefs.SetInt("ShowFPS", 1);
		PlayerPrefs.SetInt("AllStarsCount", 50);
		LocalUserSettings settings = LocalUserSettings.getSettings();
		Assert.Equal(new object[] { sound, vibro, true, 50 },
			new object[] { settings.isSoundOn(), settings.isVibroOn(), settings.isShowFPSOn(), settings.getAllStarsCount() });
	}

	[Fact]
	public void TheFpsOverlayShowsOnlyWhenSwitchedOn()
	{
		Host.LoadFirstScene(0);
		FramesPerSecond.show();
		Assert.Null(GameObject.Find("FPSText"));
		LocalUserSettings.getSettings().setShowFPS(true);
		FramesPerSecond.show();
		TextMesh text = GameObject.Find("FPSText").GetComponent<TextMesh>();
		// Before any sample is taken, the overlay shows only the three labels. After 0.6 seconds
		// each line carries a value with two decimals.
		Assert.Equal("FPS:\r\nMin:\r\nAvg:", text.text);
		Type("wait 0.6");
		Assert.Equal("FPS: 60.00\r\nMin: 60.00\r\nAvg: 60.00", text.text);
	}

	[Fact]
	public void SoundControllerPlaysEachEffectAndIsKeptAlone()
	{
		Host.LoadFirstScene(0);
		SoundController sound = SoundController.instance;
		AudioSource source = sound.GetComponent<AudioSource>();
		// The entries are pairs of a method name and the clip name it is expected to play. The
		// loop steps by two and invokes each method by reflection.
		string[] calls = { "PlayKeySound", "KeyPickUp", "PlayPoisonSound", "PoisonPickUp", "PlayButtonClick", "ButtonClick",
			"PlayBallCrash", "BallCrash", "PlayBallCrashLaser", "BallCrashLaser", "PlayBallCrashFire", "BallCrashFire",
			"PlayBallTCrashThorns", "BallCrashThorns", "PlayBallJump", "BallJump", "PlayBallButtonJump", "ButtonJump",
			"PlayBallLending", "BallLanding", "PlayExit", "Exit", "PlayLevelFailed", "LevelFailed", "PlayMenuShow", "MenuShow",
			"PlayPortal", "Portal", "PlayExitActivated", "ExitActivated" };
		for (int i = 0; i < calls.Length; i += 2)
		{
			typeof(SoundController).GetMethod(calls[i]).Invoke(sound, null);
			Assert.Equal(calls[i + 1], LastPlayed(source));
		}
		sound.PlayCoinSound();
		// The coin clip is checked only by its prefix.
		Assert.StartsWith("Coin", LastPlayed(source));

		// Reloading the first scene's objects would create a second SoundController. Only the
		// original must remain, and it must stay as the instance.
		Host.LoadSceneObjects(Host.Scenes[0].path);
		Type("wait 0.1");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundController>());
		Assert.Same(sound, SoundController.instance);
	}

	[Fact]
	public void TheBackgroundTrackFollowsTheWorldOfTheSceneIndex()
	{
		// The scene list is padded to 70 so that indexes up to 62 can be loaded.
		for (int i = Host.Scenes.Count; i < 70; i++)
		{
			Host.AddScene("scene" + i, () => { });
		}
		Host.LoadFirstScene(0);
		AudioSource track = SoundController.instance.BackgroundTrack;
		int[] indexes = { 31, 32, 61, 62, 5 };
		// A track counts as started only if the played list grew during the load. Indexes 31 and
		// 61 start none, 32 and 62 start World2 and World3, and 5 returns to World1.
		string[] clips = { null, "World2", null, "World3", "World1" };
		for (int i = 0; i < indexes.Length; i++)
		{
			int before = track.played.Count;
			SceneManager.LoadScene(indexes[i]);
			Host.Step();
			Assert.Equal(clips[i], track.played.Count > before ? LastPlayed(track) : null);
		}
		Assert.Equal(BackgroundTrak.FirstWorldTrak, SoundController.instance.BackgroundTrak);
		Assert.True(track.isPlaying);
	}

	[Fact]
	public void TheLevelOverviewMutesEffectsAndPlaysItsOwnSoundWhileSoundIsOn()
	{
		Host.LoadFirstScene(0);
		SoundController sound = SoundController.instance;
		AudioSource effects = sound.GetComponent<AudioSource>();
		sound.StartPlayViewWorld();
		Assert.True(effects.mute);
		Assert.True(sound.ViewWorldSource.isPlaying);
		sound.StopPlayViewWorld();
		Assert.False(effects.mute);
		Assert.False(sound.ViewWorldSource.isPlaying);
		// With sound off, the overview neither mutes the effects nor plays its own source.
		GameSettings.SoundOn = false;
		sound.StartPlayViewWorld();
		Assert.False(effects.mute);
		Assert.False(sound.ViewWorldSource.isPlaying);
	}

	[Fact]
	public void AudioManagerPlaysEachTypeOnAKeptObjectWhileSoundIsOn()
	{
		Host.LoadFirstScene(0);
		List<string> expected = new List<string>();
		foreach (AudioType type in Enum.GetValues(typeof(AudioType)))
		{
			AudioManager.play(type, true);
			expected.Add(type.ToString());
		}
		// Boom, played after scene 1 loads, must land on the same source after every enum value,
		// so the AudioManager object survives the load.
		SceneManager.LoadScene(1);
		Host.Step();
		AudioManager.play(AudioType.Boom);
		expected.Add("Boom");
		List<AudioClip> played = GameObject.Find("AudioManager").GetComponent<AudioSource>().played;
		Assert.Equal(expected, played.ConvertAll(clip => clip.name));

		LocalUserSettings.getSettings().setSound(false);
		AudioManager.play(AudioType.Boom);
		// With the settings sound off, the play call adds no clip.
		Assert.Equal(expected.Count, played.Count);
	}

	[Fact]
	public void MusicManagerIsBuiltOnceFromGameMusicAndFollowsTheSoundSwitch()
	{
		Host.LoadFirstScene(0);
		MusicManager music = MusicManager.getManager();
		music.initialize();
		Assert.Same(music, MusicManager.getManager());
		Assert.Equal("GameMusic", music.name);
		Assert.True(music.getSource().isPlaying);
		music.changeSettingsSound(false);
		Assert.False(music.getSource().isPlaying);
		SceneManager.LoadScene(1);
		Host.Step();
		// This checks, through Unity's object truth test, that the music object survived the scene
		// load.
		Assert.True(music);
		music.changeSettingsSound(true);
		Assert.True(music.getSource().isPlaying);
	}

	[Fact]
	public void VibrationFollowsEachSwitch()
	{
		VibroController.Vibrate();
		VibroManager.vibrate();
		// Each round of two calls yields exactly one vibration. Between the rounds,
		// GameSettings.VibrationOn is turned off and the LocalUserSettings vibro switch is turned
		// on.
		Assert.Equal(1, Handheld.vibrateCount);
		GameSettings.VibrationOn = false;
		LocalUserSettings.getSettings().setVibro(true);
		VibroController.Vibrate();
		VibroManager.vibrate();
		Assert.Equal(2, Handheld.vibrateCount);
	}
}
