/*
 * Sets up the main menu: it builds the scene base, starts the music manager and shows the main
 * menu state. Click handlers move between the main, choose-world and choose-level states or load a
 * level. On Android and in the editor, Escape steps back one state, closes a popup, or opens the
 * exit popup from the main state.
 */
using UnityEngine;


public class SceneMainMenu : SceneBase
{
	private MenuController menuController;

	void Start()
	{
		initialize(gameObject, this);
		// Music is started here; the manager persists, so later menu loads reuse the same object.
		MusicManager.getManager().initialize();

		menuController = MenuController.create();
		menuController.showStateMain();
		
		initializeEnd();
	}


	public MenuController getMenuController()
	{
		return menuController;
	}
	
	
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android || 
			Application.platform == RuntimePlatform.OSXEditor || 
			Application.platform == RuntimePlatform.WindowsEditor)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape does nothing while a new scene is loading.
				if (!isLoadingNewScene())
				{
					if (getPopupManager().isPopupShown())
					{
						// An open exit popup is left as it is; Escape closes any other popup.
						if (!getPopupManager().isPopupShown(PopupType.Exit))
						{
							onPopupButtonReturnClick();
						}
					}
					else if (menuController.getState() == MenuStateType.Main)
					{
						getPopupManager().showPopup(PopupType.Exit);
					}
					else if (menuController.getState() == MenuStateType.ChooseWorld)
					{
						onChooseWorldBackClick();
					}
					else if (menuController.getState() == MenuStateType.ChooseLevel)
					{
						onChooseLevelBackClick();
					}
				}
			}
		}
	}


	public void onPlayClick()
	{
		// false here and true in onChooseLevelBackClick are the only difference between entering
		// the world list from the main menu and returning to it from the level list.
		menuController.showStateChooseWorld(false);
	}

	public void onWorldClick(int world)
	{
		menuController.showStateChooseLevel(world);
	}
	
	public void onLevelClick(int world, int level)
	{
		loadGameLevel(world, level);
	}

	public void onChooseWorldBackClick()
	{
		menuController.showStateMain();
	}

	public void onChooseLevelBackClick()
	{
		menuController.showStateChooseWorld(true);
	}
}
