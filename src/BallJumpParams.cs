/// <summary>
/// Chooses a ball's jump type from the elements around it, then prepares elements along that jump
/// for pickup. A springboard jump is always long. Otherwise, a movable-on element at Forward that
/// is not a MovingBrick gives a jump in place, a similar one at ForwardNext gives a short jump, and
/// anything else a normal jump. For the chosen type, each takeable element at the checked positions
/// gets its box collider enabled.
/// </summary>
public class BallJumpParams
{
	private ElementsAround elementsAround;

	private BallJumpType jumpType;

	public static BallJumpParams getParams(ElementsAround elementsAround)
	{
		// Without the flag, the jump type is worked out from the surroundings.
		return getParams(elementsAround, springboardJump: false);
	}

	public static BallJumpParams getParams(ElementsAround elementsAround, bool springboardJump)
	{
		BallJumpParams ballJumpParams = new BallJumpParams();
		ballJumpParams.initialize(elementsAround, springboardJump);
		return ballJumpParams;
	}

	public void initialize(ElementsAround elements, bool springboardJump)
	{
		elementsAround = elements;
		if (springboardJump)
		{
			jumpType = BallJumpType.JumpLong;
		}
		else
		{
			// findJumpType reads elementsAround, so the assignment above must come first.
			jumpType = findJumpType();
		}
		// Needs jumpType already set, because the positions checked depend on it.
		checkTakeElement();
	}

	public BallJumpType getJumpType()
	{
		return jumpType;
	}

	private BallJumpType findJumpType()
	{
		if (isJumpOnPlace())
		{
			return BallJumpType.JumpOnPlace;
		}
		if (isJumpShort())
		{
			return BallJumpType.JumpShort;
		}
		return BallJumpType.JumpNormal;
	}

	private void checkTakeElement()
	{
		// Positions checked per type: in place uses Up; short uses Forward and UpForward; normal
		// uses ForwardNext and UpForward; long uses ForwardDoubleNext, UpForward and
		// UpForwardNext.
		if (jumpType == BallJumpType.JumpOnPlace)
		{
			checkCanTakeElementOnPosition(ElementsAroundType.Up);
		}
		else if (jumpType == BallJumpType.JumpShort)
		{
			checkCanTakeElementOnPosition(ElementsAroundType.Forward);
			checkCanTakeElementOnPosition(ElementsAroundType.UpForward);
		}
		else if (jumpType == BallJumpType.JumpNormal)
		{
			checkCanTakeElementOnPosition(ElementsAroundType.ForwardNext);
			checkCanTakeElementOnPosition(ElementsAroundType.UpForward);
		}
		else if (jumpType == BallJumpType.JumpLong)
		{
			checkCanTakeElementOnPosition(ElementsAroundType.ForwardDoubleNext);
			checkCanTakeElementOnPosition(ElementsAroundType.UpForward);
			checkCanTakeElementOnPosition(ElementsAroundType.UpForwardNext);
		}
	}

	private void checkCanTakeElementOnPosition(ElementsAroundType positionType)
	{
		LevelElementBase element = elementsAround.getElement(positionType);
		// Empty positions and elements that cannot be taken are skipped.
		if (element != null && element.isCanTakeElement())
		{
			element.setBoxColliderEnabled(true);
		}
	}

	private bool isJumpOnPlace()
	{
		LevelElementBase element = elementsAround.getElement(ElementsAroundType.Forward);
		// Forward is tested before ForwardNext, so when both hold, the jump is in place. A
		// MovingBrick at Forward never counts here.
		if (element != null && element.isCanMoveOnElement() && element.getElementType() != LevelElementType.MovingBrick)
		{
			return true;
		}
		return false;
	}

	private bool isJumpShort()
	{
		LevelElementBase element = elementsAround.getElement(ElementsAroundType.ForwardNext);
		// A MovingBrick at ForwardNext does not count, so the jump falls through to normal.
		if (element != null && element.isCanMoveOnElement() && element.getElementType() != LevelElementType.MovingBrick)
		{
			return true;
		}
		return false;
	}
}
