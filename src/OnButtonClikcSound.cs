/*
 * Plays the shared button-click sound whenever this object's Button is clicked; needs
 * SoundController.instance to exist at click time.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnButtonClikcSound : MonoBehaviour
{
	private Button button;
	
	void Start()
	{
		button = GetComponent<Button>();

		if (button != null)
		{
			button.onClick.AddListener(onButtonClickSound);
		}
	}

	private void onButtonClickSound()
	{
		SoundController.instance.PlayButtonClick();
	}
}
