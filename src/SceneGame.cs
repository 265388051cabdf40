/*
 * Runs a gameplay level. On Start it needs a LevelParams component on the same object to build the
 * GameMainController, and otherwise logs an error and stops before initializeEnd. Level outcomes
 * from the game code come in through the on... methods, which end the game and show the matching
 * popup. Popup button handlers and the Escape key reload, continue, return to the menu or switch
 * to the view-level UI, using TimeController to pause and resume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneGame : SceneBase
{
	private GameMainController gameController;
	private LevelParams levelParams;

	void Start()
	{
		initialize(gameObject, this);

		levelParams = gameObject.GetComponent<LevelParams>();

		if (levelParams == null)
		{
			SLog.logError("Game not created! Level \"" + Application.loadedLevelName + "\" don't have LevelParams in SceneGame!");
			return;
		}

		gameController = GameMainController.getGameController(levelParams);

		initializeEnd();
	}


	public GameMainController getGameController()
	{
		return gameController;
	}


	void Update()
	{
		if (Application.platform == RuntimePlatform.Android || 
			Application.platform == RuntimePlatform.OSXEditor || 
			Application.platform == RuntimePlatform.WindowsEditor)
		{
			// Escape is ignored while touch control is off, for example while a tutorial is shown.
			if (Input.GetKeyDown(KeyCode.Escape) && GameTouchController.controllable)
			{
				// The checks run in this order: view mode first, then the failed popup, then the
				// pause popup, then no popup at all (which pauses).
				if (gameController.isViewLevel())
				{
					onViewLevelReturnClick();
				}
				else if (getPopupManager().isPopupShown(PopupType.LevelFailed))
				{
					onPopupButtonMainMenuClick();
				}
				else if (getPopupManager().isPopupShown(PopupType.Pause))
				{
					onPopupButtonReturnClick();
				}
				else if (!getPopupManager().isPopupShown())
				{
					onPauseClick();
				}
				else
				{
					SLog.log("SceneGame Input.GetKey(KeyCode.Escape): unknown stage!");
				}
			}
		}
	}


	public void onLevelCompleted(int starsCount)
	{
		gameController.setGameEnd();
		getPopupManager().showPopupLevelCompleted(starsCount);
	}

	public void onBallFallFromLevel()
	{
		gameController.setGameEnd();
		getPopupManager().showPopupLevelFailed(PopupLevelFailed.FailType.FallFromLevel);
	}

	/// <summary>
	/// Unlike the other outcomes, these two show the failed popup without calling setGameEnd.
	/// </summary>
	public void onHotFail()
	{
		getPopupManager().showPopupLevelFailed(PopupLevelFailed.FailType.HotFail);
	}

	public void onCaptured()
	{
		getPopupManager().showPopupLevelFailed(PopupLevelFailed.FailType.Captured);
	}

	public void onGameTimeEnd()
	{
		gameController.setGameEnd();
		getPopupManager().showPopupLevelFailed(PopupLevelFailed.FailType.TimeEnd);
	}


	public void onPauseClick()
	{
		getPopupManager().showPopup(PopupType.Pause);
		TimeController.setPause(true);
	}

	public override void onPopupButtonReturnClick()
	{
		base.onPopupButtonReturnClick();
		TimeController.setPause(false);
	}

	public void onPopupButtonMainMenuClick()
	{
		// These values are written before loading the menu, so the menu scene can read which level
		// was just played.
		GameSettings.cameFromLevel = true;
		GameSettings.lastPlayedWorld = levelParams.getWorld();
		GameSettings.lastPlayedLevel = levelParams.getLevel();
		loadScene(SceneType.MainMenu);
	}

	public void onPopupButtonRetryClick()
	{
		onPopupButtonReloadClick();
	}

	public void onPopupButtonReloadClick()
	{
		reloadScene();
	}

	public void onPopupButtonContinueClick()
	{
		bool isLoadNextLevel = true;

		int nextWorld = levelParams.getWorld();
		int nextLevel = levelParams.getLevel() + 1;

		print("World: " + nextWorld + ", level: " + nextLevel);

		// World 3 level 30 completed gives 3 and 31 here, which loads the GameComplete scene.
		if (nextWorld == 3 && nextLevel == 31)
		{
			SceneManager.LoadScene("GameComplete");
			
			return;
		}

		// Past level 30, or when no scene is built for the next level, the player goes to the
		// menu's worlds panel instead; for example world 1 level 30 gives level 31 and goes to the
		// menu.
		if (nextLevel > 30 || 
		    !Application.CanStreamedLevelBeLoaded(SceneBase.getLevelSceneName(nextWorld, nextLevel)))
		{
			isLoadNextLevel = false;
		}

		if (isLoadNextLevel)
		{
			loadGameLevel(nextWorld, nextLevel);
		}
		else
		{
			GameSettings.showWorldsPanel = true;
			loadScene(SceneType.MainMenu);
		}
	}

	public void onPopupButtonViewLevelClick()
	{
		// The return handler here also turns pause off, so pause is set again after switching to
		// the view-level UI group.
		onPopupButtonReturnClick();
		getUIManager().getUICamera().showUIGroup(UIGroupType.ViewLevel);
		TimeController.setPause(true);
		gameController.onViewLevelStart();
	}

	public void onViewLevelReturnClick()
	{
		getUIManager().getUICamera().showUIGroup(UIGroupType.Base);
		TimeController.setPause(false);
		gameController.onViewLevelEnd();
	}
}
