/*
 * Keeps background music on one GameMusic object that is created from a prefab on first request
 * and kept across scene loads. Callers must call initialize once before play, pause or stop,
 * because initialize fetches the prefab's AudioSource.
 */
using UnityEngine;


public class MusicManager : MonoBehaviour
{
	
	private AudioSource audioSource;


	public static MusicManager getManager()
	{
		if (instance == null)
		{
			// The prefab is expected to carry the AudioSource; initialize uses GetComponent rather
			// than adding one.
			GameObject musicPrefab = ResourcesBase.load("Prefabs/Main/GameMusic") as GameObject;
			GameObject musicGO = Instantiate(musicPrefab);
			musicGO.name = "GameMusic";
			DontDestroyOnLoad(musicGO);
			instance = musicGO.AddComponent<MusicManager>();
		}

		return instance;
	}


	/// <summary>
	/// Takes the GameMusic source this class plays through; music starts only if sound is on.
	/// </summary>
	public void initialize()
	{
		audioSource = gameObject.GetComponent<AudioSource>();

		if (LocalUserSettings.getSettings().isSoundOn())
		{
			play();
		}
	}


	/// <summary>
	/// Switches the music on or off when the sound setting changes; turning it back on restarts
	/// from the beginning, since stop rather than pause is used.
	/// </summary>
	public void changeSettingsSound(bool isOn)
	{
		if (isOn)
		{
			play();
		}
		else
		{
			stop();
		}
	}

	public AudioSource getSource()
	{
		return audioSource;
	}
	
	
	public void play()
	{
		audioSource.Play();
	}	
	
	public void pause()
	{
		audioSource.Pause();
	}
	
	public void stop()
	{
		audioSource.Stop();
	}
	
	private static MusicManager instance = null;

}
