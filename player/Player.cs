// The short start: does Unity's part of starting the game on this machine, and no more. It names
// the scenes in build order (Boot.json and MainMenu.json beside this file, then the scene files of
// the folder it is given, levels by world and number), starts the first one, runs the frames of
// the engine stand-in and takes input from typed lines:
//   wait SECONDS | down KEY | up KEY | key KEY | click PATH | touch X Y | drag X Y | lift
//   screen | where NAME | quit
// With FIRST_SCENE the boot scene runs its first frame, then that scene is loaded at the next.
// Each input line is followed by one frame; "key" is down, a frame, up, a frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	/// <summary>
	/// The folder holding Boot.json, found from the current directory or the program's own.
	/// </summary>
	public static string getPlayerFolder()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				foreach (string candidate in new[] { d.FullName, Path.Combine(d.FullName, "player") })
				{
					if (File.Exists(Path.Combine(candidate, "Boot.json")) && File.Exists(Path.Combine(candidate, "Player.csproj")))
					{
						return candidate;
					}
				}
			}
		}
		throw new DirectoryNotFoundException("player folder with Boot.json not found");
	}

	/// <summary>
	/// Boot (index 0) and MainMenu (index 1), then the folder's scene files: levels by world and
	/// number, then the others by name. A file named as a built-in scene takes its place.
	/// </summary>
	public static void setScenes(string scenesDir)
	{
		string playerFolder = getPlayerFolder();
		List<Host.SceneEntry> scenes = new List<Host.SceneEntry>();
		scenes.Add(new Host.SceneEntry("Boot", Path.Combine(playerFolder, "Boot.json")));
		scenes.Add(new Host.SceneEntry("MainMenu", Path.Combine(playerFolder, "MainMenu.json")));

		if (scenesDir != null)
		{
			List<string> files = new List<string>(Directory.GetFiles(scenesDir, "*.json"));
			files.Sort((a, b) => sceneOrder(a).CompareTo(sceneOrder(b)));
			foreach (string file in files)
			{
				string name = Path.GetFileNameWithoutExtension(file);
				Host.SceneEntry builtIn = scenes.Find(s => s.name == name);
				if (builtIn != null)
				{
					builtIn.path = file;
				}
				else
				{
					scenes.Add(new Host.SceneEntry(name, file));
				}
			}
		}
		Host.SetScenes(scenes.ToArray());
	}

	private static string sceneOrder(string file)
	{
		string name = Path.GetFileNameWithoutExtension(file);
		Match level = Regex.Match(name, @"^world(\d+)_level(\d+)$");
		if (level.Success)
		{
			return "0" + int.Parse(level.Groups[1].Value).ToString("D4") + int.Parse(level.Groups[2].Value).ToString("D4");
		}
		return "1" + name;
	}

	public static int Main(string[] args)
	{
		setScenes(args.Length > 0 ? args[0] : null);
		start(args.Length > 1 ? args[1] : null);

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			string rest = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				if (!command(words[0], rest))
				{
					break;
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("? " + line + ": " + e.Message);
			}
		}
		if (Host.QuitRequested)
		{
			Console.WriteLine("(the game quit)");
		}
		return 0;
	}

	/// <summary>
	/// Starts the boot scene. A first scene is loaded from the boot scene's first frame, as a load asked
	/// in Unity's first frame: it replaces the boot scene after that frame's Start calls.
	/// </summary>
	public static void start(string firstScene)
	{
		Host.LoadFirstScene(0);
		if (firstScene != null)
		{
			Host.RunFrames(1);
			// The boot scene's kept objects, such as the SoundController, come along to the first scene.
			UnityEngine.SceneManagement.SceneManager.LoadScene(firstScene);
		}
	}

	/// <summary>
	/// Runs one typed command; false ends the input.
	/// </summary>
	public static bool command(string verb, string rest)
	{
		switch (verb)
		{
		case "wait":
			Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
			return true;
		case "down":
			Input.SetKey(rest, true);
			break;
		case "up":
			Input.SetKey(rest, false);
			break;
		case "key":
			Input.SetKey(rest, true);
			Host.Step();
			Input.SetKey(rest, false);
			break;
		case "click":
			click(rest);
			break;
		case "touch":
		case "drag":
			string[] xy = rest.Split(' ');
			Input.SetTouch(0, new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
			break;
		case "lift":
			Input.EndTouch(0);
			break;
		case "screen":
			Console.Write(screen());
			return true;
		case "where":
			where(rest);
			return true;
		case "quit":
			return false;
		default:
			Console.WriteLine("? unknown command: " + verb);
			return true;
		}
		Host.Step();
		return true;
	}

	/// <summary>
	/// The active object at a path from a root object, such as "MainMenuCanvas/ButtonPlay".
	/// </summary>
	public static GameObject findActive(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		foreach (GameObject root in Host.RootObjects())
		{
			if (root.name == parts[0] && root.activeInHierarchy)
			{
				Transform found = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
				if (found != null && found.gameObject.activeInHierarchy)
				{
					return found.gameObject;
				}
			}
		}
		return null;
	}

	private static void click(string path)
	{
		GameObject go = findActive(path);
		Button button = go != null ? go.GetComponent<Button>() : null;
		if (button == null || !button.enabled || !button.interactable)
		{
			Console.WriteLine("? no active, interactable button at " + path);
			return;
		}
		button.onClick.Invoke();
	}

	private static void where(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("? no active object " + name);
			return;
		}
		Transform t = go.transform;
		Console.WriteLine("where " + name + ": position " + t.position + " forward " + t.forward + " up " + t.up);
	}

	/// <summary>
	/// The active scene, the popups, and under each active canvas every active Text, Button and
	/// enabled Image.
	/// </summary>
	public static string screen()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.AppendLine("scene " + Application.loadedLevelName);
		List<string> popups = new List<string>();
		foreach (PopupBase popup in UnityEngine.Object.FindObjectsOfType<PopupBase>())
		{
			popups.Add(popup._name);
		}
		sb.AppendLine("popups: " + (popups.Count > 0 ? string.Join(", ", popups) : "none"));
		foreach (GameObject root in Host.RootObjects())
		{
			if (root.activeInHierarchy)
			{
				findCanvases(root.transform, sb);
			}
		}
		return sb.ToString();
	}

	private static void findCanvases(Transform t, System.Text.StringBuilder sb)
	{
		if (t.GetComponent<Canvas>() != null)
		{
			sb.AppendLine("canvas " + t.name);
			describe(t, t.name, sb);
			return;
		}
		for (int i = 0; i < t.childCount; i++)
		{
			if (t.GetChild(i).gameObject.activeSelf)
			{
				findCanvases(t.GetChild(i), sb);
			}
		}
	}

	private static void describe(Transform t, string path, System.Text.StringBuilder sb)
	{
		Text text = t.GetComponent<Text>();
		if (text != null && text.enabled)
		{
			sb.AppendLine("  text " + path + ": \"" + text.text + "\"");
		}
		Button button = t.GetComponent<Button>();
		if (button != null && button.enabled)
		{
			sb.AppendLine("  button " + path + (button.interactable ? "" : " (not interactable)"));
		}
		Image image = t.GetComponent<Image>();
		if (image != null && image.enabled && button == null)
		{
			sb.AppendLine("  image " + path);
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				describe(child, path + "/" + child.name, sb);
			}
		}
	}
}
