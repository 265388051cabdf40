/*
 * When enabled, logs the object's name and, if the object has an interactable Button, makes it the
 * menu's selected object through MainMenu.SetSelectedGameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventsForButtons : MonoBehaviour {

	public void OnEnable() {
		SelectMe();
	}
	
	public void SelectMe() {
		Debug.Log("SelectMe: " + gameObject.name);
		Button button = gameObject.GetComponent<Button>();
		if(button && button.interactable) {
			MainMenu.SetSelectedGameObject(gameObject);
		}
	}
}
