using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WorldItemUI : BaseItemUI {

    /// <summary>
    /// Create UI world item.
    /// </summary>
    /// <returns>The world item U.</returns>
    /// <param name="itemGameObject">Item game object.</param>
    public static WorldItemUI getWorldItemUI(GameObject itemGameObject) {
        // Adds a new component on each call, so call it once per item object.
        WorldItemUI worldItemUI = itemGameObject.AddComponent<WorldItemUI>();
        worldItemUI.initialize();
        return worldItemUI;
    }

    public override void initialize() {
        base.initialize();
    }

    /// <summary>
    /// Set world item parameters.
    /// </summary>
    /// <param name="worldNumber">World number.</param>
    public void setItemParams(int worldNumber) {
        gameObject.name = "WorldItem" + worldNumber;

        GameObject btnGameObject = getChild("Button");

        // The label is the localised "World" string, a space and the number.
        CanvasBase.setButtonText(btnGameObject, Localisation.GetString("World") + " " + worldNumber);
        // The delegate captures this item's world number. It assumes the current scene class is a
        // SceneMainMenu.
        CanvasBase.addDelegateToButton(btnGameObject, delegate {
            ((SceneMainMenu) (SceneBase.getCurrentSceneClass())).onWorldClick(worldNumber);
        });
    }

}
