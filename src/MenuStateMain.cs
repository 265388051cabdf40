using UnityEngine;

public class MenuStateMain : MenuStateBase {

    private Canvas mainMenuCanvas;

    /// <summary>
    /// Create menu state instance.
    /// </summary>
    /// <returns>The state.</returns>
    public static MenuStateMain getState(GameObject gameObject) {
        MenuStateMain menuState = gameObject.AddComponent<MenuStateMain>();
        return menuState;
    }

    /// <summary>
    /// Show state.
    /// </summary>
    /// <param name="animated">If set to <c>true</c> animated.</param>
    public override void show(bool animated) {
        // Needs MainMenuCanvas with a ButtonPlay child; the click assumes the current scene class
        // is a SceneMainMenu.
        mainMenuCanvas = CanvasBase.getSceneCanvas("MainMenuCanvas");

        CanvasBase.addDelegateToButton(mainMenuCanvas.gameObject, "ButtonPlay", delegate {
            ((SceneMainMenu)(SceneBase.getCurrentSceneClass())).onPlayClick();
        });
    }

    /// <summary>
    /// Hide state.
    /// </summary>
    /// <param name="animated">If set to <c>true</c> animated.</param>
    public override void hide(bool animated) {
        // Destroys the canvas, so showing this state again looks the canvas up anew.
        Object.Destroy(mainMenuCanvas.gameObject);
    }

}
