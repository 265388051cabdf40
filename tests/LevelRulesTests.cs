/*
 * Plays small levels built from element strings and checks the level rules: stars and unlocks
 * earned at the exit, the failure reason each hazard gives, the time limit, heat on hot bricks,
 * and levels that refuse to start. Each test calls StartLevel with a scene name, a time limit and
 * element lines, drives input with Type, then reads the HUD texts, the screen dump from
 * Player.screen and the progress saved in GameSettings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelRulesTests : GameTest
{
	/// <summary>
	/// The ball starts on top of this tagged brick at the origin, which is why one step forward
	/// puts it at (0, 1, 1).
	/// </summary>
	private const string Start = "Brick 0 0 0 \"tag\": \"Start\"";

	private static string Popups()
	{
		return Player.screen();
	}

	[Fact]
	public void CoinsKeysAndExitGiveStarsAndOpenTheNextLevel()
	{
		// The coin at height 1, z 6 lies past the exit, so this run collects one of the two coins;
		// with the key and the exit that gives two stars, not three.
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1", "Brick 0 0 2", "Brick 0 0 3",
			"Coin 0 1 1", "Coin 0 1 6", "Key 0 1 2", "Exit 0 1 3");
		// The first step collects the coin at z 1 and the second the key at z 2, so the HUD reads
		// score 1 and keys 1/1.
		Type("key up", "wait 0.5", "key up", "wait 0.5");
		Assert.Equal("1", GameObject.Find("ScoreText").GetComponent<Text>().text);
		Assert.Equal("1/1", GameObject.Find("KeysText").GetComponent<Text>().text);
		// The third step reaches the exit, and the wait gives the completion popup time to appear
		// before the screen is read.
		Type("key up", "wait 2.5");
		string screen = Player.screen();
		Assert.Contains("popups: PopupLevelCompleted", screen);
		Assert.Contains("image PopupLevelCompleted/ImageStar2", screen);
		Assert.DoesNotContain("PopupLevelCompleted/ImageStar3", screen);
		Assert.Equal(2, GameSettings.GetStarsForLevel(1, 1));
		// Completing level 1 saves its two stars and sets the open-level count to 2.
		Assert.Equal(2, GameSettings.OpenLevels);
		Type("click PopupLevelCompleted/ButtonContinue", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(GameSettings.showWorldsPanel);
	}

	[Fact]
	public void LastLevelOfAWorldOpensTheNextWorldAndKeepsTheBestStars()
	{
		// Level 30 is the last level of world 1 here, and it already holds a best of 3 stars
		// before the run.
		GameSettings.OpenLevels = 30;
		GameSettings.SetStarsForLevel(1, 30, 3);
		// The coin at (5, 5, 5) can't be reached, so this run earns fewer than three stars and the
		// saved 3 must not drop.
		StartLevel("world1_level30", 60, Start, "Brick 0 0 1", "Key 0 1 1", "Exit 0 1 2", "Coin 5 5 5");
		Type("key up", "wait 0.5", "key up", "wait 2.5");
		// Finishing the last level opens world 2 and sets the open-level count back to 1 for it.
		Assert.Equal(2, GameSettings.OpenWorlds);
		Assert.Equal(1, GameSettings.OpenLevels);
		Assert.Equal(3, GameSettings.GetStarsForLevel(1, 30));
	}

	/// <summary>
	/// Each row gives a hazard, the input that brings the ball to it, and the expected failure
	/// text; several inputs in one row are separated by semicolons.
	/// </summary>
	[Theory]
	[InlineData("Thorns 0 1 1", "key up", "The ball was broken")]
	[InlineData("ThornsDynamic 0 1 1", "key up", "The ball was broken")]
	[InlineData("Laser 0 1 1", "key up", "The ball was broken")]
	[InlineData("Roller 0 1 1", "wait 1", "The ball was broken")]
	[InlineData("HotBrick 0 0 2", "key up;wait 0.5;key up", "The ball overheated")]
	[InlineData("Fiery 0 1 1", "key up", "The ball overheated")]
	[InlineData("Brick 0 0 4", "key space", "You fell off the level")]
	public void HazardsFailTheLevelWithTheirReason(string hazard, string keys, string reason)
	{
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1", hazard);
		Type(keys.Split(';'));
		// One wait long enough for every row's hazard to end the level before the failure popup is
		// read.
		Type("wait 6.5");
		Assert.Contains("PopupLevelFailed/TextFailType: \"" + reason + "\"", Player.screen());
	}

	[Fact]
	public void TimeRunningOutFailsTheLevel()
	{
		StartLevel("world1_level1", 2, Start);
		Type("wait 1");
		Assert.Contains("PopupLevelFailed/TextFailType: \"Time is up\"", Player.screen());
	}

	[Fact]
	public void ARussianMachineGetsTheRussianTexts()
	{
		// A Russian locale on the host switches the failure text to its Russian version.
		Host.Language = "ru_RU.UTF-8";
		StartLevel("world1_level1", 2, Start);
		Type("wait 1");
		Assert.Contains("PopupLevelFailed/TextFailType: \"Время вышло\"", Player.screen());
	}

	[Fact]
	public void TheTimerStopsWhenTheLevelEnds()
	{
		// The limit of 6 would run out during the 8-second wait, so the test passes only if
		// finishing the level stops the countdown.
		StartLevel("world1_level1", 6, Start, "Key 0 1 1", "Exit 0 1 2", "Brick 0 0 1");
		Type("key up", "wait 0.5", "key up", "wait 8");
		string screen = Player.screen();
		Assert.Contains("popups: PopupLevelCompleted", screen);
		Assert.DoesNotContain("PopupLevelFailed", screen);
	}

	[Fact]
	public void HeatBuildsOnAHotBrickAndCoolsOffIt()
	{
		StartLevel("world1_level1", 60, Start, "HotBrick 0 0 1", "Brick 0 0 2");
		Type("key up", "wait 2.3");
		float hot = Ball.getHotTime();
		// The ball has stood on the hot brick for most of the 2.3-second wait, so the heat time
		// must lie between 1.9 and 2.4.
		Assert.InRange(hot, 1.9f, 2.4f);
		Type("key up", "wait 1.3");
		// After stepping onto the plain brick and waiting 1.3 seconds, the heat must have fallen
		// by 0.8 to 1.2 from its peak.
		Assert.InRange(Ball.getHotTime(), hot - 1.2f, hot - 0.8f);
	}

	/// <summary>
	/// A fractional coordinate, and a level whose only brick carries the Timer tag instead of
	/// Start, both count as errors, and neither level creates the ball or the game UI.
	/// </summary>
	[Theory]
	[InlineData("Brick 0 0 0.5")]
	[InlineData("Brick 0 0 0 \"tag\": \"Timer\"")]
	public void LevelWithErrorsDoesNotStart(string element)
	{
		StartLevel("world1_level1", 0, element);
		Assert.Null(Ball);
		Assert.Null(Object.FindObjectOfType<GameUI>());
	}
}
