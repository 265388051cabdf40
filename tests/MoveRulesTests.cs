/*
 * Unit checks of movement helpers with no level loaded: vector rounding, and the move type
 * BallMoveParams chooses from the elements in the cells around the ball. Move builds that
 * neighbourhood from bare components added to new game objects.
 */
using UnityEngine;
using Xunit;

public class MoveRulesTests : GameTest
{
	[Fact]
	public void RoundedVectorKeepsYWhenAsked()
	{
		Vector3 v = new Vector3(1.4f, 2.6f, -0.6f);
		// 1.4 rounds to 1 and -0.6 to -1; y stays 2.6 when roundY is false and becomes 3
		// otherwise.
		Near(new Vector3(1f, 2.6f, -1f), SimpleOperations.getRoundedVector(v, roundY: false));
		Near(new Vector3(1f, 3f, -1f), SimpleOperations.getRoundedVector(v));
	}

	private static T Element<T>() where T : LevelElementBase
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	private static BallMoveParams Move(bool onMovingBrick, params (ElementsAroundType, LevelElementBase)[] cells)
	{
		// One slot for each neighbour position, indexed by the ElementsAroundType value; slots
		// left null are empty cells.
		LevelElementBase[] around = new LevelElementBase[ElementsAround.getElementsCount()];
		foreach ((ElementsAroundType type, LevelElementBase element) in cells)
		{
			around[(int)type] = element;
		}
		return BallMoveParams.getParams(ElementsAround.getElementsAround(around), onMovingBrick);
	}

	[Fact]
	public void MoveChoiceFollowsTheCellsAround()
	{
		ElementCoin coin = Element<ElementCoin>();
		coin.addBoxCollider(Vector3.one);
		// A brick below-ahead with a coin ahead is a plain move, because the coin doesn't block it
		// and its collider stays enabled.
		BallMoveParams simple = Move(false, (ElementsAroundType.BottomForward, Element<ElementBrick>()), (ElementsAroundType.Forward, coin));
		Assert.Equal(BallMoveType.MoveSimple, simple.getMoveType());
		Assert.True(coin.boxCollider.enabled);
		// A brick ahead gives a move onto its inside face, a brick only below gives a roll over
		// the outside edge, and a moving brick ahead blocks the move.
		Assert.Equal(BallMoveType.MoveOnCubeInside, Move(false, (ElementsAroundType.Forward, Element<ElementBrick>())).getMoveType());
		Assert.Equal(BallMoveType.MoveOnCubeOutside, Move(false, (ElementsAroundType.Bottom, Element<ElementBrick>())).getMoveType());
		Assert.Equal(BallMoveType.Impossible, Move(false, (ElementsAroundType.Forward, Element<ElementMovingBrick>())).getMoveType());

		ElementMovingBrick next = Element<ElementMovingBrick>();
		// On a moving brick, another moving brick below-ahead allows a plain move linked to that
		// brick, while the same brick below-left does not.
		BallMoveParams alongRow = Move(true, (ElementsAroundType.BottomForward, next));
		Assert.Equal(BallMoveType.MoveSimple, alongRow.getMoveType());
		Assert.Same(next, alongRow.getLinkedElement());
		Assert.Equal(BallMoveType.Impossible, Move(true, (ElementsAroundType.BottomLeft, next)).getMoveType());
	}
}
