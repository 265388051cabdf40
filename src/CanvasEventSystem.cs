/*
 * Creates the canvas EventSystem by instantiating its prefab, naming it, and adding this
 * component.
 */
using UnityEngine;


public class CanvasEventSystem : MonoBehaviour
{
	public static CanvasEventSystem getCanvasEventSystem()
	{
		GameObject cesGO = Instantiate(ResourcesBase.load("Prefabs/Canvas/EventSystem")) as GameObject;
		cesGO.name = "EventSystem";

		CanvasEventSystem ces = cesGO.AddComponent<CanvasEventSystem>();
		ces.initialize();

		return ces;
	}


	/// <summary>
	/// Currently does nothing, but getCanvasEventSystem always calls it after AddComponent.
	/// </summary>
	private void initialize()
	{

	}
}
