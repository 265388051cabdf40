/*
 * Persistent sound hub: the first instance is kept across scene loads and any later copy destroys
 * itself in Awake. It plays one-shot effects through its own AudioSource, switches the background
 * clip per world after each level load, and every frame sets global listener volume from
 * GameSettings.SoundOn. The view-world source is played while the main source is muted, and
 * unmuted when it stops.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SoundController : MonoBehaviour
{
	public static SoundController instance;

	public AudioSource ViewWorldSource;
	public AudioSource BackgroundTrack;
	public AudioClip FirstWorldBackground;
	public AudioClip SecondWorldBackground;
	public AudioClip ThirdWorldBackground;
	
	public List<AudioClip> CoinSounds;
	public AudioClip ButtonClick;
	public AudioClip BallJump;
	public AudioClip BallLanding;
	public AudioClip ExitClip;
	public AudioClip LevelFailed;
	public AudioClip ThornsIn;
	public AudioClip ThornsOut;
	public AudioClip BallCrash;
	public AudioClip BallCrashThorns;
	public AudioClip BallCrashLaser;
	public AudioClip BallCrashFire;
	public AudioClip MenuShow;
	public AudioClip KeyPickUp;
	public AudioClip PoisonPickUp;
	public AudioClip Portal;
	public AudioClip ButtonJump;
	public AudioClip ExitActivated;
	
	/// <summary>
	/// Starts as FirstWorldTrak, so loading a first-world index at start does not restart the clip
	/// already set on BackgroundTrack.
	/// </summary>
	private BackgroundTrak backgroundTrak = BackgroundTrak.FirstWorldTrak;
	private AudioSource source;

	public BackgroundTrak BackgroundTrak
	{
		get { return backgroundTrak; }
		private set
		{
			// Setting the same track again, or before Awake has found the source, leaves the
			// current music playing.
			if (backgroundTrak == value || source == null) return;
				
			switch (value)
			{
				case BackgroundTrak.FirstWorldTrak:
					BackgroundTrack.clip = FirstWorldBackground;
					break;
				case BackgroundTrak.SecondWorldTrak:
					BackgroundTrack.clip = SecondWorldBackground;
					break;
				case BackgroundTrak.ThirdWorldTrak:
					BackgroundTrack.clip = ThirdWorldBackground;
					break;
			}
			backgroundTrak = value;
			BackgroundTrack.Play();
		}
	}

	void OnLevelWasLoaded(int level)
	{
		// Build indices up to 31 choose the first track and 32 to 61 the second; for example index
		// 40 gives SecondWorldTrak and 70 gives ThirdWorldTrak.
		if (level <= 31)
		{
			BackgroundTrak = BackgroundTrak.FirstWorldTrak;
		}
		else if (level <= 61)
		{
			BackgroundTrak = BackgroundTrak.SecondWorldTrak;
		}
		else
		{
			BackgroundTrak = BackgroundTrak.ThirdWorldTrak;
		}
	}
	
	
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			// Only the kept instance reads its AudioSource; a destroyed duplicate never uses it.
			source = GetComponent<AudioSource>();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Update()
	{
		if (GameSettings.SoundOn)
		{
			// Volume is set every frame, so a change to GameSettings.SoundOn takes effect on the
			// next frame and covers all audio, not just this object.
			AudioListener.volume = 1f;
		}
		else
		{
			AudioListener.volume = 0f;
		}
	}

	public void PlayCoinSound()
	{
		System.Random rand = new System.Random();
		// Next(0, Count) picks an index from 0 to Count - 1, so CoinSounds must hold at least one
		// clip.
		AudioClip clip = CoinSounds[rand.Next(0, CoinSounds.Count)];
		source.PlayOneShot(clip);
	}

	public void PlayKeySound()
	{
		source.PlayOneShot(KeyPickUp);
	}

	public void PlayPoisonSound()
	{
		source.PlayOneShot(PoisonPickUp);
	}

	public void PlayButtonClick()
	{
		source.PlayOneShot(ButtonClick);
	}

	public void StartPlayViewWorld()
	{
		// Both view-world methods act only when sound is on, so a start with sound off followed by
		// a stop with sound on unmutes and stops a source that was never muted or started.
		if (GameSettings.SoundOn)
		{
			source.mute = true;
			ViewWorldSource.Play();
		}
	}

	public void StopPlayViewWorld()
	{
		if (GameSettings.SoundOn)
		{
			source.mute = false;
			ViewWorldSource.Stop();
		}
	}

	public void PlayBallCrash()
	{
		source.PlayOneShot(BallCrash);
	}

	public void PlayBallCrashLaser()
	{
		source.PlayOneShot(BallCrashLaser);
	}

	public void PlayBallCrashFire()
	{
		source.PlayOneShot(BallCrashFire);
	}

	public void PlayBallTCrashThorns()
	{
		source.PlayOneShot(BallCrashThorns);
	}

	public void PlayBallJump()
	{
		source.PlayOneShot(BallJump);
	}

	public void PlayBallButtonJump()
	{
		source.PlayOneShot(ButtonJump);
	}

	public void PlayBallLending()
	{
		source.PlayOneShot(BallLanding);
	}

	public void PlayExit()
	{
		source.PlayOneShot(ExitClip);
	}
	
	public void PlayLevelFailed()
	{
		source.PlayOneShot(LevelFailed);
	}

	public void PlayMenuShow()
	{
		source.PlayOneShot(MenuShow);
	}

	public void PlayPortal()
	{
		source.PlayOneShot(Portal);
	}

	public void PlayExitActivated()
	{
		source.PlayOneShot(ExitActivated);
	}
}
