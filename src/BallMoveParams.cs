/// <summary>
/// Picks the move the ball can make from the blocks around it and enables colliders of blocks
/// that can be taken on the way, as BallJumpParams does for jumps.
/// </summary>
public class BallMoveParams
{
	private ElementsAround elementsAround;

	private BallMoveType moveType;

	private LevelElementBase linkedElement;

	public static BallMoveParams getParams(ElementsAround elementsAround, bool onMovingBrick)
	{
		BallMoveParams ballMoveParams = new BallMoveParams();
		ballMoveParams.initialize(elementsAround, onMovingBrick);
		return ballMoveParams;
	}

	/// <summary>
	/// On a moving brick the ball only moves along its row, onto the next moving brick ahead, and
	/// the move is linked to that brick.
	/// </summary>
	public void initialize(ElementsAround elements, bool onMovingBrick)
	{
		elementsAround = elements;
		if (onMovingBrick)
		{
			linkedElement = elementsAround.getElement(ElementsAroundType.BottomForward);
			moveType = linkedElement != null ? BallMoveType.MoveSimple : BallMoveType.Impossible;
		}
		else
		{
			moveType = findMoveType();
		}
		checkTakeElement();
	}

	public BallMoveType getMoveType()
	{
		return moveType;
	}

	public LevelElementBase getLinkedElement()
	{
		return linkedElement;
	}

	/// <summary>
	/// A block ahead is climbed onto; otherwise a floor ahead gives a plain move; otherwise the
	/// ball rolls over the edge onto the face below. A moving brick ahead cannot be climbed.
	/// </summary>
	private BallMoveType findMoveType()
	{
		LevelElementBase forward = elementsAround.getElement(ElementsAroundType.Forward);
		if (forward != null && forward.isCanMoveOnElement())
		{
			if (forward.getElementType() == LevelElementType.MovingBrick)
			{
				return BallMoveType.Impossible;
			}
			return BallMoveType.MoveOnCubeInside;
		}
		LevelElementBase bottomForward = elementsAround.getElement(ElementsAroundType.BottomForward);
		if (bottomForward != null && bottomForward.isCanMoveOnElement())
		{
			return BallMoveType.MoveSimple;
		}
		return BallMoveType.MoveOnCubeOutside;
	}

	private void checkTakeElement()
	{
		if (moveType == BallMoveType.MoveSimple)
		{
			checkCanTakeElementOnPosition(ElementsAroundType.Forward);
		}
		else if (moveType == BallMoveType.MoveOnCubeOutside)
		{
			checkCanTakeElementOnPosition(ElementsAroundType.Forward);
			checkCanTakeElementOnPosition(ElementsAroundType.BottomForward);
		}
	}

	private void checkCanTakeElementOnPosition(ElementsAroundType positionType)
	{
		LevelElementBase element = elementsAround.getElement(positionType);
		if (element != null && element.isCanTakeElement())
		{
			element.setBoxColliderEnabled(true);
		}
	}
}
