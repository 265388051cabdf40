using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test starts as a new launch of the game, with the engine reset, its own
/// PlayerPrefs file and the game's static values as a fresh start gives them, and the player's
/// scene list. Exceptions in game code fail the test.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly string prefsPath = Path.GetTempFileName();

	/// <summary>
	/// The game's static values as the first launch (with no saved PlayerPrefs) gives them.
	/// </summary>
	private static Dictionary<FieldInfo, object> freshStatics;

	protected GameTest()
	{
		Host.Reset();
		Host.RethrowExceptions = true;
		// Every test starts from the same language and number format, whatever the machine's.
		Host.Language = "en_US.UTF-8";
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		File.WriteAllText(prefsPath, "{}");
		Host.PlayerPrefsPath = prefsPath;
		if (freshStatics == null)
		{
			freshStatics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(SceneBase).Assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition)
				{
					continue;
				}
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!field.IsLiteral && !field.IsInitOnly)
					{
						freshStatics[field] = field.GetValue(null);
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> fresh in freshStatics)
		{
			fresh.Key.SetValue(null, fresh.Value);
		}
		Player.setScenes(null);
	}

	public void Dispose()
	{
		Host.Reset();
		File.Delete(prefsPath);
		if (levelFolder != null)
		{
			Directory.Delete(levelFolder, true);
		}
	}

	private string levelFolder;

	/// <summary>
	/// Writes a level scene file of the given elements, each "Prefab x y z" with optional extra
	/// JSON keys after it, and plays it as the player does: the boot scene, then the level, past
	/// its fly-in.
	/// </summary>
	protected void StartLevel(string name, int time, params string[] elements)
	{
		StartLevel(name, time, 1.5f, elements);
	}

	protected void StartLevel(string name, int time, float wait, params string[] elements)
	{
		levelFolder = Path.Combine(Path.GetTempPath(), "level-" + Guid.NewGuid());
		Directory.CreateDirectory(levelFolder);
		List<string> objects = new List<string>();
		objects.Add("{\"name\": \"Level\", \"components\": [{\"type\": \"LevelParams\", \"time\": " + time + "}, {\"type\": \"SceneGame\"}]}");
		foreach (string element in elements)
		{
			string[] words = element.Split(new[] { ' ' }, 5);
			objects.Add("{\"prefab\": \"Prefabs/Elements/" + words[0] + "\", \"position\": [" + words[1] + ", " + words[2] + ", " + words[3] + "]"
				+ (words.Length > 4 ? ", " + words[4] : "") + "}");
		}
		File.WriteAllText(Path.Combine(levelFolder, name + ".json"), "{\"objects\": [" + string.Join(",\n", objects) + "]}");
		Player.setScenes(levelFolder);
		Player.start(name);
		Host.Run(wait);
	}

	/// <summary>
	/// Unity's approximate vector equality.
	/// </summary>
	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(expected == actual, "expected " + expected + ", got " + actual);
	}

	protected static ElementBall Ball
	{
		get { return UnityEngine.Object.FindObjectOfType<ElementBall>(); }
	}

	/// <summary>
	/// The folder of test data files beside the tests.
	/// </summary>
	protected static string DataFolder(string name)
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			string candidate = Path.Combine(d.FullName, "tests", name);
			if (Directory.Exists(candidate))
			{
				return candidate;
			}
		}
		throw new DirectoryNotFoundException(name);
	}

	/// <summary>
	/// Typed lines, as the player takes them.
	/// </summary>
	protected static void Type(params string[] lines)
	{
		foreach (string line in lines)
		{
			string[] words = line.Split(new[] { ' ' }, 2);
			Player.command(words[0], words.Length > 1 ? words[1] : "");
		}
	}
}
