/*
 * Builds the per-scene UI stack: a UIManager component that creates the UI camera, a popup manager
 * on the same GameObject and a canvas event system, then exposes them through getters.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static string uiManagerName = "UIManager";
	
	private UICamera uiCamera;
	private PopupManager popupManager;
	private CanvasEventSystem eventSystem;
	
	
	public static UIManager getUIManager()
	{
		GameObject uiManagerGO = new GameObject(uiManagerName);
		return getUIManager(uiManagerGO);
	}
	
	public static UIManager getUIManager(GameObject uiManagerGO)
	{
		UIManager uiManager = uiManagerGO.AddComponent<UIManager>();
		uiManager.initialize();

		return uiManager;
	}

	private void initialize()
	{
		uiCamera = UICamera.getUICamera();
		// The popup manager is attached to this manager's own GameObject, not to a separate one.
		popupManager = PopupManager.getPopupManager(gameObject);
		eventSystem = CanvasEventSystem.getCanvasEventSystem();
	}


	public UICamera getUICamera()
	{
		return uiCamera;
	}
	
	public PopupManager getPopupManager()
	{
		return popupManager;
	}
	
	public CanvasEventSystem getEventSystem()
	{
		return eventSystem;
	}
}
