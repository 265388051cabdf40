/*
 * Creates a full-screen plane named after the touch type and tagged as a game button. It then
 * destroys the plane's MeshRenderer, so the plane still takes raycasts without being drawn.
 */
using UnityEngine;

public class GameTouchButtonClear : GameTouchButton
{
    public static GameTouchButton getButtonClear (GameTouchType type, Vector3 position)
    {
        Vector2 screen = DeviceResolution.getScreenInWorldPixels();
        GameObject go = PlaneBase.createPlane ("GameButton_" + type.ToString(),
            null, screen.x, screen.y, position, UIBase.getBaseRotation(), true);
        
        go.tag = BUTTON_TAG;
        // Adds the base GameTouchButton component, not this subclass.
        GameTouchButton button = go.AddComponent<GameTouchButton>();
        button.initialize(type);
        
        MeshRenderer renderer = go.GetComponent<MeshRenderer>();
        Destroy(renderer);
        return button;
    }
}
