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
		public bool loop;
		public bool playOnAwake = true;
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

		/// <summary>As in Unity, a source that plays on awake starts its clip when it is enabled.</summary>
		internal override void EngineOnEnable()
		{
			if (playOnAwake)
			{
				Play();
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
