/*
 * Exit-confirmation popup: sets its type and name before base setup, then wires Yes to the current
 * scene's onPopupExitYesClick, which in SceneBase quits the application, and No to
 * onPopupButtonReturnClick.
 */
using UnityEngine.Events;

public class PopupExit: PopupBase
{
	public override void initializeBase(int popupNumber)
	{
		_type = PopupType.Exit;
		_name = "PopupExit";
		
		base.initializeBase(popupNumber);
		
		addDelegateToButton("ButtonExitYes", delegate ()
		                    {
			SceneBase.getCurrentSceneClass().onPopupExitYesClick();
		});
		
		addDelegateToButton("ButtonExitNo", delegate ()
		                    {
			SceneBase.getCurrentSceneClass().onPopupButtonReturnClick();
		});
	}
}
