/*
 * Checks that the continue button on the level-completed popup loads the next level, or the
 * GameComplete scene after world3_level30.
 */
using UnityEngine;
using Xunit;

public class PopupTests : GameTest
{
	[Theory]
	[InlineData("world1_level1", "world1_level2")]
	[InlineData("world3_level30", "GameComplete")]
	public void LevelCompletedContinueLoadsTheNextLevelOrGameCompleteAfterTheLast(string level, string next)
	{
		StartLevel(level, 60, "Brick 0 0 0 \"tag\": \"Start\"", "Brick 0 0 1", "Key 0 1 1", "Exit 0 1 2");
		// The next scene is registered only so that the continue button has a target scene to
		// load.
		Host.AddScene(next, () => new GameObject("Next"));
		// The popup must be listed on screen before its continue button is clicked.
		Type("key up", "wait 0.5", "key up", "wait 2.5");
		Assert.Contains("popups: PopupLevelCompleted", Player.screen());
		Type("click PopupLevelCompleted/ButtonContinue", "wait 0.1");
		Assert.Equal(next, Application.loadedLevelName);
	}
}
