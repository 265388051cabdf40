/*
 * Sets up the in-game HUD: finds the game canvas and the world-view canvas by name, wires the
 * pause and back buttons to the current SceneGame, and switches which canvas is shown. Timer, keys
 * and score components are attached on request to the HUD presenter's text objects. They are
 * handed out through getters, which return null until the matching initialize call has run.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    private Canvas gameCanvas;
    
    private GameHUDPanelPresenter gameHUDPanelPresenter;
    
    private Canvas viewWorldCanvas;

    private GameTimer gameTimer;
    private GameScore gameScore;
    private GameKeys gameKeys;

    public static GameUI getGameUI(GameObject gameUIGO)
    {
        GameUI gameUI = gameUIGO.AddComponent<GameUI>();
        gameUI.initialize();
        return gameUI;
    }

    public void initialize()
    {
        // The lambdas below capture this instance, so clicks go to the scene that was current when
        // initialize ran.
        SceneGame sceneGame = SceneBase.getCurrentSceneClass() as SceneGame;

        gameCanvas = CanvasBase.getSceneCanvas("GameCanvas");
        // Outside keyboard mode the canvas switches to camera space; in keyboard mode its render
        // mode is left as found.
        if (!GameTouchController.keyboardEnabled)
			gameCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        
        gameHUDPanelPresenter = gameCanvas.GetComponentInChildren<GameHUDPanelPresenter>();
        // The pause button must carry an OnButtonClickAnimation; its click event forwards to the
        // scene.
        gameHUDPanelPresenter.PauseButton.gameObject.GetComponent<OnButtonClickAnimation>().OnClickEvent.AddListener(() => 
        {
            sceneGame.onPauseClick();
        });
        
        viewWorldCanvas = CanvasBase.getSceneCanvas("ViewWorldCanvas");
        CanvasBase.addDelegateToButton(viewWorldCanvas.gameObject, "ButtonBack", () => 
        {
            sceneGame.onViewLevelReturnClick();
        });

        // Starts with the HUD shown and the level-view canvas hidden.
        showUIGroup(UIGroupType.Base);
    }
    
	public void initializeTimer (int levelTime)
	{
        GameObject timerGO = gameHUDPanelPresenter.TimerText.gameObject;
        gameTimer = GameTimer.getGameTimer(levelTime, timerGO);
	}
	
	/// <summary>
	/// Timer, keys and score attach to the HUD's text objects, so initialize must run first.
	/// </summary>
	public void initializeKeys (int keysCount)
	{
        GameObject keysGO = gameHUDPanelPresenter.KeysText.gameObject;
		gameKeys = GameKeys.getGameKeys(keysCount, keysGO);
	}
	
	public void initializeScore ()
	{
        GameObject scoreGO = gameHUDPanelPresenter.ScoreText.gameObject;
        gameScore = GameScore.getGameScore(scoreGO);
	}

	public GameTimer getGameTimer()
	{
		return gameTimer;
	}

	public GameKeys getGameKeys()
	{
		return gameKeys;
	}

	public GameScore getGameScore()
	{
		return gameScore;
	}

    public void showUIGroup(UIGroupType type)
    {
        // Other group types match no case and change nothing.
        switch (type)
        {
            case UIGroupType.Base:
                {
                    this.gameCanvas.gameObject.SetActive(true);
                    this.viewWorldCanvas.gameObject.SetActive(false);
                    break;
                }
            case UIGroupType.ViewLevel:
                {
                	gameCanvas.gameObject.SetActive(false);
                    viewWorldCanvas.gameObject.SetActive(true);
                    break;
                }
        }
    }
}
