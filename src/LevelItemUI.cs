/*
 * Turns a level-item object into a numbered button for one level of one world. getLevelItemUI
 * attaches and initializes the component. setItemParams then labels the button, routes its click
 * to the main-menu scene, shows a locked overlay when the level scene cannot be loaded, and lights
 * up to three star images from the saved star count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelItemUI : BaseItemUI {

    /// <summary>
    /// Create UI level item.
    /// </summary>
    /// <returns>The level item U.</returns>
    /// <param name="itemGameObject">Item game object.</param>
    public static LevelItemUI getLevelItemUI(GameObject itemGameObject) {
        // initialize caches the RectTransform that the inherited position and size accessors read,
        // so it must run before any of them are called.
        LevelItemUI levelItemUI = itemGameObject.AddComponent<LevelItemUI>();
        levelItemUI.initialize();
        return levelItemUI;
    }

    public override void initialize() {
        base.initialize();
    }

    public void setItemParams(int worldNumber, int levelNumber) {
        gameObject.name = "LevelItem" + levelNumber;

        GameObject btnGameObject = getChild("Button");

        CanvasBase.setButtonText(btnGameObject, levelNumber.ToString());
        // The delegate captures this item's world and level numbers; the current scene class must
        // be a SceneMainMenu, or the cast throws when the button is clicked.
        CanvasBase.addDelegateToButton(btnGameObject, delegate {
            ((SceneMainMenu)(SceneBase.getCurrentSceneClass())).onLevelClick(worldNumber, levelNumber);
        });

        string levelSceneName = SceneBase.getLevelSceneName(worldNumber, levelNumber);
        GameObject levelImage = getChild("ImageOff");
        // A loadable level scene gets its ImageOff overlay removed for good; an unloadable one
        // gets the overlay's Image switched on instead.
        if (Application.CanStreamedLevelBeLoaded(levelSceneName)) {
            Object.Destroy(levelImage);
        } else {
            levelImage.GetComponent<Image>().enabled = true;
        }

        int levelStarsCount = GameSettings.GetStarsForLevel(worldNumber, levelNumber);

        // Star id is lit once the saved count reaches it: a count of 2 lights stars 1 and 2 and
        // leaves star 3 off, a count of 0 or less lights none, and a count above 3 lights all
        // three.
        for (int id = 1; id <= 3; id++) {
            if (levelStarsCount < id) {
                setLevelStarEnabled(id, false);
            } else {
                setLevelStarEnabled(id, true);
            }
        }
    }

    /// <summary>
    /// Sets the level star enabled.
    /// </summary>
    /// <param name="starNumber">Star number from 1 to 3.</param>
    /// <param name="enabled">If set to <c>true</c> enabled.</param>
    private void setLevelStarEnabled(int starNumber, bool enabled) {
        GameObject levelStarImage = getChild("ImageStar" + starNumber);
        levelStarImage.GetComponent<Image>().enabled = enabled;
    }
}
