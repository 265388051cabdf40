using System;
using System.IO;
using System.Reflection;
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

	protected GameTest()
	{
		Host.Reset();
		Host.RethrowExceptions = true;
		File.WriteAllText(prefsPath, "{}");
		Host.PlayerPrefsPath = prefsPath;
		foreach (Type type in typeof(SceneBase).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition)
			{
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
				{
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
			if (type.TypeInitializer != null)
			{
				type.TypeInitializer.Invoke(null, null);
			}
		}
		Player.setScenes(null);
	}

	public void Dispose()
	{
		Host.Reset();
		File.Delete(prefsPath);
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
