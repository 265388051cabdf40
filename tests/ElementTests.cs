/*
 * Plays small generated levels through StartLevel, starting the ball on a brick tagged Start at
 * the origin, and checks where the ball ends up or what state an element reaches. "key up" moves
 * the ball one cell along +z, so each element is placed in that line.
 */
using UnityEngine;
using Xunit;

public class ElementTests : GameTest
{
	private const string Start = "Brick 0 0 0 \"tag\": \"Start\"";

	/// <summary>
	/// Builds the components key that StartLevel appends after an element's position, holding one
	/// component of the given type with its values.
	/// </summary>
	private static string Params(string type, string values)
	{
		return "\"components\": [{\"type\": \"" + type + "\", " + values + "}]";
	}

	[Fact]
	public void TeleportTakesTheBallToTheTeleportOfItsColour()
	{
		// The green teleport at z 1 must send the ball to the other green one at (3, 1, 3); the
		// red one at (4, 1, 4) plays no part.
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1", "Teleport 0 1 1 " + Params("TeleportParams", "\"colorType\": \"Green\""),
			"Brick 4 0 4", "Teleport 4 1 4 " + Params("TeleportParams", "\"colorType\": \"Red\""),
			"Brick 3 0 3", "Teleport 3 1 3 " + Params("TeleportParams", "\"colorType\": \"Green\""));
		Type("key up", "wait 1");
		Near(new Vector3(3, 1, 3), Ball.getPosition());
	}

	[Fact]
	public void SpringboardGivesALongJump()
	{
		// From the springboard at z 1 the ball lands three cells further on, at z 4.
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1", "Springboard 0 1 1", "Brick 0 0 2", "Brick 0 0 3", "Brick 0 0 4");
		Type("key up", "wait 1.3");
		Near(new Vector3(0, 1, 4), Ball.getPosition());
	}

	[Fact]
	public void BallSlidesOverIceUntilItLeavesIt()
	{
		// The ball keeps sliding over both ice bricks and stops on the first plain brick.
		StartLevel("world1_level1", 60, Start, "IceBrick 0 0 1", "IceBrick 0 0 2", "Brick 0 0 3", "Brick 0 0 4");
		Type("key up", "wait 1.5");
		Near(new Vector3(0, 1, 3), Ball.getPosition());
	}

	[Fact]
	public void JumpOutOfAnIceSlideLands()
	{
		StartLevel("world1_level1", 60, Start, "IceBrick 0 0 1", "IceBrick 0 0 2", "IceBrick 0 0 3", "Brick 0 0 4", "Brick 0 0 5");
		// A jump made during the slide must come down on the brick at z 4.
		Type("key up", "wait 0.4", "key space", "wait 2");
		Near(new Vector3(0, 1, 4), Ball.getPosition());
	}

	[Fact]
	public void FallingBrickBreaksAfterTheBallStepsOnIt()
	{
		StartLevel("world1_level1", 60, Start, "FallingBrick 0 0 1");
		// The ball falls through the broken brick's collider, which still carries its tag.
		Host.RethrowExceptions = false;
		Type("key up", "wait 0.8");
		Near(new Vector3(0, 1, 1), Ball.getPosition());
		Type("wait 2");
		Assert.Contains("popups: PopupLevelFailed", Player.screen());
	}

	[Fact]
	public void MovingBrickCarriesTheBall()
	{
		StartLevel("world1_level1", 60, Start, "MovingBrickCreator 0 0 1");
		// The moving brick is boarded after 2.7 s; 2.6 s later it has carried the ball one cell
		// on, to z 2.
		Type("wait 2.7", "key up", "wait 0.5");
		Near(new Vector3(0, 1, 1), Ball.getPosition());
		Type("wait 2.6");
		Near(new Vector3(0, 1, 2), Ball.getPosition());
	}

	[Fact]
	public void LaserButtonSwitchesTheLasersOfItsColour()
	{
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1", "LaserButton 0 1 1 " + Params("LaserButtonParams", "\"colorType\": \"Red\""),
			"Laser 3 1 3 " + Params("LaserParams", "\"colorType\": \"Red\""), "Laser 4 1 4 " + Params("LaserParams", "\"colorType\": \"Green\""));
		Type("key up", "wait 0.5");
		ElementLaser[] lasers = Object.FindObjectsOfType<ElementLaser>();
		// Only the green laser stays enabled, because the red button turned off the red one.
		Assert.Single(System.Array.FindAll(lasers, l => l.isLaserEnabled()));
		Assert.Equal(LaserParams.ColorType.Green, System.Array.Find(lasers, l => l.isLaserEnabled()).getColorType());
	}

	[Fact]
	public void PillAndTimerPickupsDoTheirPart()
	{
		StartLevel("world1_level1", 30, Start, "Brick 0 0 1", "Brick 0 0 2", "Pill 0 1 1", "Timer 0 1 2 " + Params("TimerParams", "\"TimeBonus\": 20"));
		Type("key up", "wait 0.5");
		Assert.True(Ball.isPillAnimationNow());
		Assert.Null(Object.FindObjectOfType<ElementPill>());
		Type("key up", "wait 0.5");
		// The level's 30 seconds plus the timer's 20, less the time already played, should lie
		// between 46 and 48.
		Assert.InRange(Object.FindObjectOfType<GameUI>().getGameTimer().getTime(), 46f, 48f);
	}
}
