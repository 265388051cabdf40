/*
 * Static helpers for UI canvases: build a scene canvas from a prefab and wire it to the current
 * scene's UI camera, attach click listeners to buttons, and set Text contents found by child name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CanvasBase : MonoBehaviour 
{
	public static Canvas getSceneCanvas(string sceneCanvasName)
	{
		GameObject go = Instantiate(ResourcesBase.load("Prefabs/Canvas/Scenes/" + sceneCanvasName) as GameObject);
		go.name = sceneCanvasName;
		// The canvas starts at scale zero, so it is not visible until its scale is changed.
		go.transform.localScale = Vector3.zero;
		Canvas canvas = go.GetComponent<Canvas>();
		canvas.planeDistance = 500;
		// This needs the current scene class and its UI manager to exist already, so call it after
		// the scene has been initialised.
		canvas.worldCamera = SceneBase.getCurrentSceneClass().getUIManager().getUICamera().getCamera();

		return canvas;
	}

	public static void addDelegateToButton(GameObject canvasGO, string buttonName, UnityAction call)
	{
		// transform.Find looks only at direct children by name (or a slash path); a missing name
		// gives null and the .gameObject access then throws.
		GameObject buttonGO = canvasGO.transform.Find(buttonName).gameObject;
		Button button = buttonGO.GetComponent<Button>();
		button.onClick.AddListener(call);
	}

	public static void addDelegateToButton(GameObject buttonGO, UnityAction call)
	{
		Button button = buttonGO.GetComponent<Button>();
		button.onClick.AddListener(call);
	}


	public static void setCanvasText(GameObject canvasGO, string canvasTextName, string text)
	{
		GameObject textGO = canvasGO.transform.Find(canvasTextName).gameObject;
		Text textComponent = textGO.GetComponent<Text>();
		textComponent.text = text;
	}
	
	public static void setButtonText(GameObject buttonGO, string text)
	{
		// The button must have a child named "Text" holding a Text component.
		GameObject textGO = buttonGO.transform.Find("Text").gameObject;
		Text textComponent = textGO.GetComponent<Text>();
		textComponent.text = text;
	}
}
