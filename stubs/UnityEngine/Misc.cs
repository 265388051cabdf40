// Part of the stand-in for the Unity engine: Time, Application, Screen, Debug, Handheld, the Android
// plug-in classes, attributes and small enums the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Fixed frame step (Host.FrameStep) times timeScale; time advances at the end of each frame.</summary>
	public static class Time
	{
		static double timeD;
		static float scale = 1f;

		public static float time
		{
			get { return (float)timeD; }
		}

		public static float deltaTime { get; private set; } = Host.FrameStep;

		internal static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return scale; }
			set
			{
				if (value < 0f)
				{
					throw new ArgumentException("Time.timeScale can't be negative");
				}
				scale = value;
			}
		}

		internal static void BeginFrame()
		{
			deltaTime = Host.FrameStep * scale;
		}

		internal static void EndFrame()
		{
			timeD += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			timeD = 0;
			scale = 1f;
			deltaTime = Host.FrameStep;
			frameCount = 0;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public enum SystemLanguage
	{
		English = 10, Russian = 30
	}

	/// <summary>
	/// platform is set by the host (default Android); systemLanguage is Russian where the machine's
	/// language, Host.Language, is Russian, English otherwise; OpenURL is
	/// recorded in OpenedURLs and printed, as a device would open it; Quit sets Host.QuitRequested.
	/// </summary>
	public static partial class Application
	{
		internal static bool quitRequested;

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		public static SystemLanguage systemLanguage
		{
			get { return Host.Language.Split('_', '.', '-', '@')[0] == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
		}

		public static readonly List<string> OpenedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
		}

		internal static void Reset()
		{
			quitRequested = false;
			platform = RuntimePlatform.Android;
			OpenedURLs.Clear();
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>Screen size is 1920 x 1080 unless the host sets it (Host.SetScreenSize).</summary>
	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;

		/// <summary>The game only sets it: this machine does not sleep.</summary>
		public static int sleepTimeout
		{
			set { }
		}

		internal static void Reset()
		{
			width = 1920;
			height = 1080;
		}
	}

	/// <summary>Log lines go to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + (message == null ? "Null" : message.ToString()));
		}
	}

	/// <summary>Vibrate counts its calls in vibrateCount.</summary>
	public static class Handheld
	{
		public static int vibrateCount;

		public static void Vibrate()
		{
			vibrateCount++;
		}
	}

	/// <summary>Stands for the device's Android plug-ins: every call gives an empty answer ("" for a string).</summary>
	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className)
		{
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (typeof(T) == typeof(string))
			{
				return (T)(object)"";
			}
			return default(T);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}

	public enum TextAnchor
	{
		MiddleLeft = 3, MiddleCenter = 4
	}

	public enum TextAlignment
	{
		Left, Center
	}
}
