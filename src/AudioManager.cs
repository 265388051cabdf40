/*
 * Plays one-shot sound effects through one AudioManager that is created on first use and survives
 * scene loads. The static play overloads check the local sound setting first, so while sound is
 * off nothing is created or loaded. playClip turns the AudioType into a resource path, loads it
 * through ResourcesBase with the caching flag passed on, and plays it, or logs an error when the
 * path or the clip is missing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Stays null until the first sound plays with sound on, and is set only by playOnAudioManager.
	/// </summary>
	public static AudioManager audioManager = null;
	
	private AudioSource audioSource;

	public static void play(AudioType clip)
	{
		playOnAudioManager(clip, false);
	}

	public static void play(AudioType clip, bool isCached)
	{
		playOnAudioManager(clip, isCached);
	}

	private static void playOnAudioManager(AudioType clip, bool isCached)
	{
		if (LocalUserSettings.getSettings().isSoundOn())
		{
			if (audioManager == null)
			{
				audioManager = createAudioManager();
			}

			audioManager.playClip(clip, isCached);
		}
	}
	
	/// <summary>
	/// DontDestroyOnLoad keeps the static reference valid after scene changes. Init must run before
	/// playClip because it adds the AudioSource that playClip uses.
	/// </summary>
	private static AudioManager createAudioManager()
	{
		GameObject audioManagerGO = new GameObject("AudioManager");
		GameObject.DontDestroyOnLoad(audioManagerGO);
		AudioManager manager = audioManagerGO.AddComponent<AudioManager>();
		
		manager.Init();
		
		return manager;
	}
	
	public void Init()
	{
		audioSource = gameObject.AddComponent<AudioSource>();
	}
	
	public void playClip(AudioType clip, bool isCached)
	{
		AudioClip audioClip = loadClip(clip, isCached);
		
		if (audioClip != null)
		{
			// PlayOneShot lets clips overlap on the one source rather than cut each other off.
			audioSource.PlayOneShot(audioClip);
		}
		else
		{
			SLog.logError("AudioManager playClip: audioClip == null; clip == " + clip.ToString());
		}
	}


	private AudioClip loadClip(AudioType clip, bool isCached)
	{
		string resourceName = getResource(clip);

		if (resourceName == null)
		{
			SLog.logError("AudioManager getResource (AudioClips clip) == null; clip == " + clip.ToString());
			return null;	
		}
 
		return ResourcesBase.load(resourceName, isCached) as AudioClip;
	}
	
	/// <summary>
	/// Any AudioType without a case here gives null, which loadClip logs before returning null.
	/// </summary>
	private string getResource(AudioType clip)
	{
		switch (clip)
		{
			case AudioType.ButtonClick:
				return "Sounds/UI/ButtonClick";

			case AudioType.RocketExplosion:
				return "Sounds/Explosions/RocketExplosion";

			case AudioType.RocketSkullExplosion:
				return "Sounds/Explosions/RocketSkullExplosion";

			case AudioType.NewRecord:
				return "Sounds/NewRecord/NewRecord";

			case AudioType.Boom:
				return "Sounds/UI/Boom";

			case AudioType.VoiceHoohohohoo:
				return "Sounds/RocketVoices/VoiceHoohohohoo";

			case AudioType.VoiceWheee:
				return "Sounds/RocketVoices/VoiceWheee";

			case AudioType.VoiceWoohooo:
				return "Sounds/RocketVoices/VoiceWoohooo";

			case AudioType.VoiceYeah:
				return "Sounds/RocketVoices/VoiceYeah";

			case AudioType.VoiceYehoo:
				return "Sounds/RocketVoices/VoiceYehoo";

			default:
				return null;
		}
	}
}
