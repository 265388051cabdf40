// Part of the stand-in for the Unity engine: canvases, UI text, images and buttons, UnityEvent (with the
// editor's persistent calls), the EventSystem with its selected object. Nothing is drawn; the
// components keep their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay,
		ScreenSpaceCamera,
		WorldSpace
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public float planeDistance = 100f;
	}

	public static class RectTransformUtility
	{
		/// <summary>With no camera the world point's x and y are screen pixels (overlay canvas).</summary>
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null)
			{
				return new Vector2(worldPoint.x, worldPoint.y);
			}
			Vector3 p = cam.WorldToScreenPoint(worldPoint);
			return new Vector2(p.x, p.y);
		}

		/// <summary>The screen point in the rectangle's local space (no camera: overlay canvas, pixels are world units).</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam,
			out Vector2 localPoint)
		{
			Vector3 world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
			if (cam != null)
			{
				Ray ray = cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0f));
				Vector3 normal = rect.rotation * new Vector3(0f, 0f, 1f);
				float denom = Vector3.Dot(ray.direction, normal);
				if (Math.Abs(denom) < 1e-6f)
				{
					localPoint = new Vector2(0f, 0f);
					return false;
				}
				float t = Vector3.Dot(rect.position - ray.origin, normal) / denom;
				world = ray.origin + ray.direction * t;
			}
			Vector3 local = Quaternion.Inverse(rect.rotation) * (world - rect.position);
			Vector3 s = rect.lossyScale;
			localPoint = new Vector2(s.x != 0f ? local.x / s.x : 0f, s.y != 0f ? local.y / s.y : 0f);
			return true;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		/// <summary>The listeners set in the editor (in a scene or prefab file), called before the run-time ones.</summary>
		public List<PersistentCall> persistentCalls = new List<PersistentCall>();
	}

	/// <summary>
	/// A listener set in the editor: the public method "Type.Method" of target's component of that type, or
	/// "Method" of target itself (such as SetActive), with no argument or the argument of its parameter's type.
	/// </summary>
	[Serializable]
	public class PersistentCall
	{
		public GameObject target;
		public string method;
		public int intArgument;
		public float floatArgument;
		public string stringArgument;
		public bool boolArgument;

		internal void Invoke()
		{
			if (target == null)
			{
				return;
			}
			object receiver = target;
			string name = method;
			int dot = method.LastIndexOf('.');
			if (dot >= 0)
			{
				string typeName = method.Substring(0, dot);
				name = method.Substring(dot + 1);
				receiver = target.components.Find(c => c.GetType().Name == typeName);
			}
			System.Reflection.MethodInfo m = receiver == null ? null : Array.Find(receiver.GetType().GetMethods(),
				x => x.Name == name && x.GetParameters().Length <= 1);
			if (m == null)
			{
				throw new MissingMethodException("Persistent call: no method " + method + " on " + target.name);
			}
			System.Reflection.ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type p = ps[0].ParameterType;
				args = new object[] { p == typeof(int) ? intArgument : p == typeof(float) ? floatArgument
					: p == typeof(bool) ? (object)boolArgument : stringArgument };
			}
			m.Invoke(receiver, System.Reflection.BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (PersistentCall call in persistentCalls.ToArray())
			{
				call.Invoke();
			}
			foreach (UnityAction call in listeners.ToArray())
			{
				call();
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	/// <summary>current is the first enabled EventSystem (as in Unity); it keeps the selected object.</summary>
	public class EventSystem : Behaviour
	{
		static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

		[NonSerialized] GameObject selected;

		public static EventSystem current
		{
			get { return enabledSystems.Count > 0 ? enabledSystems[0] : null; }
		}

		public GameObject currentSelectedGameObject
		{
			get { return selected; }
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			this.selected = selected;
		}

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			this.selected = selected;
		}

		internal override void EngineOnEnable()
		{
			if (!enabledSystems.Contains(this))
			{
				enabledSystems.Add(this);
			}
		}

		internal override void EngineOnDisable()
		{
			enabledSystems.Remove(this);
		}

		internal static void ResetAll()
		{
			enabledSystems.Clear();
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : Behaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class CanvasScaler : Behaviour
	{
		public Vector2 referenceResolution = new Vector2(800f, 600f);
	}

	public struct Navigation
	{
		public enum Mode
		{
			None = 0,
			Horizontal = 1,
			Vertical = 2,
			Automatic = 3,
			Explicit = 4
		}

		public Mode mode;
		public Selectable selectOnDown;
		public Selectable selectOnLeft;
		public Selectable selectOnRight;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Navigation navigation = new Navigation { mode = Navigation.Mode.Automatic };

		/// <summary>Makes this the EventSystem's selected object.</summary>
		public void Select()
		{
			if (EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
