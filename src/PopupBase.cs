using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of the popups. Each popup sets _type and _name before initializeBase, which shows the
/// canvas of that name from Prefabs/Canvas/Popups in front of the UI camera; a higher popupNumber
/// lies nearer the camera, above the popups under it.
/// </summary>
public class PopupBase : MonoBehaviour
{
	public PopupType _type;
	public string _name;
	public GameObject popupCanvasGO;

	public virtual void initializeBase(int popupNumber)
	{
		popupCanvasGO = Instantiate(ResourcesBase.load("Prefabs/Canvas/Popups/" + _name) as GameObject);
		popupCanvasGO.name = _name;
		Canvas canvas = popupCanvasGO.GetComponent<Canvas>();
		canvas.worldCamera = SceneBase.getCurrentSceneClass().getUIManager().getUICamera().getCamera();
		canvas.planeDistance = 100 - popupNumber;
	}

	public PopupType getPopupType()
	{
		return _type;
	}

	public void addDelegateToButton(string buttonName, UnityAction call)
	{
		CanvasBase.addDelegateToButton(popupCanvasGO, buttonName, call);
	}

	public void setCanvasText(string canvasTextName, string text)
	{
		CanvasBase.setCanvasText(popupCanvasGO, canvasTextName, text);
	}

	public void destroyPopup()
	{
		Destroy(popupCanvasGO);
		Destroy(gameObject);
	}
}
