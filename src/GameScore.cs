/*
 * Score counter component on a HUD text object. getGameScore adds the component and initializes
 * it. Each addScore adds 1 and refreshes the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScore : MonoBehaviour
{

	private int score;
    private Text scoreText;

    public static GameScore getGameScore(GameObject gameScoreGO)
    {
        GameScore gameScore = gameScoreGO.AddComponent<GameScore>();
        gameScore.initialize();
        return gameScore;
    }

    public void initialize()
    {
        // initialize must run before any other call, because every update writes through
        // scoreText.
        scoreText = this.gameObject.GetComponent<Text>();
        refreshHudScore();
    }

	public void resetScore()
	{
		score = 0;
		scoreText.text = score.ToString();
	}
		
	public void addScore()
	{
		int scoreBonusAddition = 1;
		score += scoreBonusAddition;
		refreshHudScore ();
	}

	public int getScore()
	{
		return score;
	}

	private void refreshHudScore()
	{
		scoreText.text = score.ToString();
	}
}
