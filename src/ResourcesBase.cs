using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads assets by Resources path. A cached load keeps the asset, so later loads of the same path
/// return it without reading it again.
/// </summary>
public class ResourcesBase
{
	private static Dictionary<string, Object> cache = new Dictionary<string, Object>();

	public static Object load(string path)
	{
		return load(path, false);
	}

	public static Object load(string path, bool cached)
	{
		Object resource;

		if (cache.TryGetValue(path, out resource))
		{
			return resource;
		}

		resource = Resources.Load(path);

		if (resource == null)
		{
			SLog.logError("ResourcesBase.load(): resource not found: " + path);
		}
		else if (cached)
		{
			cache[path] = resource;
		}

		return resource;
	}
}
