/*
 * Creates each popup as a child of the manager's object and pushes it onto the list before it
 * builds its canvas, so the list count it gets also orders the canvases. Level-completed and
 * level-failed popups use their own initialize with extra arguments.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the shown popups as a stack: a new popup opens above the others, and hidePopup closes the
/// top one, the one that is shown.
/// </summary>
public class PopupManager : MonoBehaviour
{
	private List<PopupBase> popups = new List<PopupBase>();

	public static PopupManager getPopupManager(GameObject popupManagerGO)
	{
		return popupManagerGO.AddComponent<PopupManager>();
	}

	public void showPopup(PopupType type)
	{
		PopupBase popup = null;

		if (type == PopupType.Pause)
		{
			popup = createPopup<PopupPause>();
		}
		else if (type == PopupType.Exit)
		{
			popup = createPopup<PopupExit>();
		}
		else if (type == PopupType.LoadingGray)
		{
			popup = createPopup<PopupLoadingGray>();
		}
		else
		{
			SLog.logError("PopupManager.showPopup(): popup " + type + " needs its own show method");
			// Returns before anything is created, so the list stays unchanged.
			return;
		}

		// The count already includes this popup: the first gets 1, a plane distance of 99, and the
		// second gets 98, nearer the camera.
		popup.initializeBase(popups.Count);
	}

	public void showPopupLevelCompleted(int starsCount)
	{
		PopupLevelCompleted popup = createPopup<PopupLevelCompleted>();
		popup.initialize(popups.Count);
		popup.SetStars(starsCount);
	}

	public void showPopupLevelFailed(PopupLevelFailed.FailType failType)
	{
		PopupLevelFailed popup = createPopup<PopupLevelFailed>();
		popup.initialize(popups.Count, failType);
		SoundController.instance.PlayLevelFailed();
	}

	private T createPopup<T>() where T : PopupBase
	{
		GameObject popupGO = new GameObject(typeof(T).Name);
		popupGO.transform.SetParent(transform);
		T popup = popupGO.AddComponent<T>();
		popups.Add(popup);
		return popup;
	}

	public bool isPopupShown()
	{
		return popups.Count > 0;
	}

	public bool isPopupShown(PopupType type)
	{
		// Only the top popup is checked, so the same type lower in the stack gives false.
		return isPopupShown() && popups[popups.Count - 1].getPopupType() == type;
	}

	public void hidePopup()
	{
		if (isPopupShown())
		{
			popups[popups.Count - 1].destroyPopup();
			popups.RemoveAt(popups.Count - 1);
		}
	}
}
