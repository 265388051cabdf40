/*
 * Drives a level-select panel with three pages that slide horizontally. OpenChooseLevelPanel sets
 * up each LevelButton for the chosen world. It then jumps the LevelsHolder to the page of the last
 * played level or the newest open level and highlights that page. The arrow handlers start a
 * SmoothMove coroutine that slides the holder one page width. SetCurrentPointer shows the current
 * page by scaling the pointers, toggles the arrows and moves UI selection through MainMenu.
 * isPagesMoving is shared by the arrows, the coroutine and OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChooseLevel : MonoBehaviour
{
	/// <summary>
	/// Kept between 1 and 3 and in step with the holder: page n sits at StartLevelHolderPos.x -
	/// (n-1)*moveDistance.
	/// </summary>
	private int currentPage = 1;

	/// <summary>
	/// The current page's pointer is drawn at full scale and the other two at 0.75.
	/// </summary>
	private float defaultPointerScale = 0.75f;
	private float currentPointerScale = 1f;

	public List<LevelButton> LevelButtons;

	public Text TextLevelName;

	public Button ButtonLeft;
	public Button ButtonRight;

	public Image PagePointer1;
	public Image PagePointer2;
	public Image PagePointer3;


	public GameObject LevelsHolder;

	private float movingTime = 0.5f;
	private float inverseMovingTime;
	/// <summary>
	/// One page width in the holder's local units; page offsets and slide speed are both built from
	/// it.
	/// </summary>
	private float moveDistance = 2000f;
	private Vector3 StartLevelHolderPos;

	private bool isPagesMoving = false;

	public void Awake()
	{
		// With movingTime 0.5 this is 2, so SmoothMove advances 2000*2 = 4000 units a second and a
		// one-page slide takes about 0.5 s.
		inverseMovingTime = 1 / movingTime;
		// Cached once so later page positions are measured from the first page, not from wherever
		// a slide left the holder.
		StartLevelHolderPos = LevelsHolder.transform.localPosition;
	}

	public void OpenChooseLevelPanel(int world)
	{
		// On the first opening, activation runs Awake before the lines below, so
		// StartLevelHolderPos is set before it is used.
		gameObject.SetActive(true);
		Debug.Log("Open worlds: " + GameSettings.OpenWorlds + "\nOpen levels: " + GameSettings.OpenLevels);
		string worldStr = Localisation.GetString("World");
		TextLevelName.text = worldStr + " " + world.ToString();

		// Button i gets level i+1, so the list must be ordered by level, and its length sets how
		// many levels a world shows.
		for (int i = 0; i < LevelButtons.Count; i++)
		{
			int level = i+1;
			LevelButtons[i].SetupLevelButton(world, level);
		}

		// Pages hold levels 1-10, 11-20 and 21-31. The level number indexes LevelButtons; open level
		// 31 (the last world finished) selects the last button. Above 31, the holder stays where it was.
		if(GameSettings.cameFromLevel)
		{
			if(GameSettings.lastPlayedLevel <= 10)
			{
				LevelsHolder.transform.localPosition = new Vector3(StartLevelHolderPos.x, StartLevelHolderPos.y, StartLevelHolderPos.z);
				currentPage = 1;
				// Example: lastPlayedLevel 15 puts the holder at -2000 from the start, sets page 2
				// and selects LevelButtons[14].
				SetCurrentPointer(currentPage, LevelButtons[GameSettings.lastPlayedLevel-1].gameObject);
			}
			else if(GameSettings.lastPlayedLevel <=20)
			{
				LevelsHolder.transform.localPosition = new Vector3(StartLevelHolderPos.x - moveDistance, StartLevelHolderPos.y, StartLevelHolderPos.z);
				currentPage = 2;
				SetCurrentPointer(currentPage, LevelButtons[GameSettings.lastPlayedLevel-1].gameObject);
			}
			else if(GameSettings.lastPlayedLevel <= 31)
			{
				LevelsHolder.transform.localPosition = new Vector3(StartLevelHolderPos.x - 2*moveDistance, StartLevelHolderPos.y, StartLevelHolderPos.z);
				currentPage = 3;
				SetCurrentPointer(currentPage, LevelButtons[GameSettings.lastPlayedLevel-1].gameObject);
			}
		}
		else
		{
			// Only the world currently in progress opens on the page of its newest open level.
			if(world == GameSettings.OpenWorlds)
			{
				if(GameSettings.OpenLevels <= 10)
				{
					LevelsHolder.transform.localPosition = new Vector3(StartLevelHolderPos.x, StartLevelHolderPos.y, StartLevelHolderPos.z);
					currentPage = 1;
				}
				else if(GameSettings.OpenLevels <=20)
				{
					LevelsHolder.transform.localPosition = new Vector3(StartLevelHolderPos.x - moveDistance, StartLevelHolderPos.y, StartLevelHolderPos.z);
					currentPage = 2;
				}
				else if(GameSettings.OpenLevels <= 31)
				{
					LevelsHolder.transform.localPosition = new Vector3(StartLevelHolderPos.x - 2*moveDistance, StartLevelHolderPos.y, StartLevelHolderPos.z);
					currentPage = 3;
				}
				// Mathf.Min keeps the index inside the list; with 31 buttons and OpenLevels 35,
				// LevelButtons[30] is selected.
				SetCurrentPointer(currentPage, LevelButtons[Mathf.Min(GameSettings.OpenLevels, LevelButtons.Count) - 1].gameObject);
			}
			else
			{
				// Any other world opens on page 3, and the null selection puts focus on the left
				// arrow.
				LevelsHolder.transform.localPosition = new Vector3(StartLevelHolderPos.x - 2*moveDistance, StartLevelHolderPos.y, StartLevelHolderPos.z);
				currentPage = 3;
				SetCurrentPointer(currentPage, null);
			}
		}
	}

	public void OnLeftButton()
	{
		// Ignoring presses during a slide keeps currentPage in step with the holder's position.
		if(isPagesMoving) return;
		MovePagesLeft();
	}

	public void OnRigthButton()
	{
		if(isPagesMoving) return;
		MovePagesRight();
	}

	private void MovePagesLeft()
	{
		if(currentPage == 1) return;
		// A left move is a positive x delta, because later pages lie at more negative x. The page
		// counter and pointer change at once, while the holder is still moving.
		StartCoroutine(SmoothMove(moveDistance));
		currentPage--;
		SetCurrentPointer(currentPage, null);
	}

	private void MovePagesRight()
	{
		if(currentPage == 3) return;
		StartCoroutine(SmoothMove(-moveDistance));
		currentPage++;
		SetCurrentPointer(currentPage, null);
	}

	private IEnumerator SmoothMove(float xDelta)
	{
		isPagesMoving = true;
		// The target comes from the current position, so a slide begun mid-motion would stop off
		// the page grid; the isPagesMoving guard stops that happening.
		Vector3 endPoint = new Vector3(LevelsHolder.transform.localPosition.x + xDelta, LevelsHolder.transform.localPosition.y, LevelsHolder.transform.localPosition.z);
		float sqrRemainingDistance = (LevelsHolder.transform.localPosition - endPoint).sqrMagnitude;
		// MoveTowards returns the target exactly once the step covers the remaining gap, so the
		// distance reaches zero and the loop ends.
		while(sqrRemainingDistance > float.Epsilon)
		{
			Vector3 newPosition = Vector3.MoveTowards(LevelsHolder.transform.localPosition, endPoint, this.moveDistance * Time.deltaTime * inverseMovingTime);
			LevelsHolder.transform.localPosition = newPosition;
			sqrRemainingDistance = (LevelsHolder.transform.localPosition - endPoint).sqrMagnitude;
			yield return null;
		}
		isPagesMoving = false;
		yield break;
	}

	/// <summary>
	/// Closing the panel stops a slide, so its block on the arrow buttons ends with it.
	/// </summary>
	private void OnDisable()
	{
		isPagesMoving = false;
	}

	/// <summary>
	/// Only pages 1 to 3 are handled; any other number changes nothing. With no level given, page 1
	/// selects the right arrow and page 3 the left one, since the other arrow is disabled there.
	/// </summary>
	private void SetCurrentPointer(int currentPointer, GameObject lvlToSelect)
	{
		Vector3 currentPointerVec = Vector3.one*currentPointerScale;
		Vector3 defaultPointerVec = Vector3.one*defaultPointerScale;
		switch(currentPointer)
		{
		case 1:
			PagePointer1.transform.localScale = currentPointerVec;
			PagePointer2.transform.localScale = defaultPointerVec;
			PagePointer3.transform.localScale = defaultPointerVec;
			ButtonLeft.interactable = false;
			ButtonRight.interactable = true;
			if(lvlToSelect)
			{
				MainMenu.SetSelectedGameObject(lvlToSelect);
			}
			else
			{
				MainMenu.SetSelectedGameObject(ButtonRight.gameObject);
			}
			break;
		case 2:
			PagePointer1.transform.localScale = defaultPointerVec;
			PagePointer2.transform.localScale = currentPointerVec;
			PagePointer3.transform.localScale = defaultPointerVec;
			ButtonLeft.interactable = true;
			ButtonRight.interactable = true;
			// On the middle page, a null level leaves the current selection unchanged.
			if(lvlToSelect)
			{
				MainMenu.SetSelectedGameObject(lvlToSelect);
			}
			break;
		case 3:
			PagePointer1.transform.localScale = defaultPointerVec;
			PagePointer2.transform.localScale = defaultPointerVec;
			PagePointer3.transform.localScale = currentPointerVec;
			ButtonLeft.interactable = true;
			ButtonRight.interactable = false;
			if(lvlToSelect)
			{
				MainMenu.SetSelectedGameObject(lvlToSelect);
			}
			else
			{
				MainMenu.SetSelectedGameObject(ButtonLeft.gameObject);
			}
			break;
		}
	}
}
