using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps exactly one menu state component on its own GameObject. Each show destroys the previous
/// state before creating the next one.
/// </summary>
public class MenuController : MonoBehaviour {

	private MenuStateBase menuState; // Current menu state.
	private MenuStateType menuStateType;
	/// <summary>
	/// Never assigned in this class, so it stays false.
	/// </summary>
	private bool isAnimationEnabled; // Is animation enabled?

	/// <summary>
	/// Create menu controller.
	/// </summary>
	/// <returns>The create.</returns>
	public static MenuController create() {
		// Create game object with default menu controller...
		GameObject gameObject = new GameObject("MainMenuController");
		// Create MainMenuController component...
		MenuController menuController = gameObject.AddComponent<MenuController>();
		return menuController;
	}

	/// <summary>
	/// Get current menu state.
	/// </summary>
	/// <returns>The state.</returns>
	public MenuStateType getState() {
		return menuStateType;
	}



	/**
	 * Show menu state.
	 */
	public void showStateMain() {
		// The old state is hidden first so its canvas is gone before the new one is looked up; the
		// type is recorded only after show returns.
		hidePreviousState();
		menuState = MenuStateMain.getState(gameObject);
		menuState.show(isAnimationEnabled);
		menuStateType = MenuStateType.Main;
	}

	/**
	 * Show menu state.
	 */
	public void showStateChooseWorld(bool showLastScrollPosition) {
		hidePreviousState();
		menuState = MenuStateChooseWorld.getState(gameObject, showLastScrollPosition);
		menuState.show(isAnimationEnabled);
		menuStateType = MenuStateType.ChooseWorld;
	}



	/**
	 * Show menu state.
	 */
	public void showStateChooseLevel(int worldNumber) {
		hidePreviousState();
		menuState = MenuStateChooseLevel.getState(gameObject, worldNumber);
		menuState.show(isAnimationEnabled);
		menuStateType = MenuStateType.ChooseLevel;
	}

	/**
	 * Hide previous menu state.
	 */
	private void hidePreviousState() {
		// Nulling the field makes a repeated call a no-op.
		if (menuState != null) {
			menuState.hide(isAnimationEnabled);
			menuState.destroyState();
			menuState = null;
		}
	}

}
