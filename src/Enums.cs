/// <summary>
/// Enumerations shared by the menu and gameplay code: background tracks per world, menu screens,
/// level-button states, ball move, jump and fall kinds, level element kinds and the neighbour
/// positions checked around a cell.
/// </summary>
public enum BackgroundTrak
{
	FirstWorldTrak,
	SecondWorldTrak,
	ThirdWorldTrak
}

public enum MenuStateType
{
	Main,
	ChooseWorld,
	ChooseLevel,
}

public enum LevelButtonState
{
	Current,
	Open,
	Locked
}

public enum BallMoveType
{
	Impossible,
	MoveSimple,
	MoveOnCubeInside,
	MoveOnCubeOutside,
	MoveStop
}

public enum BallJumpType
{
	JumpOnPlace,
	JumpShort,
	JumpNormal,
	JumpLong,
}

public enum BallFallType
{
	FallSimple,
	FallLevelFail,
}

/// <summary>
/// No member has an explicit value, so each one's integer is its declaration order from 0, and
/// inserting a member shifts the numbers of all later ones.
/// </summary>
public enum LevelElementType
{
	Brick,
	Key,
	Exit,
	Coin,
	Thorns,
	FallingBrick,
	IceBrick,
	ThornsDynamic,
	Timer,
	Springboard,
	Teleport,
	HotBrick,
	Fiery,
	Roller,
	MovingBrick,
	Laser,
	LaserButton,
	Pill,
};

public enum ElementsAroundType
{
	Bottom,
	BottomForward,
	BottomForwardNext,
	BottomLeft,
	BottomRight,
	Forward,
	ForwardNext,
	ForwardDoubleNext,
	Up,
	UpForward,
	UpForwardNext,
	Center,
};
