/*
 * Level-failed popup that binds Retry and Main Menu to the current scene cast to SceneGame and
 * fills two texts with localised strings: a fixed heading and a reason chosen by FailType.
 */
using UnityEngine;
using UnityEngine.Events;

public class PopupLevelFailed: PopupBase
{
	public enum FailType
	{
		FallFromLevel,
		Captured,
		HotFail,
		TimeEnd
	}

	public void initialize(int popupNumber, FailType type)
	{
		_type = PopupType.LevelFailed;
		_name = "PopupLevelFailed";

		base.initializeBase(popupNumber);

		addDelegateToButton("ButtonRetry", delegate ()
		                    {
			((SceneGame)SceneBase.getCurrentSceneClass()).onPopupButtonRetryClick();
		});

		addDelegateToButton("ButtonMainMenu", delegate ()
		                    {
			((SceneGame)SceneBase.getCurrentSceneClass()).onPopupButtonMainMenuClick();
		});

		setCanvasText("TextLevelFailed", Localisation.GetString("LevelFailed"));
		setCanvasText("TextFailType", getFailTypeText(type));
	}

	private string getFailTypeText(FailType type)
	{
		// The enum member's name is the localisation key, so TimeEnd looks up "TimeEnd"; renaming
		// a member changes the key it uses.
		return Localisation.GetString(type.ToString());
	}
}
