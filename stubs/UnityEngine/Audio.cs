// Part of the stand-in for the Unity engine: audio sources, clips and the listener. Nothing is heard;
// each AudioSource keeps its clip, whether it is playing, and the list of clips it played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		[NonSerialized] bool playing;

		/// <summary>Every clip started by Play or PlayOneShot, in order (for tests).</summary>
		[NonSerialized] public List<AudioClip> played = new List<AudioClip>();

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = clip != null;
			if (clip != null)
			{
				played.Add(clip);
			}
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
			{
				played.Add(clip);
			}
		}

		public void Stop()
		{
			playing = false;
		}

		public void Pause()
		{
			playing = false;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
