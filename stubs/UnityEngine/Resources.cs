// Part of the stand-in for the Unity engine: Resources.Load reads <Host.ResourcesRoot>/<path>.<ext>.
// The extension gives the asset: .json a prefab (a GameObject template outside the scenes, see
// Prefabs.cs), .mat a Material, .png a Texture2D (a Sprite when a Sprite is asked for), .wav an
// AudioClip, .xml a TextAsset holding the file's text. Apart from prefabs and text assets the
// files are blank placeholders: the asset carries only the file's name. A missing file gives null. Paths match files and folders ignoring case; loaded assets are cached per path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		static readonly string[] extensions =
		{
			".json", ".mat", ".png", ".wav", ".xml"
		};

		internal static void ClearCache()
		{
			cache.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>The asset at the path of a type assignable to systemTypeInstance, or null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (string file in Candidates(path))
			{
				string ext = Path.GetExtension(file).ToLowerInvariant();
				Type kind = KindOf(ext);
				if (kind == typeof(Texture2D) && systemTypeInstance == typeof(Sprite))
				{
					kind = typeof(Sprite);
				}
				if (kind == null || !systemTypeInstance.IsAssignableFrom(kind))
				{
					continue;
				}
				string key = file + "|" + kind.Name;
				Object asset;
				if (!cache.TryGetValue(key, out asset) || !Object.IsAlive(asset))
				{
					asset = Create(file, kind);
					cache[key] = asset;
				}
				return asset;
			}
			return null;
		}

		static Type KindOf(string ext)
		{
			switch (ext)
			{
				case ".json":
					return typeof(GameObject);
				case ".mat":
					return typeof(Material);
				case ".png":
					return typeof(Texture2D);
				case ".wav":
					return typeof(AudioClip);
				case ".xml":
					return typeof(TextAsset);
			}
			return null;
		}

		static Object Create(string file, Type kind)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			Object asset;
			if (kind == typeof(GameObject))
			{
				return PrefabLoader.LoadPrefab(file);
			}
			else if (kind == typeof(Material))
			{
				asset = new Material();
			}
			else if (kind == typeof(Texture2D))
			{
				asset = new Texture2D(0, 0);
			}
			else if (kind == typeof(TextAsset))
			{
				TextAsset text = new TextAsset();
				text.text = File.ReadAllText(file);
				asset = text;
			}
			else if (kind == typeof(Sprite))
			{
				Texture2D texture = new Texture2D(0, 0);
				texture.name = name;
				asset = Sprite.Create(texture, new Rect(0f, 0f, 0f, 0f), new Vector2(0.5f, 0.5f));
			}
			else
			{
				asset = (Object)Activator.CreateInstance(kind, true);
			}
			asset.name = name;
			return asset;
		}

		/// <summary>Files "<root>/<path>.<known extension>", folders and names matched ignoring case.</summary>
		static List<string> Candidates(string path)
		{
			List<string> result = new List<string>();
			string dir = Host.ResourcesRoot;
			string[] parts = path.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || !Directory.Exists(dir))
			{
				return result;
			}
			for (int i = 0; i < parts.Length - 1; i++)
			{
				string next = null;
				foreach (string d in Directory.GetDirectories(dir))
				{
					if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase))
					{
						next = d;
						if (Path.GetFileName(d) == parts[i])
						{
							break;
						}
					}
				}
				if (next == null)
				{
					return result;
				}
				dir = next;
			}
			string last = parts[parts.Length - 1];
			string[] files = Directory.GetFiles(dir);
			foreach (string ext in extensions)
			{
				foreach (string f in files)
				{
					if (string.Equals(Path.GetFileName(f), last + ext, StringComparison.OrdinalIgnoreCase))
					{
						result.Add(f);
					}
				}
			}
			return result;
		}
	}
}
