/*
 * Builds the level chooser as a 10 by 3 grid of buttons. The LevelItem1 template in the
 * ChooseLevelCanvas scroll view is cloned for each level. getState adds the component and stores
 * the world number, and show then finds the canvas, wires the back button, sizes the scroll
 * content and places and configures each level item. hide destroys the whole canvas, so show must
 * have run before it.
 */
using UnityEngine;

public class MenuStateChooseLevel : MenuStateBase {
    public const int LEVELS_IN_BLOCK_X = 10;
    public const int LEVELS_IN_BLOCK_Y = 3;
    public const int LEVELS_COUNT = 30;

    private Canvas chooseLevelCanvas;
    private int _worldNumber;

    /// <summary>
    /// Create menu state instance.
    /// </summary>
    /// <returns>The state.</returns>
    public static MenuStateChooseLevel getState(GameObject gameObject, int worldNumber) {
        MenuStateChooseLevel menuState = gameObject.AddComponent<MenuStateChooseLevel>();
        menuState.initialize(worldNumber);
        return menuState;
    }

    /// <summary>
    /// Initialize menu scene state.
    /// </summary>
    public void initialize(int worldNumber) {
        _worldNumber = worldNumber;
    }

    /// <summary>
    /// Show state.
    /// </summary>
    /// <param name="animated">If set to <c>true</c> animated.</param>
    public override void show(bool animated) {
        chooseLevelCanvas = CanvasBase.getSceneCanvas("ChooseLevelCanvas");

        CanvasBase.addDelegateToButton(chooseLevelCanvas.gameObject, "ButtonBack", delegate {
            ((SceneMainMenu)(SceneBase.getCurrentSceneClass())).onChooseLevelBackClick();
        });

        GameObject panelObject = chooseLevelCanvas.gameObject.transform.Find("ScrollView").gameObject;

        GameObject contentObject = panelObject.transform.Find("Content").gameObject;

        GameObject levelItem1Object = contentObject.transform.Find("LevelItem1").gameObject;
        // The template becomes level 1 and is the size reference for every other item.
        LevelItemUI levelItem1UI = LevelItemUI.getLevelItemUI(levelItem1Object);

        RectTransform canvasRectTransform = chooseLevelCanvas.gameObject.GetComponent<RectTransform>();
        RectTransform contentRectTransform = contentObject.GetComponent<RectTransform>();

        float levelItemRectWidth = levelItem1UI.getSize().x;
        float levelItemRectHeight = levelItem1UI.getSize().y;
        float viewPortWidth = canvasRectTransform.sizeDelta.x;

        // If ten items are narrower than the canvas, the content takes the canvas width and items
        // spread evenly. For example, a 1200 canvas with 100-wide items gives a padding of 120,
        // with level 1 at x 60. Otherwise the content is ten items wide and shifted by half the
        // excess. For example, a 800 canvas with 100-wide items gives content 1000, an offset of
        // 100 and a padding of 100.
        bool itemsFitInViewPort = false;
        if (levelItemRectWidth * LEVELS_IN_BLOCK_X < viewPortWidth) {
            itemsFitInViewPort = true;
            contentRectTransform.sizeDelta = new Vector2(viewPortWidth, 0);
        } else {
            contentRectTransform.sizeDelta = new Vector2(levelItemRectWidth * LEVELS_IN_BLOCK_X, 0);
            contentRectTransform.anchoredPosition = new Vector2((levelItemRectWidth * LEVELS_IN_BLOCK_X - viewPortWidth)/2, 0);
        }

        float padding;
        if (itemsFitInViewPort) {
            padding = viewPortWidth / LEVELS_IN_BLOCK_X;
        } else {
            padding = levelItemRectWidth;
        }

        for (int y = 1; y <= LEVELS_IN_BLOCK_Y; y++) {
            for (int x = 1; x <= LEVELS_IN_BLOCK_X; x++) {

                // Numbers run row by row, so y 2 and x 3 give level 13, and y 3 and x 10 give
                // level 30.
                int levelNumber = (y - 1) * LEVELS_IN_BLOCK_X + x;
                LevelItemUI levelItemUI;

                if (levelNumber == 1) {
                    levelItemUI = levelItem1UI;
                    levelItemUI.setPosition(new Vector2(padding / 2, -levelItemRectHeight / 2));
                } else {
                    // Level 1 is always placed first, so each clone starts from the template's
                    // already-set position. It is then shifted by padding per column and by one
                    // item height per row. For level 13 that is padding/2 + 2 × padding across and
                    // −1.5 × height down.
                    GameObject levelItemObject = Instantiate(levelItem1Object);
                    levelItemObject.transform.SetParent(contentObject.transform);
                    levelItemUI = LevelItemUI.getLevelItemUI(levelItemObject);
                    Vector2 levelItemSize = levelItemUI.getSize();
                    levelItemUI.setSize(new Vector2(levelItemSize.x, 0));
                    Vector2 positionOfLevelItem = levelItemUI.getPosition();
                    positionOfLevelItem.x += padding * (x - 1);
                    positionOfLevelItem.y -= levelItemRectHeight * (y - 1);
                    levelItemUI.setPosition(positionOfLevelItem);
                }
                levelItemUI.setItemParams(_worldNumber, levelNumber);
            }
        }

    }

    /// <summary>
    /// Hide state.
    /// </summary>
    /// <param name="animated">If set to <c>true</c> animated.</param>
    public override void hide(bool animated) {
        // Destroying the canvas removes the template and all clones at once.
        Object.Destroy(chooseLevelCanvas.gameObject);
    }

}
