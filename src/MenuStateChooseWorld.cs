/*
 * Builds the world chooser as a single row of three buttons by cloning the WorldItem1 template in
 * the ChooseWorldCanvas scroll view. getState adds the component and stores whether to restore the
 * scroll. show sizes the content, places and configures each world item. hide records the scroll
 * offset in a static field and destroys the canvas, so the next state instance can restore where
 * the player left off.
 */
using UnityEngine;

public class MenuStateChooseWorld : MenuStateBase {
    public const int WORLDS_COUNT = 3;

    private Canvas chooseWorldCanvas;
    private RectTransform contentRectTransform;
    /// <summary>
    /// Being static, this value outlives each state component and each destroyed canvas, so it is
    /// shared by every instance.
    /// </summary>
    public static Vector2 lastScrollPosition = Vector2.zero;
    private bool _showLastScrollPosition;

    /// <summary>
    /// Create menu state instance.
    /// </summary>
    /// <returns>The state.</returns>
    /// <param name="gameObject">Game object.</param>
    /// <param name="showLastScrollPosition">Show last scroll position.</param>
    public static MenuStateChooseWorld getState(GameObject gameObject, bool showLastScrollPosition) {
        MenuStateChooseWorld menuState = gameObject.AddComponent<MenuStateChooseWorld>();
        menuState.initialize(showLastScrollPosition);
        return menuState;
    }

    /// <summary>
    /// Initialize menu scene state.
    /// </summary>
    public void initialize(bool showLastScrollPosition) {
        _showLastScrollPosition = showLastScrollPosition;
    }

    /// <summary>
    /// Show state.
    /// </summary>
    /// <param name="animated">If set to <c>true</c> animated.</param>
    public override void show(bool animated) {
        chooseWorldCanvas = CanvasBase.getSceneCanvas("ChooseWorldCanvas");

        CanvasBase.addDelegateToButton(chooseWorldCanvas.gameObject, "ButtonBack", delegate {
            ((SceneMainMenu)(SceneBase.getCurrentSceneClass())).onChooseWorldBackClick();
        });

        GameObject panelObject = chooseWorldCanvas.gameObject.transform.Find("ScrollView").gameObject;

        GameObject contentObject = panelObject.transform.Find("Content").gameObject;

        GameObject worldItem1GameObject = contentObject.transform.Find("WorldItem1").gameObject;
        WorldItemUI worldItem1UI = WorldItemUI.getWorldItemUI(worldItem1GameObject);

        RectTransform canvasRectTransform = chooseWorldCanvas.gameObject.GetComponent<RectTransform>();
        contentRectTransform = contentObject.GetComponent<RectTransform>();

        bool itemsFitInViewPort = false;
        float itemRectWidth = worldItem1UI.getSize().x;
        float viewPortWidth = canvasRectTransform.sizeDelta.x;

        // If three items fit, the content spans the canvas. For example, a 1200 canvas with
        // 300-wide items gives a padding of 400, with items at x 200, 600 and 1000. If not, the
        // content is three items wide and centred. For example, an 800 canvas gives content 900
        // and an offset of 50.
        if (itemRectWidth * WORLDS_COUNT < viewPortWidth) {
            itemsFitInViewPort = true;
            contentRectTransform.sizeDelta = new Vector2(viewPortWidth, 0);
        } else {
            contentRectTransform.sizeDelta = new Vector2(itemRectWidth * WORLDS_COUNT, 0);
            contentRectTransform.anchoredPosition = new Vector2((itemRectWidth * WORLDS_COUNT - viewPortWidth)/2, 0);
        }

        // A restored offset replaces the centring offset set just above.
        if (_showLastScrollPosition) {
            contentRectTransform.anchoredPosition = lastScrollPosition;
        }

        float padding;
        if (itemsFitInViewPort) {
            padding = viewPortWidth / WORLDS_COUNT;
        } else {
            padding = itemRectWidth;
        }

        for (int i = 1; i <= WORLDS_COUNT; i++) {

            int worldNumber = i;
            WorldItemUI worldItemUI;

            if (i == 1) {
                worldItemUI = worldItem1UI;
                worldItemUI.setPosition(new Vector2(padding/2, 0));
            } else {
                GameObject worldItemGameObject = Instantiate(worldItem1GameObject);
                worldItemGameObject.transform.SetParent(contentObject.transform);
                worldItemUI = WorldItemUI.getWorldItemUI(worldItemGameObject);
                worldItemUI.setSize(new Vector2(worldItem1UI.getSize().x, 0));
                // Clones are placed from world 1's position, which is set on the first pass, so
                // world i lands at padding/2 + padding × (i − 1), with y fixed at 0.
                worldItemUI.setPosition(new Vector2(worldItem1UI.getPosition().x + padding * (i - 1), 0));
            }
            worldItemUI.setItemParams(worldNumber);
        }

    }

    /// <summary>
    /// Hide state.
    /// </summary>
    /// <param name="animated">If set to <c>true</c> animated.</param>
    public override void hide(bool animated) {
        // The offset must be read before the canvas is destroyed; show must have run first so the
        // transform is set.
        lastScrollPosition = contentRectTransform.anchoredPosition;
        contentRectTransform = null;
        Object.Destroy(chooseWorldCanvas.gameObject);
    }
}
