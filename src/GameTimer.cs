/*
 * Countdown timer on a HUD text object. getGameTimer adds the component and initializes it with
 * the level time in seconds. Update subtracts frame time while neither the global TimeController
 * pause nor the timer's own pause is set. The text shows whole seconds in TimeBase's MS format.
 * Once time drops below zero, the timer notifies the current SceneGame once, until resetTimer
 * clears timeEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour
{

	private int _levelTime;
    private Text timerText;

	private float life;
	private int timeGame;
	private bool pause;
	private bool timeEnd;
    private bool initialized;

    public static GameTimer getGameTimer(int levelTime, GameObject gameTimerGO)
    {
        GameTimer gameTimer = gameTimerGO.AddComponent<GameTimer>();
        gameTimer.initialize(levelTime);
        return gameTimer;
    }

    public void initialize(int levelTime)
    {
        _levelTime = levelTime;
        life = _levelTime;

        timerText = this.gameObject.GetComponent<Text>();
		timerText.text = TimeBase.timeToText((int)life, TimeBase.TimeFormat.MS);

        initialized = true;
    }

	public void resetTimer()
	{
		life = _levelTime;
		timeGame = 0;
		timeEnd = false;
		pause = false;
	}

	public float getTime()
	{
		// life can dip slightly below zero before Update notices, so negative values are reported
		// as 0.
		if (life >= 0)
		{
			return life;
		}
		return 0;
	}

	public void addTime(float time)
    {
        life += time;
    }

    public void setPause(bool value)
    {
        pause = value;
    }

	public void stopTimer()
	{
		pause = true;
		timeEnd = true;
	}

	private void Update()
    {
		if (initialized && !TimeController.getPause()	&& !pause)
		{
			if (life >= 0)
			{
				life -= Time.deltaTime; 
				// Rewrites the text only when the truncated second changes: 59.98 and 59.01 both
				// give 59, so only the first of them redraws.
				if ((int)life != timeGame)
				{
					timeGame = (int)life;
					timerText.text = TimeBase.timeToText(timeGame, TimeBase.TimeFormat.MS);
				}
			}
			else
			{
				if (!timeEnd)
				{
					timeEnd = true;

					SceneGame scene = SceneBase.getCurrentSceneClass() as SceneGame;
					scene.onGameTimeEnd();
				}
			}
		}
    }
}
