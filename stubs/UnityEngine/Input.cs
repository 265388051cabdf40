// Part of the stand-in for the Unity engine: keyboard, mouse and touch input, set by the host.
//
// The host (player or test) calls Input.SetKey(KeyCode or name, down), Input.SetMouse(position, down),
// Input.SetMousePosition(position), Input.SetTouch(fingerId, position) (press or move) and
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
		Backspace = 8,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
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
		public Vector2 deltaPosition { get; set; }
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
		public static bool multiTouchEnabled { get; set; } = true;

		// ---- host side ----

		public static void SetKey(KeyCode key, bool down)
		{
			keyEvents.Add(new KeyValuePair<KeyCode, bool>(key, down));
		}

		/// <summary>A key by Unity's name ("escape", "space", "up", "a"...) or by KeyCode name ("UpArrow").</summary>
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

		public static void SetMousePosition(Vector3 position)
		{
			pendingMousePosition = position;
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
					delta = new Vector2(0f, 0f);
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
				touch.deltaPosition = delta;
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
			multiTouchEnabled = true;
		}

		static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>
		{
			{ "backspace", KeyCode.Backspace }, { "tab", KeyCode.Tab }, { "clear", KeyCode.Clear },
			{ "return", KeyCode.Return }, { "pause", KeyCode.Pause }, { "escape", KeyCode.Escape },
			{ "space", KeyCode.Space }, { "delete", KeyCode.Delete }, { "enter", KeyCode.KeypadEnter },
			{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "right", KeyCode.RightArrow },
			{ "left", KeyCode.LeftArrow }, { "insert", KeyCode.Insert }, { "home", KeyCode.Home },
			{ "end", KeyCode.End }, { "page up", KeyCode.PageUp }, { "page down", KeyCode.PageDown },
			{ "right shift", KeyCode.RightShift }, { "left shift", KeyCode.LeftShift },
			{ "right ctrl", KeyCode.RightControl }, { "left ctrl", KeyCode.LeftControl },
			{ "right alt", KeyCode.RightAlt }, { "left alt", KeyCode.LeftAlt }, { "menu", KeyCode.Menu },
			{ "mouse 0", KeyCode.Mouse0 }, { "mouse 1", KeyCode.Mouse1 }, { "mouse 2", KeyCode.Mouse2 }
		};

		internal static KeyCode KeyFromName(string name)
		{
			KeyCode key;
			string n = name.Trim().ToLowerInvariant();
			if (names.TryGetValue(n, out key))
			{
				return key;
			}
			if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z')
			{
				return (KeyCode)n[0];
			}
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9')
			{
				return KeyCode.Alpha0 + (n[0] - '0');
			}
			if (n.Length >= 2 && n[0] == 'f' && int.TryParse(n.Substring(1), out int f) && f >= 1 && f <= 12)
			{
				return KeyCode.F1 + (f - 1);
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

		public static bool GetKey(string name)
		{
			return GetKey(KeyFromName(name));
		}

		public static bool GetKeyDown(string name)
		{
			return GetKeyDown(KeyFromName(name));
		}

		public static bool GetKeyUp(string name)
		{
			return GetKeyUp(KeyFromName(name));
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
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

		public static Touch GetTouch(int index)
		{
			return frameTouches[index];
		}
	}
}
