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

/// <summary>
/// Base of every scene's start class. initialize makes it the current scene class and gives it its
/// own UIManager; the popups and menus reach the scene through getCurrentSceneClass.
/// </summary>
public class SceneBase : MonoBehaviour
{
	private static SceneBase currentSceneClass;

	private UIManager uiManager;
	private bool loadingNewScene;

	public static SceneBase getCurrentSceneClass()
	{
		return currentSceneClass;
	}

	/// <summary>
	/// Scene name of a level, as LevelParams parses it: world 1 level 5 gives "world1_level5".
	/// </summary>
	public static string getLevelSceneName(int world, int level)
	{
		return "world" + world + "_level" + level;
	}

	public void initialize(GameObject sceneGO, SceneBase sceneClass)
	{
		currentSceneClass = sceneClass;
		uiManager = UIManager.getUIManager();
	}

	/// <summary>
	/// A scene left from the pause popup keeps time stopped, so time runs again once the new scene
	/// is set up.
	/// </summary>
	public void initializeEnd()
	{
		TimeController.setPause(false);
	}

	public UIManager getUIManager()
	{
		return uiManager;
	}

	public PopupManager getPopupManager()
	{
		return uiManager.getPopupManager();
	}

	public bool isLoadingNewScene()
	{
		return loadingNewScene;
	}

	public void loadGameLevel(int world, int level)
	{
		loadSceneByName(getLevelSceneName(world, level));
	}

	public void loadScene(SceneType type)
	{
		loadSceneByName(type.ToString());
	}

	public void reloadScene()
	{
		loadSceneByName(Application.loadedLevelName);
	}

	/// <summary>
	/// The gray loading popup covers the scene until the next one replaces it.
	/// </summary>
	private void loadSceneByName(string sceneName)
	{
		loadingNewScene = true;
		getPopupManager().showPopup(PopupType.LoadingGray);
		Application.LoadLevel(sceneName);
	}

	public virtual void onPopupButtonReturnClick()
	{
		getPopupManager().hidePopup();
	}

	public virtual void onPopupExitYesClick()
	{
		Application.Quit();
	}
}
