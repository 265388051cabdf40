/*
 * Drives the menu scenes in the scenes data folder from the loading screen through the world and
 * level lists, and checks the order in which the back key closes things and how popups stack in
 * each scene's PopupManager. Tests either load the first scene directly or use StartMainMenu, then
 * click objects by hierarchy path and search the text dump from Player.screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Hierarchy path prefix shared by every level button in the level list.
	/// </summary>
	private const string Levels = "ChooseLevelCanvas/ScrollView/Content/";

	/// <summary>
	/// Points the player at the scenes data folder, loads scene 0 and waits past the loading screen
	/// so the test begins in the main menu.
	/// </summary>
	private static void StartMainMenu()
	{
		Player.setScenes(DataFolder("scenes"));
		Host.LoadFirstScene(0);
		Type("wait 1.1");
	}

	[Fact]
	public void LoadingScreenThenMainMenu()
	{
		Host.LoadFirstScene(0);
		Type("wait 0.1");
		Assert.Contains("text LoadingCanvas/Text: \"Loading...\"", Player.screen());
		Type("wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("button MainMenuCanvas/ButtonPlay", Player.screen());
	}

	[Fact]
	public void MenuWalksToALevelWithItsStarsAndLocks()
	{
		// Level 5 of world 1 gets 2 stars up front, so its item must show the second star image
		// but not the third.
		GameSettings.SetStarsForLevel(1, 5, 2);
		StartMainMenu();
		Type("click MainMenuCanvas/ButtonPlay");
		string worlds = Player.screen();
		Assert.Contains("WorldItem3/Button/Text: \"World 3\"", worlds);
		// The world list ends at world 3.
		Assert.DoesNotContain("WorldItem4", worlds);

		Type("click ChooseWorldCanvas/ScrollView/Content/WorldItem1/Button");
		string levels = Player.screen();
		Assert.Contains("LevelItem30/Button/Text: \"30\"", levels);
		Assert.Contains("image " + Levels + "LevelItem5/ImageStar2", levels);
		Assert.DoesNotContain("LevelItem5/ImageStar3", levels);
		Assert.DoesNotContain("LevelItem4/ImageStar1", levels);
		// Level 3 shows the lock image and level 2 does not, which marks level 3 as the first
		// locked level.
		Assert.Contains("image " + Levels + "LevelItem3/ImageOff", levels);
		Assert.DoesNotContain("LevelItem2/ImageOff", levels);

		Type("click ChooseLevelCanvas/ButtonBack");
		Assert.Contains("canvas ChooseWorldCanvas", Player.screen());
		// Reopening world 1 and clicking level 2 loads that level's scene by name.
		Type("click ChooseWorldCanvas/ScrollView/Content/WorldItem1/Button", "click " + Levels + "LevelItem2/Button", "wait 0.1");
		Assert.Equal("world1_level2", Application.loadedLevelName);
	}

	[Fact]
	public void BackKeyStepsBackThenAsksToExit()
	{
		StartMainMenu();
		Type("click MainMenuCanvas/ButtonPlay", "click ChooseWorldCanvas/ScrollView/Content/WorldItem2/Button");
		Type("key escape");
		Assert.Contains("canvas ChooseWorldCanvas", Player.screen());
		Type("key escape");
		Assert.Contains("canvas MainMenuCanvas", Player.screen());
		// Two more escape presses from the main menu end with the exit popup shown.
		Type("key escape", "key escape");
		Assert.Contains("popups: PopupExit", Player.screen());
		Type("click PopupExit/ButtonExitNo");
		Assert.Contains("popups: none", Player.screen());
		Type("key escape", "click PopupExit/ButtonExitYes");
		// Confirming exit records a quit request on the host.
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void BackKeyClosesAnyPopupButTheExitOne()
	{
		StartMainMenu();
		PopupManager popups = SceneBase.getCurrentSceneClass().getPopupManager();
		popups.showPopup(PopupType.Exit);
		// The loading popup is pushed above the exit popup; escape must leave the exit popup up
		// both times, whether or not the loading popup sits on top.
		popups.showPopup(PopupType.LoadingGray);
		Type("key escape");
		Assert.True(popups.isPopupShown(PopupType.Exit));
		Type("key escape");
		Assert.True(popups.isPopupShown(PopupType.Exit));
	}

	[Fact]
	public void PopupsStackAndCloseTopFirst()
	{
		StartMainMenu();
		PopupManager popups = SceneBase.getCurrentSceneClass().getPopupManager();
		popups.showPopupLevelFailed(PopupLevelFailed.FailType.TimeEnd);
		popups.showPopupLevelCompleted(2);
		// Only the top popup counts as shown, yet the failed popup's text stays in the screen dump
		// beneath the completed one.
		Assert.True(popups.isPopupShown(PopupType.LevelCompleted));
		Assert.False(popups.isPopupShown(PopupType.LevelFailed));
		string screen = Player.screen();
		Assert.Contains("image PopupLevelCompleted/ImageStar2", screen);
		Assert.DoesNotContain("PopupLevelCompleted/ImageStar3", screen);
		Assert.Contains("PopupLevelFailed/TextFailType: \"Time is up\"", screen);

		// The return button closes the top popup, and after a short wait the failed popup
		// underneath is the one shown again.
		SceneBase.getCurrentSceneClass().onPopupButtonReturnClick();
		Type("wait 0.05");
		Assert.True(popups.isPopupShown(PopupType.LevelFailed));
		Assert.DoesNotContain("canvas PopupLevelCompleted", Player.screen());
		// Hiding the last popup leaves none shown at all.
		popups.hidePopup();
		Assert.False(popups.isPopupShown());
	}
}
