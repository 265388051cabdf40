using UnityEngine;
using System.Collections;

/// <summary>
/// On launch, resets RateShown, counts the launch in PlayerPrefs, enables multi-touch and keeps the
/// screen awake. After 2 seconds it loads the scene at build index 1.
/// </summary>
public class Loading : MonoBehaviour
{
	private float lifeTime = 2f;
	private int menuSceneIndex = 1;
	// Use this for initialization
	void Start()
	{
		PlayerPrefs.SetInt("RateShown", 0);
		int launchCount = PlayerPrefs.GetInt("LaunchCount", 0);
		PlayerPrefs.SetInt("LaunchCount", launchCount + 1);


		Input.multiTouchEnabled = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		StartCoroutine(loadMainMenu());
	}

	IEnumerator loadMainMenu()
	{
		yield return new WaitForSeconds(lifeTime);
		UnityEngine.SceneManagement.SceneManager.LoadScene(menuSceneIndex);
	}
}
