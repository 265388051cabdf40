// Part of the stand-in for the Unity engine: keyboard, mouse and touch input, set by the host.
//
// The host (player or test) calls Input.SetKey(KeyCode or name, down), Input.SetMouse(position, down),
// Input.SetTouch(fingerId, position) (press or move) and
// Input.EndTouch(fingerId). Changes take effect at the start of the next frame: GetKeyDown /
// GetKeyUp / GetMouseButtonDown / Up are true for exactly that frame, and touches report Began,
// Moved / Stationary, then Ended. Touch 0 also drives mouse button 0 and the mouse position, as
// Unity does on a phone.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Mouse0 = 323
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		class TouchState
		{
			public int fingerId;
			public Vector2 position;
			public Vector2 lastPosition;
			public bool began;
			public bool ended;
			public bool endReported;
			public TouchPhase phase;
		}

		static readonly List<KeyValuePair<KeyCode, bool>> keyEvents = new List<KeyValuePair<KeyCode, bool>>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> downNow = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> upNow = new HashSet<KeyCode>();
		static readonly List<TouchState> touchStates = new List<TouchState>();
		static Touch[] frameTouches = new Touch[0];
		static Vector3 pendingMousePosition;

		public static Vector3 mousePosition { get; private set; }

		/// <summary>The game only sets it: the touches are those the host gives either way.</summary>
		public static bool multiTouchEnabled
		{
			set { }
		}

		// ---- host side ----

		public static void SetKey(KeyCode key, bool down)
		{
			keyEvents.Add(new KeyValuePair<KeyCode, bool>(key, down));
		}

		/// <summary>A key by Unity's name ("escape", "space", "up"...) or by KeyCode name ("UpArrow").</summary>
		public static void SetKey(string name, bool down)
		{
			SetKey(KeyFromName(name), down);
		}

		/// <summary>Mouse button 0 at the position (screen pixels).</summary>
		public static void SetMouse(Vector3 position, bool down)
		{
			pendingMousePosition = position;
			SetKey(KeyCode.Mouse0, down);
		}

		/// <summary>Presses the finger at the position, or moves it there when it is already down.</summary>
		public static void SetTouch(int fingerId, Vector2 position)
		{
			TouchState t = touchStates.Find(s => s.fingerId == fingerId && !s.ended);
			if (t == null)
			{
				t = new TouchState();
				t.fingerId = fingerId;
				t.began = true;
				t.lastPosition = position;
				touchStates.Add(t);
				if (fingerId == 0)
				{
					SetMouse(position, true);
				}
			}
			t.position = position;
			if (fingerId == 0)
			{
				pendingMousePosition = position;
			}
		}

		public static void EndTouch(int fingerId)
		{
			TouchState t = touchStates.Find(s => s.fingerId == fingerId && !s.ended);
			if (t != null)
			{
				t.ended = true;
				if (fingerId == 0)
				{
					SetMouse(t.position, false);
				}
			}
		}

		internal static void BeginFrame()
		{
			downNow.Clear();
			upNow.Clear();
			foreach (KeyValuePair<KeyCode, bool> e in keyEvents)
			{
				if (e.Value && held.Add(e.Key))
				{
					downNow.Add(e.Key);
				}
				else if (!e.Value && held.Remove(e.Key))
				{
					upNow.Add(e.Key);
				}
			}
			keyEvents.Clear();
			mousePosition = pendingMousePosition;

			touchStates.RemoveAll(s => s.endReported);
			List<Touch> list = new List<Touch>();
			foreach (TouchState s in touchStates)
			{
				Vector2 delta = new Vector2(s.position.x - s.lastPosition.x, s.position.y - s.lastPosition.y);
				if (s.began)
				{
					s.phase = TouchPhase.Began;
					s.began = false;
				}
				else if (s.ended)
				{
					s.phase = TouchPhase.Ended;
					s.endReported = true;
				}
				else
				{
					s.phase = delta.x != 0f || delta.y != 0f ? TouchPhase.Moved : TouchPhase.Stationary;
				}
				s.lastPosition = s.position;
				Touch touch = new Touch();
				touch.fingerId = s.fingerId;
				touch.position = s.position;
				touch.phase = s.phase;
				list.Add(touch);
			}
			frameTouches = list.ToArray();
		}

		internal static void Reset()
		{
			keyEvents.Clear();
			held.Clear();
			downNow.Clear();
			upNow.Clear();
			touchStates.Clear();
			frameTouches = new Touch[0];
			mousePosition = Vector3.zero;
			pendingMousePosition = Vector3.zero;
		}

		static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>
		{
			{ "return", KeyCode.Return }, { "escape", KeyCode.Escape }, { "space", KeyCode.Space },
			{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "right", KeyCode.RightArrow }, { "left", KeyCode.LeftArrow }
		};

		internal static KeyCode KeyFromName(string name)
		{
			KeyCode key;
			string n = name.Trim().ToLowerInvariant();
			if (names.TryGetValue(n, out key))
			{
				return key;
			}
			if (Enum.TryParse(name.Trim(), true, out key) && !int.TryParse(name.Trim(), out int ignored))
			{
				return key;
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		// ---- game side ----

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return downNow.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return upNow.Contains(key);
		}

		public static bool GetKeyDown(string name)
		{
			return GetKeyDown(KeyFromName(name));
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		public static int touchCount
		{
			get { return frameTouches.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])frameTouches.Clone(); }
		}
	}
}
