using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameCompleteMenu : MonoBehaviour
{
	public GameObject Loading;

	public Image LoadingProgress;

	private string mainMenuSceneName = "MainMenu";

	public GameObject Elements;

	public void OnOkButton()
	{
		Elements.SetActive(false);
		Loading.SetActive(true);
		StartCoroutine(LoadLevel(mainMenuSceneName));
	}

	IEnumerator LoadLevel(string name)
	{
		// The Application loads the Scene in the background as the current Scene runs.
		AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);

		// Wait until the asynchronous scene fully loads
		while (!ao.isDone)
		{
			// Scene loading progress stops at 0.9 until activation, so dividing by 0.9 fills the
			// bar from 0 to 1.
			LoadingProgress.transform.localScale = new Vector3(ao.progress / 0.9f, 1f, 1f);
			yield return null;
		}
	}
}
