/*
 * Gray loading popup with no buttons; SceneBase shows it while a new scene loads.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PopupLoadingGray: PopupBase
{
	public override void initializeBase(int popupNumber)
	{
		_type = PopupType.LoadingGray;
		_name = "PopupLoadingGray";
		
		base.initializeBase(popupNumber);
	}
}
