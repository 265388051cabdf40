// Part of the stand-in for the Unity engine: GameObject, Component, Behaviour, MonoBehaviour,
// messages found by name, activation, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		internal bool keepOnLoad;
		string tagName = "Untagged";

		public Transform transform { get; internal set; }
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false, false)
		{
			Host.AddToScene(this);
		}

		/// <summary>An object outside the scenes (an asset) or not yet added to them.</summary>
		internal GameObject(string name, bool asset, bool rectTransform)
		{
			objectName = name;
			isAsset = asset;
			Transform t = rectTransform ? new RectTransform() : new Transform();
			t.gameObject = this;
			transform = t;
			components.Add(t);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return tagName; }
			// Any string is accepted here, and null is stored as "Untagged"; Unity throws a
			// UnityException when the tag is not defined in the tag manager.
			set { tagName = value ?? "Untagged"; }
		}

		public bool activeSelf
		{
			get { return activeSelfFlag; }
		}

		/// <summary>Active itself and all its parents, and in a scene (not an asset).</summary>
		public bool activeInHierarchy
		{
			get
			{
				return !destroyed && !isAsset && ActiveChain;
			}
		}

		/// <summary>Active itself and all its parents, scene or asset.</summary>
		internal bool ActiveChain
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (!t.gameObject.activeSelfFlag)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (destroyed || activeSelfFlag == value)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			activeSelfFlag = value;
			bool isActive = activeInHierarchy;
			if (!wasActive && isActive)
			{
				Host.Activate(this);
			}
			else if (wasActive && !isActive)
			{
				Host.Deactivate(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(RectTransform))
			{
				return Host.MakeRectTransform(this);
			}
			if (componentType == typeof(Transform))
			{
				return transform;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			Host.InitSerializedFields(c);
			components.Add(c);
			if (!isAsset)
			{
				Host.ComponentAdded(c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>This object's and its active descendants' components, depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> result = new List<T>();
			if (ActiveChain)
			{
				CollectInChildren(transform, result);
			}
			return result.ToArray();
		}

		static void CollectInChildren<T>(Transform t, List<T> result)
		{
			foreach (Component c in t.gameObject.components)
			{
				if (!c.destroyed && c is T)
				{
					result.Add((T)(object)c);
				}
			}
			foreach (Transform child in t.children)
			{
				if (!child.gameObject.destroyed && child.gameObject.activeSelfFlag)
				{
					CollectInChildren(child, result);
				}
			}
		}

		/// <summary>An active object by name, or by path "A/B" or "/Root/B" from a root.</summary>
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			if (path.Contains("/"))
			{
				int slash = path.IndexOf('/');
				string first = path.Substring(0, slash);
				string rest = path.Substring(slash + 1);
				foreach (GameObject go in Host.objects.ToArray())
				{
					if (!go.destroyed && go.name == first && (!rooted || go.transform.parent == null) && go.activeInHierarchy)
					{
						Transform found = go.transform.Find(rest);
						if (found != null && found.gameObject.activeInHierarchy)
						{
							return found.gameObject;
						}
					}
				}
				return null;
			}
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.destroyed && go.name == path && (!rooted || go.transform.parent == null) && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, and so null from
		/// FindGameObjectWithTag; Unity throws a UnityException instead.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.destroyed && go.tagName == tag && go.activeInHierarchy)
				{
					result.Add(go);
				}
			}
			return result.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject != null ? gameObject.transform : this as Transform; }
		}

		public override string name
		{
			get { return gameObject != null ? gameObject.name : objectName; }
			set
			{
				if (gameObject != null)
				{
					gameObject.name = value;
				}
				else
				{
					objectName = value;
				}
			}
		}

		/// <summary>
		/// Read-only in this stub; Unity's Component.tag can also be set, which sets the tag of the
		/// component's GameObject.
		/// </summary>
		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		internal bool destroying;

		/// <summary>Enabling or disabling sends OnEnable / OnDisable when the object is active.</summary>
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value || destroyed)
				{
					return;
				}
				enabledFlag = value;
				if (gameObject != null && gameObject.activeInHierarchy)
				{
					if (value)
					{
						Host.EnableBehaviour(this);
					}
					else
					{
						Host.DisableBehaviour(this);
					}
				}
			}
		}

		/// <summary>Engine components that keep engine state (EventSystem.current...) hook these.</summary>
		internal virtual void EngineOnEnable()
		{
		}

		internal virtual void EngineOnDisable()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal bool onEnableSent;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			return Host.StartCoroutine(this, routine, null);
		}

		/// <summary>Starts the IEnumerator method of that name; StopCoroutine(methodName) stops it.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = m.Invoke(this, null) as IEnumerator;
			if (routine == null)
			{
				return null;
			}
			return Host.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.coroutines)
			{
				if (c.owner == this && c.methodName == methodName)
				{
					c.Stop();
				}
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A running coroutine; yielding it waits until it has finished.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitFor;
		internal float resumeTime;
		internal int yieldFrame;
		internal Coroutine waiter;

		internal void Stop()
		{
			done = true;
		}
	}

	public partial class Transform
	{
		/// <summary>The topmost transform of this hierarchy.</summary>
		internal Transform Top
		{
			get
			{
				Transform t = this;
				while (t.parent != null)
				{
					t = t.parent;
				}
				return t;
			}
		}

		/// <summary>A change of parent that changes activeInHierarchy sends OnEnable / OnDisable, as in Unity.</summary>
		partial void OnParentChanged(Transform oldParent)
		{
			GameObject go = gameObject;
			if ((object)go == null || go.destroyed || go.isAsset || Host.suppressParentHook || go.transform != this)
			{
				return;
			}
			bool was = go.activeSelfFlag && (oldParent == null || oldParent.gameObject.activeInHierarchy);
			bool now = go.activeInHierarchy;
			if (!was && now)
			{
				Host.Activate(go);
			}
			else if (was && !now)
			{
				Host.Deactivate(go);
			}
		}
	}
}
