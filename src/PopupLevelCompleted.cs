/*
 * Level-completed popup: initialize tags the popup, runs base setup and binds Continue, Retry and
 * Main Menu to handlers on the current scene cast to SceneGame; SetStars then shows as many of the
 * three star images as were earned.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PopupLevelCompleted: PopupBase
{
	public void initialize(int popupNumber)
	{
		_type = PopupType.LevelCompleted;
		_name = "PopupLevelCompleted";

		base.initializeBase(popupNumber);

		addDelegateToButton("ButtonContinue", delegate ()
		                    {
			((SceneGame)SceneBase.getCurrentSceneClass()).onPopupButtonContinueClick();
		});

		addDelegateToButton("ButtonRetry", delegate ()
		                    {
			((SceneGame)SceneBase.getCurrentSceneClass()).onPopupButtonRetryClick();
		});

		addDelegateToButton("ButtonMainMenu", delegate ()
		                    {
			((SceneGame)SceneBase.getCurrentSceneClass()).onPopupButtonMainMenuClick();
		});
	}

	public void SetStars(int starsCount)
	{
		// Each star turns on once starsCount reaches its number: 2 lights ImageStar1 and
		// ImageStar2 and hides ImageStar3; 0 or less hides all three, and more than 3 shows all
		// three.
		for (int i = 1; i <= 3; i++) 
		{
			if (starsCount < i) 
			{
				setLevelStarEnabled(i, false);
			}
			else
			{
				setLevelStarEnabled(i, true);
			}
		}
	}
		
	private void setLevelStarEnabled(int starNumber, bool enabled) 
	{
		// Finds the star as a direct child of popupCanvasGO named ImageStar1 to ImageStar3.
		GameObject star = popupCanvasGO.transform.Find ("ImageStar" + starNumber.ToString()).gameObject;
		star.GetComponent<Image>().enabled = enabled;
	}
}
