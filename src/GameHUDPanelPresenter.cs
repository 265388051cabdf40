/*
 * Holds the in-game HUD widgets and hides the on-screen control buttons while keyboard input is
 * enabled, checking when the panel is enabled and on each GameTouchController.OnKeyboardStart
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHUDPanelPresenter : MonoBehaviour
{
	public Text KeysText;
	public Text ScoreText;
	public Text TimerText;
	public Button PauseButton;
	public Button RotateLeftButton;
	public Button RotateRightButton;
	public Button MoveForwardButton;
	public Button JumpForwardButton;
	
	void OnEnable ()
	{
		ToggleUIButtons();
		GameTouchController.OnKeyboardStart += ToggleUIButtons;
	}

	void OnDisable()
	{
		// Unsubscribing here stops the static event from calling into a disabled panel.
		GameTouchController.OnKeyboardStart -= ToggleUIButtons;
	}

	void ToggleUIButtons()
	{
		// Toggles the parent of RotateLeftButton, so every button under that parent is shown or
		// hidden together.
		RotateLeftButton.transform.parent.gameObject.SetActive(!GameTouchController.keyboardEnabled);
	}
}
