/*
 * Plays a button's Animation on click and fires OnClickEvent 0.2 seconds later, ignoring clicks
 * while the animation's default clip is still playing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;

public class OnButtonClickAnimation : MonoBehaviour
{
	public UnityEvent OnClickEvent;

	private Animation anim;
	
	void Start()
	{
		anim = GetComponent<Animation>();

		Button button = GetComponent<Button>();
		if (button != null)
		{
			button.onClick.AddListener(onButtonClick);
		}
	}

	private void onButtonClick()
	{
		// Checks the default clip by name, so repeated taps during the animation do not start
		// overlapping coroutines.
		if (anim != null && anim.IsPlaying(anim.clip.name))
		{
			return;
		}
		
		StartCoroutine(playAnimation());
	}

	private IEnumerator playAnimation()
	{
		if (anim != null)
		{
			anim.Play();
		}
		
		// WaitForSeconds uses scaled time, so while Time.timeScale is 0 the event does not fire
		// until time resumes.
		yield return new WaitForSeconds(0.2f);
		
		if (OnClickEvent != null)
		{
			OnClickEvent.Invoke();
		}
	}
}
