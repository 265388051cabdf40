/*
 * First scene of the game: it turns on multitouch, keeps the screen awake, shows a localised
 * loading text and then moves to the MainMenu scene. With resource loading on, Update preloads one
 * cached resource path per frame, so 120 paths take 120 frames. Otherwise it waits about one
 * second of game time before loading the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneLoading : SceneBase
{
	private List<string> list;

	private int counter = 0;
	private int listCount = 0;

	private float life = 1f;

	void Start()
	{
		Input.multiTouchEnabled = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 

		// Runs before initialize, so whatever it sets up is ready before the UI manager and canvas
		// are built.
		ResourcesCodeCreator.resourcesCodeCreate();

		initialize(gameObject, this);

		Canvas loadingCanvas = CanvasBase.getSceneCanvas("LoadingCanvas");
		loadingCanvas.worldCamera =  getUIManager().getUICamera().getCamera();
		CanvasBase.setCanvasText(loadingCanvas.gameObject, "Text", Localisation.GetString("Loading") + "...");

		if (MainParams.isLoadResourcesOn())
		{
			list = ResourcesFileList.getCachedList();
			listCount = list.Count;
		}
	}


	void Update()
	{
		if (MainParams.isLoadResourcesOn())
		{
			if (counter < listCount)
			{
				string path = list[counter];
				ResourcesBase.load(path, true);
				counter++;
			}
			else
			{
				list = null;
				loadMainMenu();
			}
		}
		else
		{
			life -= Time.deltaTime;

			// life starts at 1, so the menu loads in the first frame after about one second has
			// passed.
			if (life < 0)
			{
				loadMainMenu();
			}
		}
	}


	public void loadMainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
}
