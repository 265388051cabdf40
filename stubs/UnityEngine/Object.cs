// Stand-in for the Unity engine (UnityEngine.dll): a small engine that runs the game's scripts frame
// by frame on this machine, without a renderer. It is written from what the game's code calls and
// does the work the game depends on (object model, messages, coroutines, time, input, scenes,
// resources and prefab files, triggers and raycasts, UI state, saved preferences, HTTP).
// This file holds Object: names, Instantiate (deep copy), Destroy, DontDestroyOnLoad, FindObjectOfType,
// and Unity's null comparison for destroyed objects. The frame loop and the host API are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xAlive = IsAlive(x);
			bool yAlive = IsAlive(y);
			if (!xAlive || !yAlive)
			{
				return !xAlive && !yAlive;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object o)
		{
			return IsAlive(o);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>A copy of an asset (material, texture...): its fields copied, named "(Clone)".</summary>
		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Instantiate(original, true, position, rotation);
		}

		/// <summary>Destroys the object at the end of the current frame; a behaviour is disabled at once and gets no further messages.</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>Destroys the object at the end of the first frame that ends t seconds (scaled) from now.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj))
			{
				return;
			}
			Host.pendingDestroys.Add(new Host.PendingDestroy { target = obj, time = Time.time + t });
			if (t <= 0f && obj is Behaviour)
			{
				Host.DisableDestroyed((Behaviour)obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go != null)
			{
				go.transform.Top.gameObject.keepOnLoad = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] result = new T[all.Length];
			Array.Copy(all, result, all.Length);
			return result;
		}

		/// <summary>GameObjects or components of the type on active objects of the loaded scenes.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsAssignableFrom(typeof(GameObject)))
				{
					result.Add(go);
					continue;
				}
				foreach (Component c in go.components)
				{
					if (!c.destroyed && type.IsInstanceOfType(c))
					{
						result.Add(c);
					}
				}
			}
			return result.ToArray();
		}
	}

	/// <summary>Deep copy of GameObject hierarchies, as Instantiate does.</summary>
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (!Object.IsAlive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject sourceGO = original as GameObject;
			Component sourceComponent = original as Component;
			if (sourceComponent != null)
			{
				sourceGO = sourceComponent.gameObject;
			}
			if (sourceGO == null)
			{
				Object asset = original.CloneAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(sourceGO, map);
			copy.name = sourceGO.name + "(Clone)";
			if (placed)
			{
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			}
			Host.AddToScene(copy);
			if (sourceComponent != null)
			{
				return map[sourceComponent];
			}
			return copy;
		}

		/// <summary>
		/// Copies the hierarchy of source (objects, transforms, components and their field values)
		/// without sending messages; the copy is a root object outside the scenes (Host.AddToScene
		/// puts it in).
		/// </summary>
		internal static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyObject(source, map, pairs);
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				CopyFields(pair.Key, pair.Value, map);
			}
			return copy;
		}

		static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map,
			List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = new GameObject(source.name, true, source.transform is RectTransform);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform st = source.transform;
			Transform ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			if (st is RectTransform)
			{
				CopyDeclaredFields(typeof(RectTransform), st, ct, map);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				Host.InitSerializedFields(cc);
				copy.components.Add(cc);
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in st.children.ToArray())
			{
				if (child.gameObject.destroyed)
				{
					continue;
				}
				GameObject childCopy = CopyObject(child.gameObject, map, pairs);
				childCopy.transform.SetParent(ct, false);
			}
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
				&& t != typeof(Component); t = t.BaseType)
			{
				CopyDeclaredFields(t, source, copy, map);
			}
			Behaviour sb = source as Behaviour;
			if (sb != null)
			{
				((Behaviour)copy).enabledFlag = sb.enabledFlag;
			}
		}

		static void CopyDeclaredFields(Type t, object source, object copy, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
				| BindingFlags.DeclaredOnly))
			{
				if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
				{
					continue;
				}
				object value = f.GetValue(source);
				if (value is Events.UnityEventBase)
				{
					// Listeners added at run time are not copied, as in Unity; the editor's (persistent) ones are.
					Events.UnityEventBase copyEvent = f.GetValue(copy) as Events.UnityEventBase;
					if (copyEvent != null)
					{
						copyEvent.persistentCalls = (List<Events.PersistentCall>)CopyValue(((Events.UnityEventBase)value).persistentCalls, map);
					}
					continue;
				}
				f.SetValue(copy, CopyValue(value, map));
			}
		}

		/// <summary>A copied field value: engine objects of the copied tree remapped, containers copied.</summary>
		internal static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
			{
				return null;
			}
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string)
			{
				return value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copyArray = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copyArray.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copyArray;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					list.Add(CopyValue(item, map));
				}
				return list;
			}
			if (type.IsValueType)
			{
				if (!HasReferenceFields(type))
				{
					return value;
				}
				object boxed = value;
				CopyDeclaredFieldsInPlace(type, boxed, map);
				return boxed;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(type);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					CopyDeclaredFields(t, value, copy, map);
				}
				return copy;
			}
			return value;
		}

		static void CopyDeclaredFieldsInPlace(Type t, object boxed, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				f.SetValue(boxed, CopyValue(f.GetValue(boxed), map));
			}
		}

		static readonly Dictionary<Type, bool> referenceFieldCache = new Dictionary<Type, bool>();

		static bool HasReferenceFields(Type t)
		{
			bool result;
			if (referenceFieldCache.TryGetValue(t, out result))
			{
				return result;
			}
			result = false;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.FieldType.IsValueType || (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && HasReferenceFields(f.FieldType)))
				{
					result = true;
				}
			}
			referenceFieldCache[t] = result;
			return result;
		}
	}
}
