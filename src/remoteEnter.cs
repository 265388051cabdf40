/*
 * Lets the Return key press a button: each frame, if this object's Button is interactable, Return
 * was released and the event system has this object selected, the button's onClick runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class remoteEnter : MonoBehaviour 
{
	private Button btn;
	private EventSystem eventSystem;
	
	// Use this for initialization
	void Start () 
	{
		btn = GetComponent<Button>();
		eventSystem = EventSystem.current;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (btn) 
		{
			if(btn.interactable)
			{
				if(Input.GetKeyUp(KeyCode.Return))
				{
					if(eventSystem.currentSelectedGameObject == gameObject)
					{
						btn.onClick.Invoke();
					}
				}
			}
		}
	}
}
