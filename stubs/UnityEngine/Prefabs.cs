// Part of the stand-in for the Unity engine: prefab and scene files (JSON), read with System.Text.Json.
//
// A prefab file describes one GameObject tree; a scene file is { "objects": [ ... ] }. Each object
// may give "name", "tag", "layer", "active", "position", "rotation" (Euler degrees), "scale" (all
// local), "components" (each { "type": "<simple type name>", "<field or property>": value, ... }),
// "children", or "prefab" (a Resources path whose tree is copied, then the other keys applied over
// it: the k-th component entry of a type sets the copy's k-th component of that type, and children
// entries with the name of a copied child are applied to it, others are added).
// Values: numbers, strings, booleans, enum names, arrays for Vector2/3, Quaternion (Euler), Color,
// Rect; lists/arrays of values; objects for [Serializable] classes and structs (so a UnityEvent, such as
// a Button's "onClick": { "persistentCalls": [ { "target": "Path", "method": "Type.Method",
// "intArgument": 1 } ] }, the editor's listeners; see UI.cs); for a GameObject,
// Transform or component field, a path inside the file ("Child/Grandchild" from the file's root
// object, "" or "." for the root; in a scene file the first name is a root object's) and, when no
// such object is in the file, a prefab's Resources path; for an asset field, a Resources path.
// A "Transform" / "RectTransform" entry sets the object's transform (RectTransform makes it one).
// A renderer's "material" is its shared material (the asset), as the editor stores it.
// Fields and properties are set after the whole file is built and before any Awake.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		class FileContext
		{
			public string file;
			public List<GameObject> roots = new List<GameObject>();
			public bool scene;
			public List<Action> setters = new List<Action>();
		}

		static readonly HashSet<string> loading = new HashSet<string>();

		/// <summary>A prefab template: an asset tree, outside the scenes, no Awake.</summary>
		internal static GameObject LoadPrefab(string file)
		{
			string full = Path.GetFullPath(file);
			if (!loading.Add(full))
			{
				throw new FormatException(file + ": the prefab contains itself");
			}
			try
			{
				FileContext ctx = new FileContext();
				ctx.file = file;
				using (JsonDocument doc = Parse(file))
				{
					GameObject root = Build(doc.RootElement, null, ctx);
					ctx.roots.Add(root);
					RunSetters(ctx);
					return root;
				}
			}
			finally
			{
				loading.Remove(full);
			}
		}

		/// <summary>The root objects of a scene file, built as assets; the caller puts them in the scene.</summary>
		internal static List<GameObject> LoadSceneFile(string file)
		{
			FileContext ctx = new FileContext();
			ctx.file = file;
			ctx.scene = true;
			using (JsonDocument doc = Parse(file))
			{
				JsonElement objects;
				if (doc.RootElement.ValueKind != JsonValueKind.Object || !doc.RootElement.TryGetProperty("objects", out objects))
				{
					throw new FormatException(file + ": a scene file is { \"objects\": [ ... ] }");
				}
				foreach (JsonElement e in objects.EnumerateArray())
				{
					ctx.roots.Add(Build(e, null, ctx));
				}
				RunSetters(ctx);
			}
			return ctx.roots;
		}

		static JsonDocument Parse(string file)
		{
			JsonDocumentOptions options = new JsonDocumentOptions();
			options.CommentHandling = JsonCommentHandling.Skip;
			options.AllowTrailingCommas = true;
			return JsonDocument.Parse(File.ReadAllText(file), options);
		}

		static void RunSetters(FileContext ctx)
		{
			foreach (Action set in ctx.setters)
			{
				set();
			}
		}

		static GameObject Build(JsonElement e, Transform parent, FileContext ctx)
		{
			if (e.ValueKind != JsonValueKind.Object)
			{
				throw new FormatException(ctx.file + ": an object description must be a JSON object");
			}
			GameObject go;
			HashSet<Transform> copiedChildren = new HashSet<Transform>();
			JsonElement prefab;
			if (e.TryGetProperty("prefab", out prefab))
			{
				GameObject template = Resources.Load(prefab.GetString(), typeof(GameObject)) as GameObject;
				if (template == null)
				{
					throw new FormatException(ctx.file + ": prefab '" + prefab.GetString() + "' not found");
				}
				go = Cloner.CopyTree(template, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
				copiedChildren.UnionWith(go.transform.children);
			}
			else
			{
				JsonElement n;
				string name = e.TryGetProperty("name", out n) ? n.GetString() : "GameObject";
				go = new GameObject(name, true, NamesRectTransform(e));
			}
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			Apply(e, go, copiedChildren, ctx);
			return go;
		}

		static bool NamesRectTransform(JsonElement e)
		{
			JsonElement comps;
			if (e.TryGetProperty("components", out comps))
			{
				foreach (JsonElement c in comps.EnumerateArray())
				{
					JsonElement t;
					if (c.TryGetProperty("type", out t) && t.GetString() == "RectTransform")
					{
						return true;
					}
				}
			}
			return false;
		}

		static void Apply(JsonElement e, GameObject go, HashSet<Transform> copiedChildren, FileContext ctx)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				JsonElement v = p.Value;
				switch (p.Name)
				{
					case "prefab":
					case "components":
					case "children":
						break;
					case "name":
						go.name = v.GetString();
						break;
					case "tag":
						go.tag = v.GetString();
						break;
					case "layer":
						go.layer = v.GetInt32();
						break;
					case "active":
						go.activeSelfFlag = v.GetBoolean();
						break;
					case "position":
						go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), go, ctx);
						break;
					case "rotation":
						go.transform.localRotation = (Quaternion)Convert(v, typeof(Quaternion), go, ctx);
						break;
					case "scale":
						go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), go, ctx);
						break;
					default:
						throw new FormatException(ctx.file + ": unknown key '" + p.Name + "' on object '" + go.name + "'");
				}
			}
			JsonElement comps;
			if (e.TryGetProperty("components", out comps))
			{
				Dictionary<Type, int> seen = new Dictionary<Type, int>();
				foreach (JsonElement c in comps.EnumerateArray())
				{
					JsonElement typeName;
					if (!c.TryGetProperty("type", out typeName))
					{
						throw new FormatException(ctx.file + ": a component entry of '" + go.name + "' has no \"type\"");
					}
					Type type = ResolveType(typeName.GetString(), ctx);
					Component target;
					if (type == typeof(Transform) || type == typeof(RectTransform))
					{
						target = type == typeof(RectTransform) ? Host.MakeRectTransform(go) : go.transform;
					}
					else
					{
						int k;
						seen.TryGetValue(type, out k);
						seen[type] = k + 1;
						List<Component> existing = go.components.FindAll(x => x.GetType() == type);
						target = k < existing.Count ? existing[k] : go.AddComponent(type);
					}
					foreach (JsonProperty p in c.EnumerateObject())
					{
						if (p.Name == "type")
						{
							continue;
						}
						string key = p.Name;
						JsonElement value = p.Value.Clone();
						Component t = target;
						ctx.setters.Add(delegate
						{
							SetMember(t, key, value, go, ctx);
						});
					}
				}
			}
			JsonElement children;
			if (e.TryGetProperty("children", out children))
			{
				foreach (JsonElement c in children.EnumerateArray())
				{
					JsonElement n;
					Transform match = null;
					if (!c.TryGetProperty("prefab", out n) && c.TryGetProperty("name", out n))
					{
						foreach (Transform t in copiedChildren)
						{
							if (t.name == n.GetString())
							{
								match = t;
								break;
							}
						}
					}
					if (match != null)
					{
						copiedChildren.Remove(match);
						HashSet<Transform> grandChildren = new HashSet<Transform>(match.children);
						Apply(c, match.gameObject, grandChildren, ctx);
					}
					else
					{
						Build(c, go.transform, ctx);
					}
				}
			}
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		/// <summary>A component type by simple (or full) name: engine types first, then every loaded assembly.</summary>
		static Type ResolveType(string name, FileContext ctx)
		{
			Type found;
			if (typeCache.TryGetValue(name, out found))
			{
				return found;
			}
			found = FindIn(typeof(Object).Assembly, name);
			if (found == null)
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a != typeof(Object).Assembly && (found = FindIn(a, name)) != null)
					{
						break;
					}
				}
			}
			if (found == null)
			{
				try
				{
					found = FindIn(Assembly.Load("Game"), name);
				}
				catch (IOException)
				{
				}
			}
			if (found == null)
			{
				throw new FormatException(ctx.file + ": unknown component type '" + name + "'");
			}
			typeCache[name] = found;
			return found;
		}

		static Type FindIn(Assembly a, string name)
		{
			Type[] types;
			try
			{
				types = a.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = Array.FindAll(e.Types, t => t != null);
			}
			foreach (Type t in types)
			{
				if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
				{
					return t;
				}
			}
			return null;
		}

		static void SetMember(object target, string key, JsonElement value, GameObject go, FileContext ctx)
		{
			if (target is Renderer && key == "material")
			{
				// In a prefab the renderer refers to the material asset itself.
				key = "sharedMaterial";
			}
			for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				FieldInfo f = t.GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
					| BindingFlags.DeclaredOnly);
				if (f != null)
				{
					f.SetValue(target, Convert(value, f.FieldType, go, ctx, target.GetType().Name + "." + key));
					return;
				}
				PropertyInfo p = t.GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite && p.GetSetMethod() != null)
				{
					p.SetValue(target, Convert(value, p.PropertyType, go, ctx, target.GetType().Name + "." + key));
					return;
				}
			}
			throw new FormatException(ctx.file + ": '" + go.name + "': " + target.GetType().Name + " has no field or property '"
				+ key + "'");
		}

		static object Convert(JsonElement v, Type type, GameObject go, FileContext ctx, string what = null)
		{
			try
			{
				return ConvertValue(v, type, go, ctx);
			}
			catch (FormatException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FormatException(ctx.file + ": '" + go.name + "': bad value " + v.GetRawText() + " for "
					+ (what ?? type.Name) + ": " + ex.Message);
			}
		}

		static object ConvertValue(JsonElement v, Type type, GameObject go, FileContext ctx)
		{
			if (v.ValueKind == JsonValueKind.Null)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type == typeof(string))
			{
				return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			}
			if (type == typeof(bool))
			{
				return v.GetBoolean();
			}
			if (type.IsEnum)
			{
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true)
					: Enum.ToObject(type, v.GetInt64());
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				return System.Convert.ChangeType(v.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (type == typeof(Vector2))
			{
				float[] f = Floats(v, 2, 2);
				return new Vector2(f[0], f[1]);
			}
			if (type == typeof(Vector3))
			{
				float[] f = Floats(v, 2, 3);
				return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
			}
			if (type == typeof(Quaternion))
			{
				float[] f = Floats(v, 3, 3);
				return Quaternion.Euler(f[0], f[1], f[2]);
			}
			if (type == typeof(Color))
			{
				float[] f = Floats(v, 3, 4);
				return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
			}
			if (type == typeof(Color32))
			{
				float[] f = Floats(v, 3, 4);
				return new Color32((byte)f[0], (byte)f[1], (byte)f[2], f.Length > 3 ? (byte)f[3] : (byte)255);
			}
			if (type == typeof(Rect))
			{
				float[] f = Floats(v, 4, 4);
				return new Rect(f[0], f[1], f[2], f[3]);
			}
			if (type.IsArray)
			{
				Type elementType = type.GetElementType();
				Array array = Array.CreateInstance(elementType, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in v.EnumerateArray())
				{
					array.SetValue(ConvertValue(item, elementType, go, ctx), i++);
				}
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type elementType = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in v.EnumerateArray())
				{
					list.Add(ConvertValue(item, elementType, go, ctx));
				}
				return list;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				return Reference(v.GetString(), type, go, ctx);
			}
			if (v.ValueKind == JsonValueKind.Object)
			{
				object result = Activator.CreateInstance(type);
				foreach (JsonProperty p in v.EnumerateObject())
				{
					SetMember(result, p.Name, p.Value, go, ctx);
				}
				return result;
			}
			throw new FormatException(ctx.file + ": '" + go.name + "': can't make a " + type.Name + " of " + v.GetRawText());
		}

		static float[] Floats(JsonElement v, int min, int max)
		{
			int n = v.GetArrayLength();
			if (n < min || n > max)
			{
				throw new ArgumentException("expected " + min + (max > min ? " to " + max : "") + " numbers");
			}
			float[] f = new float[n];
			int i = 0;
			foreach (JsonElement item in v.EnumerateArray())
			{
				f[i++] = item.GetSingle();
			}
			return f;
		}

		/// <summary>An object of the file by path, else a prefab (for GameObject / component fields) or an asset by Resources path.</summary>
		static Object Reference(string path, Type type, GameObject go, FileContext ctx)
		{
			bool objectType = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			if (objectType)
			{
				GameObject target = FindInFile(path, go, ctx);
				if (target == null)
				{
					target = Resources.Load(path, typeof(GameObject)) as GameObject;
				}
				if (target == null)
				{
					throw new FormatException(ctx.file + ": '" + go.name + "': no object or prefab '" + path + "'");
				}
				if (type == typeof(GameObject))
				{
					return target;
				}
				Component c = target.GetComponent(type);
				if (c == null)
				{
					throw new FormatException(ctx.file + ": '" + go.name + "': '" + path + "' has no " + type.Name);
				}
				return c;
			}
			Object asset = Resources.Load(path, type);
			if (asset == null)
			{
				throw new FormatException(ctx.file + ": '" + go.name + "': no " + type.Name + " at Resources path '" + path + "'");
			}
			return asset;
		}

		static GameObject FindInFile(string path, GameObject go, FileContext ctx)
		{
			Transform root = go.transform.Top;
			if (path == "" || path == ".")
			{
				return root.gameObject;
			}
			if (ctx.scene)
			{
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject r in ctx.roots)
				{
					if (r.name == first)
					{
						if (slash < 0)
						{
							return r;
						}
						Transform found = r.transform.Find(path.Substring(slash + 1));
						if (found != null)
						{
							return found.gameObject;
						}
					}
				}
				return null;
			}
			Transform t = root.Find(path);
			if (t == null && path.StartsWith(root.name + "/"))
			{
				t = root.Find(path.Substring(root.name.Length + 1));
			}
			return t != null ? t.gameObject : null;
		}
	}
}
