/*
 * Turns mouse, touch and keyboard input into a current GameTouchType plus start and current hit
 * points, which other code polls through the getters. With on-screen buttons, a press raycasts
 * from the UI camera and locks onto the hit button's name and finger. The controller tracks that
 * pointer while it is held and releases when the pointer ends or leaves the button. Arrow, space
 * and return keys set the same types while held, if no pointer is active. The static
 * keyboardEnabled flag switches modes, fires OnKeyboardStart on each switch and hides
 * ButtonsAction while the keyboard is in use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//TouchPhase: http://docs.unity3d.com/ScriptReference/TouchPhase.html

public class GameTouchController : MonoBehaviour
{
	public delegate void OnKeyboardStartHandler ();
	public static event OnKeyboardStartHandler OnKeyboardStart;

	/// <summary>
	/// Static, so it is shared by every controller and is read by GameUI. Any checked key or the
	/// down arrow sets it, and a left mouse press clears it.
	/// </summary>
	public static bool keyboardEnabled = false;
	/// <summary>
	/// When false, keys are not polled; pointer input still works.
	/// </summary>
	public static bool controllable = true;
    
	/// <summary>
	/// Filled only when button control is on; onButtonTouchDown iterates it and is only reached in
	/// that mode.
	/// </summary>
	private List<GameTouchButton> buttons;
	private Ray ray;
    private RaycastHit hit;
	private int touchFingerID; // индекс Pointer-a (нажатой кнопки)
	private string touchButtonName; // Последняя нажатая кнопка
    private GameTouchType touchType = GameTouchType.None;
	/// <summary>
	/// True while a pointer holds a button; while it is true, keyboard polling is skipped.
	/// </summary>
	private bool touchNow;
	private KeyCode keyboardButton;
	/// <summary>
	/// Only one key is tracked at a time, and other keys are ignored until it is released.
	/// </summary>
	private bool keyboardTouch;
    private bool initialized;
    private Vector3 touchPositionStart;
    private Vector3 touchPositionNow;
    private Camera uiCamera;

    /// <summary>
    /// Looked up by name each frame until found, then toggled each frame.
    /// </summary>
    private GameObject ButtonsAction;

    /// <summary>
    /// Returns an existing controller on the object unchanged, so initialize runs once per object.
    /// </summary>
    public static GameTouchController getGameTouchController(GameObject controllerGO)
    {
        GameTouchController controller = controllerGO.GetComponent<GameTouchController>();
        if (controller)
        {
            return controller;
        }
        controller = controllerGO.AddComponent<GameTouchController>();
        controller.initialize();
        return controller;
    }

    public void initialize()
    {
        // The current scene's UI manager and UI camera must already exist.
        uiCamera = SceneBase.getCurrentSceneClass().getUIManager().getUICamera().getCamera();

		if (MainParams.isGameControlWithButtons())
		{
			buttons = new List<GameTouchButton>();
            buttons.Add(GameTouchButton.getButton(GameTouchType.RotateLeft));
            buttons.Add(GameTouchButton.getButton(GameTouchType.RotateRight));
            buttons.Add(GameTouchButton.getButton(GameTouchType.JumpForward));
            buttons.Add(GameTouchButton.getButton(GameTouchType.MoveForward));
            buttons.Add(GameTouchButton.getButton(GameTouchType.LookAround));
            buttons.Add(GameTouchButton.getButton(GameTouchType.ViewLevel));
        }
        
        initialized = true;
    }

	public GameTouchType getGameTouchType()
    {
        return touchType;
    }

	public Vector3 getTouchPositionStart()
    {
        return touchPositionStart;
    }

	public Vector3 getTouchPositionNow()
    {
        return touchPositionNow;
    }

	/// <summary>
	/// Start minus current: a drag from x 2 to x 5 gives -3.
	/// </summary>
	public float getTouchDeltaX()
    {
        return touchPositionStart.x - touchPositionNow.x;
    }

	public float getTouchDeltaZ()
    {
        return touchPositionStart.z - touchPositionNow.z;
    }

	private void Update()
	{
		if (ButtonsAction)
			ButtonsAction.SetActive (!keyboardEnabled);
		else
			ButtonsAction = GameObject.Find ("ButtonsAction");

		// A left click leaves keyboard mode and the down arrow enters it. Both notify subscribers,
		// and the down arrow is not mapped to any touch type.
		if (keyboardEnabled && Input.GetMouseButtonDown (0))
		{
			keyboardEnabled = false;
			if (OnKeyboardStart != null)
				OnKeyboardStart();
		}
		if (!keyboardEnabled && Input.GetKeyDown(KeyCode.DownArrow))
		{
			keyboardEnabled = true;
			if (OnKeyboardStart != null)
				OnKeyboardStart();     
		}

        if (initialized)
        {
			// While paused, input is still read during the level view.
			if (!TimeController.getPause() || GameMainController.isViewLevelNow())
            {
				if (MainParams.isGameControlWithButtons())
				{
					if (MainParams.isMultiTouchOn())
					{
						//тач: http://docs.unity3d.com/ScriptReference/Input-touchCount.html
						//touch phase - http://docs.unity3d.com/ScriptReference/TouchPhase.html
						//= touch could start on one finger, move on another finger, and end on another finger
						int fingersCount = Input.touchCount;
						if (fingersCount > 0)
						{
							foreach (Touch touch in Input.touches)
							{
								// A new press starts only when no button is held, so a single
								// finger owns the controls. This raycast only tests for a hit;
								// onButtonTouchDown casts the same ray again to find the button.
								if (touchButtonName == null && touch.phase == TouchPhase.Began)
								{
									ray = uiCamera.ScreenPointToRay(touch.position);
									bool found = Physics.Raycast(ray, out hit, 1000);
									if (found)
									{
										touchFingerID = touch.fingerId;
										onButtonTouchDown();
									}
								}
								else
								{
									//для мульти-тач
									if (touchFingerID == touch.fingerId)
									{
										// Ending or cancelling the owning finger releases the
										// button.
										if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
										{
											if (touchButtonName != null)
											{
												onButtonTouchUp();
												continue;
											}
										}
									}
									// Moved frames re-raycast through onButtonTouch, which
									// releases the button if the finger has slid off it;
									// stationary frames are not rechecked.
									if (touchFingerID == touch.fingerId && touch.phase == TouchPhase.Moved && touchButtonName != null)
									{
										onButtonTouch();
									}
								}
							}
						}
					}
					else
					{
						// Mouse input is ignored while a key is held.
						if (!keyboardTouch)
						{
							if (Input.GetMouseButtonDown(0))
							{
								//http://docs.unity3d.com/ScriptReference/Camera.ScreenPointToRay.html
								ray = uiCamera.ScreenPointToRay(Input.mousePosition);
								onButtonTouchDown();
							}
							else if (Input.GetMouseButtonUp(0))
							{
								onButtonTouchUp();
							}

							// Also runs in the frame of the press, so the position updates or the
							// button releases at once.
							if (touchNow)
								onButtonTouch();
						}
					}
				}

				// Keys are polled only when no pointer holds a button and control is allowed.
				if (!touchNow && controllable)
				{
					checkKeyCode(KeyCode.UpArrow);
					checkKeyCode(KeyCode.LeftArrow);
					checkKeyCode(KeyCode.RightArrow);

					checkKeyCode(KeyCode.Space);

					checkKeyCode(KeyCode.Return);

					// (KeyCode)10 is checked alongside Return and is mapped to jump as well.
					checkKeyCode((KeyCode)10);
				}
            }
        }
    }

	//https://docs.unity3d.com/ScriptReference/Physics.Raycast.html
	private void onButtonTouchDown()
    {
        //сброс ранее сохранённой кнопки 
        touchButtonName = null;

		// Casts up to 1000 units. A hit counts only if it is tagged as a game button and named
		// like a created button; then the type, the name and the hit point are recorded, the point
		// as both start and current position.
		bool found = Physics.Raycast(ray, out hit, 1000);
        if (found)
        {
			if (hit.collider.tag.Equals(GameTouchButton.BUTTON_TAG))
			{
				foreach (GameTouchButton button in buttons)
				{
					if (button.getName().Equals (hit.collider.name))
					{
						touchNow = true;
						touchType = button.getTouchType ();
						touchButtonName = button.getName ();

						touchPositionStart = hit.point;
						touchPositionNow = touchPositionStart;
					}
				}
			}
        }
	}

	/// <summary>
	/// Re-aims the ray from the owning finger or the mouse. If that finger is no longer in the
	/// touch list, the previous ray is reused.
	/// </summary>
	private void onButtonTouch()
    {
		if (MainParams.isMultiTouchOn())
		{
			int fingersCount = Input.touchCount;
			if (fingersCount > 0)
			{
				foreach (Touch touch in Input.touches)
				{
					if (touch.fingerId == touchFingerID)
					{
						ray = uiCamera.ScreenPointToRay(touch.position);
					}
				}
			}
		}
		else
		{
			ray = uiCamera.ScreenPointToRay(Input.mousePosition);
		}
		
		bool found = Physics.Raycast(ray, out hit, 1000);
		if (found)
		{
			// For the full-screen types any hit keeps the drag going. Arrow buttons release as
			// soon as the pointer leaves them. A missed raycast releases either kind.
			if (touchType == GameTouchType.LookAround || touchType == GameTouchType.ViewLevel)
			{
				touchPositionNow = hit.point;
			}
			else
			{
				if (hit.collider.tag.Equals(GameTouchButton.BUTTON_TAG))
				{
					if (touchButtonName.Equals(hit.collider.name))
					{
						touchPositionNow = hit.point;
					}
					else
					{
						onButtonTouchUp();
					}
				}
				else
				{
					onButtonTouchUp();
				}
			}
		}
		else
		{
			onButtonTouchUp();
		}
    }

    /// <summary>
    /// Clears the held state but keeps the start and current positions.
    /// </summary>
    private void onButtonTouchUp()
    {
        touchNow = false;
        touchType = GameTouchType.None;
        touchButtonName = null;
    }

    /// <summary>
    /// A press claims the single keyboard slot and sets the type. Only the claimed key's release
    /// clears it, so a second key pressed meanwhile is ignored.
    /// </summary>
    private void checkKeyCode(KeyCode code)
    {
        if (!keyboardTouch)
        {
			if (Input.GetKeyDown(code))
            {
				// Any checked key switches into keyboard mode and notifies subscribers once.
				if (!keyboardEnabled)
				{
					keyboardEnabled = true;
					if (OnKeyboardStart != null)
						OnKeyboardStart();
				}

				if (code == KeyCode.Space )

				{
					touchType = GameTouchType.JumpForward;
				}
				else if (code == KeyCode.Return)
				{
					touchType = GameTouchType.JumpForward;
				}
				else if (code == (KeyCode)10)
				{
					touchType = GameTouchType.JumpForward;
				}
				else if (code == KeyCode.UpArrow)
				{
					touchType = GameTouchType.MoveForward;
				}
				else if (code == KeyCode.LeftArrow)
				{
					touchType = GameTouchType.RotateLeft;
				}
				else if (code == KeyCode.RightArrow)
				{
					touchType = GameTouchType.RotateRight;
				}

				keyboardTouch = true;
				keyboardButton = code;
            }
        }
        else
        {
            if (code == keyboardButton)
            {
                // Held no more, even if it was let go while input was not read (pause).
                if (!Input.GetKey(code))
                {
                    touchType = GameTouchType.None;

                    keyboardTouch = false;
                    keyboardButton = KeyCode.None;
                }
            }
        }
    }
}
