/*
 * Checks the pause popup and camera behaviour inside a level: the opening fly-in, pause with time
 * frozen, the level overview camera, retry and leaving for the menu, touch look-around, and what a
 * key released during the pause does to the ball. Each test types input through the test base and
 * then reads the ball, the cameras and the screen dump.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
	private const string Start = "Brick 0 0 0 \"tag\": \"Start\"";

	[Fact]
	public void LevelStartsWithTheFlyIn()
	{
		StartLevel("world1_level1", 60, 0.5f, Start);
		Transform cameraParent = Ball.getCameraTransform().parent;
		// Right after the start the camera rig is more than 2 units from the ball (squared
		// distance above 4); a second later it sits at the ball's position.
		Assert.True(Vector3.SqrMagnitude(cameraParent.position - Ball.getPosition()) > 4f);
		Type("wait 1");
		Near(Ball.getPosition(), cameraParent.position);
	}

	[Fact]
	public void PauseRetriesViewsTheLevelAndLeavesForTheMenu()
	{
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1");
		ElementBall ball = Ball;
		Type("key escape");
		Assert.Contains("popups: PopupPause", Player.screen());
		// Opening the pause popup freezes time at scale 0.
		Assert.Equal(0f, Time.timeScale);

		// The overview is opened from the pause popup, and the left key turns it away from its
		// starting angle.
		Type("click PopupPause/ButtonViewLevel", "key left", "key left");
		Assert.True(GameMainController.isViewLevelNow());
		Assert.True(GameObject.Find("ViewLevelCamera").GetComponent<Camera>().enabled);
		Assert.Contains("canvas ViewWorldCanvas", Player.screen());
		Assert.NotEqual(0f, GameObject.Find("ViewLevel").transform.localEulerAngles.y);
		Type("key escape");
		Assert.False(GameMainController.isViewLevelNow());
		// Escape from the overview leaves both the overview and the pause, and time runs at scale
		// 1 again.
		Assert.Equal(1f, Time.timeScale);

		Type("key escape", "click PopupPause/ButtonRetry", "wait 0.1");
		// Retry builds the level anew, so the ball is a new object.
		Assert.NotSame(ball, Ball);
		Assert.Equal(1f, Time.timeScale);

		// Escape twice opens the pause popup and closes it again.
		Type("key escape", "key escape");
		Assert.Contains("popups: none", Player.screen());
		Type("key escape", "click PopupPause/ButtonMainMenu", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Leaving for the menu records that the player came from level 1, which the panel menu
		// uses to reopen that level list.
		Assert.True(GameSettings.cameFromLevel);
		Assert.Equal(1, GameSettings.lastPlayedLevel);
	}

	[Fact]
	public void AKeyLetGoDuringThePauseStopsTheBall()
	{
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1", "Brick 0 0 2", "Brick 0 0 3");
		// Up is held, then released while paused; after resuming the ball stops at z 1 instead of
		// rolling on.
		Type("down up", "key escape", "up up", "key escape", "wait 1.5");
		Near(new Vector3(0, 1, 1), Ball.getPosition());
	}

	[Fact]
	public void TheLevelOverviewCoastsAfterADragThenStops()
	{
		StartLevel("world1_level1", 60, Start);
		Type("key escape", "click PopupPause/ButtonViewLevel", "touch 960 540", "drag 1000 540", "lift");
		Transform view = GameObject.Find("ViewLevel").transform;
		Quaternion lifted = view.localRotation;
		Type("wait 0.5");
		// The view is still turning half a second after the finger is lifted, and by 3.5 seconds
		// it has stopped and stays still.
		Assert.NotEqual(lifted, view.localRotation);
		Type("wait 3");
		Quaternion still = view.localRotation;
		Type("wait 1");
		Assert.Equal(still, view.localRotation);
	}

	[Fact]
	public void TouchDragLooksAroundUntilLifted()
	{
		StartLevel("world1_level1", 60, Start);
		Transform cameraParent = Ball.getCameraTransform().parent;
		Quaternion original = cameraParent.localRotation;
		Type("touch 960 540", "drag 1200 540", "wait 0.2");
		// A 240-pixel drag starts look mode and turns the camera rig; lifting the finger ends it
		// and puts the rig back to its original rotation.
		Assert.True(Ball.isLookNow());
		Assert.NotEqual(original, cameraParent.localRotation);
		Type("lift", "wait 0.1");
		Assert.False(Ball.isLookNow());
		Assert.Equal(original, cameraParent.localRotation);
	}
}
