/*
 * Pause popup that binds four buttons, Retry, View Level, Main Menu and Back, to handlers on the
 * current scene cast to SceneGame.
 */
using UnityEngine.Events;

public class PopupPause: PopupBase
{
	public override void initializeBase(int popupNumber)
	{
		_type = PopupType.Pause;
		_name = "PopupPause";

		base.initializeBase(popupNumber);

		// Retry here calls onPopupButtonReloadClick, while the level-completed and level-failed
		// popups call onPopupButtonRetryClick.
		addDelegateToButton("ButtonRetry", delegate ()
		                    {
			((SceneGame)SceneBase.getCurrentSceneClass()).onPopupButtonReloadClick();
		});

		addDelegateToButton("ButtonViewLevel", delegate ()
		                    {
			((SceneGame)SceneBase.getCurrentSceneClass()).onPopupButtonViewLevelClick();
		});

		addDelegateToButton("ButtonMainMenu", delegate ()
		                    {
			((SceneGame)SceneBase.getCurrentSceneClass()).onPopupButtonMainMenuClick();
		});

		addDelegateToButton("ButtonBack", delegate ()
		                    {
			((SceneGame)SceneBase.getCurrentSceneClass()).onPopupButtonReturnClick();
		});
	}
}
