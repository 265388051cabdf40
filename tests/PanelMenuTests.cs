/*
 * Tests the panel-based menu flow: booting with launch counting and the rate prompt, the worlds
 * panel with star totals and unlock targets, the level list with its locks and three sliding
 * pages, options, level loading, and the order in which escape closes panels. PanelTest points the
 * player at the panel scenes in its constructor, so every derived test runs against them, and
 * supplies path helpers: Go finds an object under a named root even when it is inactive, and
 * Shown, SpriteOf and Selected read its visibility, its image sprite and the keyboard-selected
 * object. Tests set progress in GameSettings or PlayerPrefs before Boot, then click by path and
 * inspect objects or the screen dump.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests on the panel flow's scene files (scenes/panels): Boot (SoundController, Loading), MainMenu, GameComplete.
/// </summary>
public abstract class PanelTest : GameTest
{
	protected const string Menu = "MenuCanvas/";
	protected const string Levels = "MenuCanvas/PanelChooseLevel/LevelsHolder/Level";

	protected PanelTest()
	{
		// Resolves the panels folder from the player's own folder; xUnit builds a new test class
		// for each test, so this runs before every test.
		Player.setScenes(Path.Combine(Player.getPlayerFolder(), "..", "scenes", "panels"));
		// The main menu's cross-promotion client asks this machine, where no promotion server answers.
		Crosspromo.Main.ServerURL = "http://127.0.0.1:9/";
	}

	/// <summary>Launches the game (Boot, then MainMenu after the loading screen).</summary>
	protected static void Boot()
	{
		Host.LoadFirstScene(0);
		// The extra 0.1 second after the two-second loading screen makes sure MainMenu is loaded
		// when Boot returns.
		Type("wait 2.1");
	}

	/// <summary>The object at a path from a root object, active or not.</summary>
	protected static GameObject Go(string path)
	{
		// Splits only at the first slash: the first part names a root object and the rest is
		// searched with Transform.Find, which also reaches inactive children, unlike
		// GameObject.Find; an unknown root name gives null.
		string[] parts = path.Split(new[] { '/' }, 2);
		foreach (GameObject root in Host.RootObjects())
		{
			if (root.name == parts[0])
			{
				return parts.Length > 1 ? root.transform.Find(parts[1]).gameObject : root;
			}
		}
		return null;
	}

	protected static bool Shown(string path)
	{
		// activeInHierarchy is false when any parent is inactive, so this reports whether the
		// object is actually visible.
		return Go(path).activeInHierarchy;
	}

	protected static string SpriteOf(string path)
	{
		return Go(path).GetComponent<Image>().sprite.name;
	}

	protected static string Selected()
	{
		GameObject selected = EventSystem.current.currentSelectedGameObject;
		// Gives null instead of throwing when nothing is selected.
		return selected != null ? selected.name : null;
	}
}

public class PanelMenuTests : PanelTest
{
	[Fact]
	public void LoadingCountsLaunchesClearsTheRateFlagAndOpensTheMenuAfterTwoSeconds()
	{
		// Four earlier launches and a prompt flag already set; loading must raise the count to 5
		// and clear the flag.
		PlayerPrefs.SetInt("LaunchCount", 4);
		PlayerPrefs.SetInt("RateShown", 1);
		Host.LoadFirstScene(0);
		// Still in Boot at 1.9 seconds and in MainMenu at 2.1, which brackets the two-second
		// loading time.
		Type("wait 1.9");
		Assert.Equal("Boot", Application.loadedLevelName);
		Type("wait 0.2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("LaunchCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("RateShown"));
		// The sound controller created during boot must still exist after MainMenu loads.
		Assert.NotNull(SoundController.instance);
	}

	[Fact]
	public void PlayShowsTheWorldsWithTheirStarsAndTargets()
	{
		GameSettings.SetStarsForLevel(1, 1, 3);
		GameSettings.SetStarsForLevel(1, 30, 2);
		GameSettings.SetStarsForLevel(2, 4, 1);
		Boot();
		Type("click " + Menu + "ButtonPlay");
		Assert.False(Shown(Menu + "ButtonPlay"));
		Assert.True(Shown(Menu + "SpaceBackground"));
		// The first world is selected after Play, for keyboard navigation.
		Assert.Equal("World1", Selected());
		string screen = Player.screen();
		// World 1 has 3 + 2 = 5 of 90 possible stars (30 levels times 3), the total across worlds
		// is 6, and world 2, locked at 6 against its target of 70, shows that target instead of a
		// star count.
		Assert.Contains("Worlds/World1/Stars: \"5/90\"", screen);
		Assert.Contains("Worlds/World2/Unlock/Target: \"70\"", screen);
		Assert.Contains("Worlds/World3/Unlock/Target: \"140\"", screen);
		Assert.Contains("PanelWorlds/AllStars: \"6\"", screen);
		Assert.Contains("button " + Menu + "PanelWorlds/Worlds/World2 (not interactable)", screen);
		Assert.DoesNotContain("World2/Stars", screen);
	}

	[Theory]
	[InlineData(69, false, false)]
	[InlineData(70, true, false)]
	[InlineData(140, true, true)]
	public void WorldsTwoAndThreeUnlockAtTheirTotalStars(int stars, bool second, bool third)
	{
		// Spreads stars by index: world 1 + i / 90, level 1 + (i % 90) / 3, with 1 + i % 3 stars,
		// so each level gets 1, 2, then 3. For 70, i from 0 to 68 fills levels 1 to 23 of world 1
		// with 69 stars and i 69 gives level 24 one star. For 140, world 1 is full at 90, world 2
		// levels 1 to 16 add 48 and level 17 ends with 2.
		for (int i = 0; i < stars; i++)
		{
			GameSettings.SetStarsForLevel(1 + i / 90, 1 + i % 90 / 3, 1 + i % 3);
		}
		Boot();
		Type("click " + Menu + "ButtonPlay");
		foreach (int world in new[] { 2, 3 })
		{
			string path = Menu + "PanelWorlds/Worlds/World" + world;
			// An open world shows its stars and the open sprite; a locked one shows its unlock
			// target and can't be clicked.
			bool open = world == 2 ? second : third;
			Assert.Equal(open, Go(path).GetComponent<Button>().interactable);
			Assert.Equal(open ? "WorldOpen" : "WorldLocked", SpriteOf(path));
			Assert.Equal(!open, Shown(path + "/Unlock"));
			Assert.Equal(open, Shown(path + "/Stars"));
		}
	}

	[Fact]
	public void AWorldOpensItsLevelsLockedCurrentOrOpenWithStars()
	{
		// Five open levels: 1 to 4 use the open sprite, 5 is current and selected, and 6 is locked
		// and left out of keyboard navigation.
		GameSettings.OpenLevels = 5;
		GameSettings.SetStarsForLevel(1, 2, 2);
		GameSettings.SetStarsForLevel(1, 3, 3);
		Boot();
		Type("click " + Menu + "ButtonPlay", "click " + Menu + "PanelWorlds/Worlds/World1");
		Assert.False(Shown(Menu + "PanelWorlds"));
		string screen = Player.screen();
		Assert.Contains("PanelChooseLevel/Title: \"World 1\"", screen);
		Assert.True(Go(Levels + "5").GetComponent<Button>().interactable);
		Assert.Contains("button " + Levels + "6 (not interactable)", screen);
		Assert.Equal("Level5", Selected());
		Assert.Equal(new[] { "LevelOpen", "LevelOpen", "LevelOpen", "LevelCurrent", "LevelLocked" },
			new[] { SpriteOf(Levels + "1"), SpriteOf(Levels + "2"), SpriteOf(Levels + "3"), SpriteOf(Levels + "5"), SpriteOf(Levels + "6") });
		Assert.Equal(Navigation.Mode.None, Go(Levels + "6").GetComponent<Button>().navigation.mode);
		// A finished level shows at least one star; the third only at 3.
		Assert.Equal("100 110 111 000", StarsOf(1) + " " + StarsOf(2) + " " + StarsOf(3) + " " + StarsOf(5));
	}

	/// <summary>
	/// One digit for each star image, 1 when it is shown; level 2 with 2 stars gives 110.
	/// </summary>
	private static string StarsOf(int level)
	{
		string stars = "";
		for (int i = 1; i <= 3; i++)
		{
			stars += Shown(Levels + level + "/Star" + i) ? "1" : "0";
		}
		return stars;
	}

	/// <summary>
	/// With seven open levels, a world before the open world has every level open, in the open
	/// world level 7 is current and 8 locked, and a later world is locked throughout.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 2, "Open")]
	[InlineData(2, 1, 30, "Open")]
	[InlineData(2, 2, 7, "Current")]
	[InlineData(2, 2, 8, "Locked")]
	[InlineData(2, 3, 1, "Locked")]
	public void LevelButtonStateFollowsOpenWorldAndLevel(int openWorld, int world, int level, string state)
	{
		GameSettings.OpenWorlds = openWorld;
		GameSettings.OpenLevels = 7;
		Boot();
		// Calls the world button handler directly, skipping the Play and world clicks.
		Object.FindObjectOfType<MainMenu>().OnWorldButton(world);
		Assert.Equal("Level" + state, SpriteOf(Levels + level));
		Assert.Equal(state != "Locked", Go(Levels + level).GetComponent<Button>().interactable);
	}

	/// <summary>
	/// Ten levels per page: open level 10 is on page 1, 11 on page 2 and 21 on page 3. An earlier,
	/// fully open world opens on page 3 with the left arrow selected, and an open level past 30
	/// shows page 3 with level 30 selected.
	/// </summary>
	[Theory]
	[InlineData(1, 10, 1, 1, "Level10")]
	[InlineData(1, 11, 1, 2, "Level11")]
	[InlineData(1, 21, 1, 3, "Level21")]
	[InlineData(2, 4, 1, 3, "ButtonLeft")]
	[InlineData(3, 31, 3, 3, "Level30")]
	public void TheLevelListOpensOnThePageOfTheOpenLevel(int openWorld, int openLevel, int world, int page, string selected)
	{
		GameSettings.OpenWorlds = openWorld;
		GameSettings.OpenLevels = openLevel;
		Boot();
		Object.FindObjectOfType<MainMenu>().OnWorldButton(world);
		AssertPage(page);
		Assert.Equal(selected, Selected());
	}

	private static void AssertPage(int page)
	{
		// Pages are 2000 units apart, so page 2 puts the holder at x -2000 and page 3 at -4000;
		// the current page pointer is at full scale and the others at 0.75, the left arrow works
		// only past page 1 and the right only before page 3.
		Assert.Equal(-2000f * (page - 1), Go(Menu + "PanelChooseLevel/LevelsHolder").transform.localPosition.x);
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal(i == page ? 1f : 0.75f, Go(Menu + "PanelChooseLevel/Pointer" + i).transform.localScale.x);
		}
		Assert.Equal(page > 1, Go(Menu + "PanelChooseLevel/ButtonLeft").GetComponent<Button>().interactable);
		Assert.Equal(page < 3, Go(Menu + "PanelChooseLevel/ButtonRight").GetComponent<Button>().interactable);
	}

	[Fact]
	public void ArrowsSlideThePagesAndIgnoreClicksWhileSliding()
	{
		Boot();
		Type("click " + Menu + "ButtonPlay", "click " + Menu + "PanelWorlds/Worlds/World1");
		// The second quick click arrives mid-slide and is ignored, so the holder sits between
		// pages and half a second later rests on page 2, not 3.
		Type("click " + Menu + "PanelChooseLevel/ButtonRight", "click " + Menu + "PanelChooseLevel/ButtonRight");
		Assert.InRange(Go(Menu + "PanelChooseLevel/LevelsHolder").transform.localPosition.x, -1999f, -1f);
		Type("wait 0.5");
		AssertPage(2);
		Type("click " + Menu + "PanelChooseLevel/ButtonRight", "wait 0.5");
		AssertPage(3);
		Type("click " + Menu + "PanelChooseLevel/ButtonLeft", "wait 0.5");
		AssertPage(2);
		// A slide cut short by closing the list does not block the arrows when it opens again.
		Type("click " + Menu + "PanelChooseLevel/ButtonRight", "click " + Menu + "PanelChooseLevel/ButtonBack");
		Type("click " + Menu + "PanelWorlds/Worlds/World1", "click " + Menu + "PanelChooseLevel/ButtonRight", "wait 0.5");
		AssertPage(2);
	}

	[Fact]
	public void ALevelButtonShowsLoadingAndTheBarFollowsTheLoad()
	{
		// Registers a bare scene for level 1 so the load has a scene to finish on.
		Host.AddScene("world1_level1", () => new GameObject("Level"));
		Boot();
		Type("click " + Menu + "ButtonPlay", "click " + Menu + "PanelWorlds/Worlds/World1", "click " + Levels + "1");
		Assert.True(Shown(Menu + "PanelLoading"));
		Assert.False(Shown(Menu + "PanelChooseLevel"));
		Transform bar = Go(Menu + "PanelLoading/Bar").transform;
		Assert.True(bar.localScale.x < 1f);
		float filled = 0f;
		// Steps one frame at a time for up to 60 frames until the level scene is loaded, checking
		// that the bar never shrinks; it must end at full scale, 1, to three decimals.
		for (int frame = 0; frame < 60 && Application.loadedLevelName != "world1_level1"; frame++)
		{
			Assert.True(bar.localScale.x >= filled);
			filled = bar.localScale.x;
			Host.Step();
		}
		Assert.Equal("world1_level1", Application.loadedLevelName);
		Assert.Equal(1f, filled, 3);
	}

	[Fact]
	public void OptionsSwitchAndSaveSoundAndVibration()
	{
		Boot();
		Type("click " + Menu + "ButtonSettings");
		Assert.Equal("ButtonSound", Selected());
		Assert.Equal("SoundOn", SpriteOf(Menu + "PanelOptions/Window/ButtonSound"));
		// Switching both off mutes the listener, saves 0 for each setting and swaps both sprites,
		// and turning vibration off does not vibrate.
		Type("click " + Menu + "PanelOptions/Window/ButtonSound", "click " + Menu + "PanelOptions/Window/ButtonVibration");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		Assert.Equal(0, PlayerPrefs.GetInt("VibrationOn"));
		Assert.Equal("SoundOff", SpriteOf(Menu + "PanelOptions/Window/ButtonSound"));
		Assert.Equal("VibrationOff", SpriteOf(Menu + "PanelOptions/Window/ButtonVibration"));
		Assert.Equal(0, Handheld.vibrateCount);
		Type("click " + Menu + "PanelOptions/Window/ButtonVibration", "click " + Menu + "PanelOptions/Window/ButtonSound");
		// Turning vibration back on vibrates once, and switching sound back on restores full
		// volume.
		Assert.Equal(1, Handheld.vibrateCount);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("VibrationOn", SpriteOf(Menu + "PanelOptions/Window/ButtonVibration"));
		Type("click " + Menu + "PanelOptions/Window/ButtonClose");
		Assert.False(Shown(Menu + "PanelOptions"));
		// Closing options hands the selection back to the Play button.
		Assert.Equal("ButtonPlay", Selected());
	}

	[Fact]
	public void AnArrowKeyTurnsKeyboardModeOnAndOptionsHideVibration()
	{
		Boot();
		// An arrow key turns keyboard mode on; the options window then hides the vibration button,
		// moves the sound button to y -40 and links it left and right with the close button, so
		// navigation skips the hidden button.
		Type("key up", "click " + Menu + "ButtonSettings");
		Assert.True(GameTouchController.keyboardEnabled);
		Assert.False(Shown(Menu + "PanelOptions/Window/ButtonVibration"));
		Button sound = Go(Menu + "PanelOptions/Window/ButtonSound").GetComponent<Button>();
		Assert.Equal(-40f, sound.transform.localPosition.y);
		Assert.Equal("ButtonClose", sound.navigation.selectOnRight.name);
		Assert.Equal("ButtonSound", Go(Menu + "PanelOptions/Window/ButtonClose").GetComponent<Button>().navigation.selectOnLeft.name);
	}

	[Theory]
	[InlineData(2, true)]
	[InlineData(3, false)]
	public void RateAsksOnTheThirdTenthAndTwentiethLaunch(int launches, bool asked)
	{
		PlayerPrefs.SetInt("LaunchCount", launches);
		Boot();
		Assert.Equal(asked, Shown(Menu + "PanelRateUs"));
	}

	[Fact]
	public void RateYesOpensTheStoreAndIsNotAskedAgain()
	{
		PlayerPrefs.SetInt("LaunchCount", 2);
		Boot();
		Type("click " + Menu + "PanelRateUs/Window/ButtonYes");
		Assert.False(Shown(Menu + "PanelRateUs"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameRated"));
		Assert.Contains("market://details?id=com.example.app", Application.OpenedURLs);
		// A stored 9 becomes the tenth launch, which would ask, but the GameRated flag keeps the
		// prompt hidden.
		PlayerPrefs.SetInt("LaunchCount", 9);
		Boot();
		Assert.False(Shown(Menu + "PanelRateUs"));
	}

	[Fact]
	public void EscapeClosesThePanelsInMainMenuOrderThenAsksToExit()
	{
		// Third launch, so the rate prompt is open under the panels used next.
		PlayerPrefs.SetInt("LaunchCount", 2);
		Boot();
		Type("click " + Menu + "ButtonPlay", "click " + Menu + "PanelWorlds/Worlds/World1");
		Assert.True(Shown(Menu + "PanelRateUs"));
		// Escape closes the level list, then the worlds panel, then options when open, then the
		// rate prompt; only with nothing left open does it show the exit panel, and escape there
		// closes it again.
		Type("key escape");
		Assert.True(Shown(Menu + "PanelWorlds"));
		Assert.False(Shown(Menu + "PanelChooseLevel"));
		Type("key escape");
		Assert.False(Shown(Menu + "PanelWorlds"));
		Assert.True(Shown(Menu + "PanelRateUs"));
		Type("click " + Menu + "ButtonSettings", "key escape");
		Assert.False(Shown(Menu + "PanelOptions"));
		Assert.True(Shown(Menu + "PanelRateUs"));
		Type("key escape");
		Assert.False(Shown(Menu + "PanelRateUs"));
		Type("key escape");
		Assert.True(Shown(Menu + "PanelExit"));
		// The exit panel selects No first.
		Assert.Equal("ButtonNo", Selected());
		Type("key escape");
		Assert.False(Shown(Menu + "PanelExit"));
		Type("key escape", "click " + Menu + "PanelExit/Window/ButtonNo");
		Assert.False(Shown(Menu + "PanelExit"));
		Type("key escape", "click " + Menu + "PanelExit/Window/ButtonYes");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void ComingBackFromALevelReopensItsLevelListOnce()
	{
		Host.AddScene("world2_level12", () => new GameObject("Level"));
		// Starts in a level scene and sets the came-from-level values that leaving a level sets,
		// then loads MainMenu.
		Host.LoadFirstScene("world2_level12");
		GameSettings.cameFromLevel = true;
		GameSettings.lastPlayedWorld = 2;
		GameSettings.lastPlayedLevel = 12;
		SceneManager.LoadScene("MainMenu");
		Type("wait 0.1");
		Assert.Contains("PanelChooseLevel/Title: \"World 2\"", Player.screen());
		// Level 12 falls on page 2, so the list opens there with level 12 selected.
		AssertPage(2);
		Assert.Equal("Level12", Selected());
		Assert.True(Shown(Menu + "SpaceBackground"));
		Assert.False(Shown(Menu + "ButtonPlay"));
		// The flag is cleared on use, so the list reopens only once.
		Assert.False(GameSettings.cameFromLevel);

		// The worlds flag opens the worlds panel instead of a level list and is cleared as well.
		GameSettings.showWorldsPanel = true;
		SceneManager.LoadScene("MainMenu");
		Type("wait 0.1");
		Assert.True(Shown(Menu + "PanelWorlds"));
		Assert.False(Shown(Menu + "PanelChooseLevel"));
		Assert.False(GameSettings.showWorldsPanel);
	}

	[Fact]
	public void GameCompleteOkShowsLoadingAndReturnsToTheMainMenu()
	{
		Host.LoadFirstScene("GameComplete");
		Type("click GameCompleteCanvas/Elements/ButtonOk");
		// OK hides the message and shows a loading bar already at one third before MainMenu
		// finishes loading.
		Assert.False(Shown("GameCompleteCanvas/Elements"));
		Assert.True(Shown("GameCompleteCanvas/Loading"));
		Assert.Equal(1f / 3f, Go("GameCompleteCanvas/Loading/Bar").transform.localScale.x, 3);
		Type("wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Shown(Menu + "ButtonPlay"));
	}

	[Fact]
	public void ARussianSystemGetsTheRussianLogoAndStrings()
	{
		// A Russian locale selects the Russian logo sprite and the Russian strings for titles and
		// loading text.
		Host.Language = "ru_RU.UTF-8";
		Boot();
		Assert.Equal("LogoRU", SpriteOf(Menu + "Logo"));
		Object.FindObjectOfType<MainMenu>().OnWorldButton(1);
		Assert.Contains("PanelChooseLevel/Title: \"Мир 1\"", Player.screen());
		Assert.Equal("Загрузка", Localisation.GetString("Loading"));
	}
}
