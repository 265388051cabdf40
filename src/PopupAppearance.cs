/*
 * Slides a popup into view: Appear activates ElementsToActivate and starts a coroutine that moves
 * every MovingElements object down by speed each frame until distance is used up, making buttons
 * interactable and selecting them as they move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupAppearance: MonoBehaviour
{
	public List<GameObject> MovingElements;
	public List<GameObject> ElementsToActivate;
	public bool appearOnStart = true;
	private float speed = 30F;
	private float distance = 650F;

	private void Start () 
	{
		if (appearOnStart)
		{
			Appear ();
		}
	}

	public void Appear()
	{
		foreach (GameObject element in ElementsToActivate)
		{
			element.SetActive (true);
		}
		StartCoroutine (moveElementsDown ());
	}
	
	private IEnumerator moveElementsDown()
	{
		// With distance 650 and speed 30 the loop runs 22 frames and moves each element 660 units
		// down; distance is never reset, so a second Appear call moves nothing.
		while (distance > 0)
		{
			distance -= speed;
			foreach (GameObject element in MovingElements)
			{
				element.transform.localPosition = new Vector3 (element.transform.localPosition.x, element.transform.localPosition.y - speed, element.transform.localPosition.z);
				if (element.GetComponent<Button>()) 
				{
					element.GetComponent<Button>().interactable = true;
				}
				if (element.GetComponent<EventsForButtons>()) 
				{
					element.GetComponent<EventsForButtons>().SelectMe ();
				}
			}
			yield return null;
		}
	}
}
