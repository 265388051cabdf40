using UnityEngine;

public enum SceneType
{
	MainMenu,
	Game,
	Tutorial
}

/// <summary>
/// Each popup class sets one of these as its _type before base initialisation.
/// </summary>
public enum PopupType
{
	Pause,
	Exit,
	LevelFailed,
	LevelCompleted,
	LoadingGray
}

public enum AudioType
{
	ButtonClick,
	RocketExplosion,
	RocketSkullExplosion,
	NewRecord,
	Boom,
	VoiceHoohohohoo,
	VoiceWheee,
	VoiceWoohooo,
	VoiceYeah,
	VoiceYehoo,
}

public enum GameAnimationType
{
	Move,
	Jump,
	Fall,
	RotateBall,
	BirdFly,
	OnThornsTouch,
	IceSkating,
	Teleportation,
	HotFail,
	Captured
}

public enum GameTouchType
{
	RotateLeft,
	RotateRight,
	MoveForward,
	JumpForward,
	LookAround,
	ViewLevel,
	/// <summary>
	/// None comes last, so adding a touch type before it keeps the existing values unchanged.
	/// </summary>
	None
}

public enum UIGroupType
{
	Base,
	ViewLevel
}

/// <summary>
/// TextBase.getPrefabName handles only Arial, so a new member also needs a prefab case there.
/// </summary>
public enum TextType
{
	Arial,
}
