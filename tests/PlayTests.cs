/*
 * Moves the ball through small levels and checks where it ends up and which way it faces:
 * stepping, turning, jumping, climbing a wall, a queued animation request that has no animation,
 * and the on-screen touch buttons.
 */
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	private const string Start = "Brick 0 0 0 \"tag\": \"Start\"";

	[Fact]
	public void BallMovesTurnsAndJumpsByWhatLiesAhead()
	{
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1", "Brick 0 0 2", "Brick 0 0 3", "Brick 0 0 4", "Brick 0 1 5");
		Assert.Equal("0/0", GameObject.Find("KeysText").GetComponent<UnityEngine.UI.Text>().text);
		Type("key up", "wait 0.5");
		Near(new Vector3(0, 1, 1), Ball.getPosition());
		Type("key right", "wait 0.5");
		Near(new Vector3(1, 0, 0), Ball.getTransform().forward);
		// A jump from z 1 lands two cells on at z 3; the next jump ends at z 4 and the one after
		// stays there, with the brick at height 1 on z 5 standing just ahead.
		Type("key left", "wait 0.5", "key space", "wait 0.8");
		Near(new Vector3(0, 1, 3), Ball.getPosition());
		Type("key space", "wait 0.8");
		Near(new Vector3(0, 1, 4), Ball.getPosition());
		Type("key space", "wait 0.8");
		Near(new Vector3(0, 1, 4), Ball.getPosition());
	}

	[Fact]
	public void BallClimbsAWallAndRollsOverItsEdge()
	{
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1", "Brick 0 1 2");
		// The first step reaches z 1; the second meets the brick standing at height 1 on z 2 and
		// turns the ball to face up its side.
		Type("key up", "wait 0.5", "key up", "wait 0.5");
		Near(new Vector3(0, 1, 1), Ball.getPosition());
		Near(new Vector3(0, 1, 0), Ball.getTransform().forward);
		// The third press climbs over the edge onto the top of that brick, leaving the ball
		// upright.
		Type("key up", "wait 0.8");
		Near(new Vector3(0, 2, 2), Ball.getPosition());
		Near(new Vector3(0, 1, 0), Ball.getTransform().up);
	}

	[Fact]
	public void AQueuedRequestWithNoAnimationLeavesTheBallFreeToMove()
	{
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1", "Brick 0 0 2");
		GameAnimationManager animations = Object.FindObjectOfType<GameAnimationManager>();
		Type("key up");
		// An Impossible move request is queued beside the ball's real step; the ball must still be
		// free to take the next step to z 2.
		animations.addAnimation(AnimMoveBase.getParams(Ball, BallMoveType.Impossible, false));
		Type("wait 1", "key up", "wait 0.5");
		Near(new Vector3(0, 1, 2), Ball.getPosition());
	}

	[Fact]
	public void TouchButtonsMoveThroughTheUICamera()
	{
		StartLevel("world1_level1", 60, Start, "Brick 0 0 1");
		// A tap at 1776, 114 lands on the on-screen forward control through the UI camera and
		// moves the ball one cell.
		Type("touch 1776 114", "wait 0.1", "lift", "wait 0.5");
		Near(new Vector3(0, 1, 1), Ball.getPosition());
	}
}
