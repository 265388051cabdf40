using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public enum Languages
{
	English,
	Russian
}

/// <summary>
/// The game's strings in every language, read once from Resources/Localisation (one string element
/// a key, one attribute a language). The language follows the system language: Russian, or
/// English for any other.
/// </summary>
public class Localisation
{
	private static Dictionary<string, string> strings;

	public static Languages getLanguage()
	{
		if (Application.systemLanguage == SystemLanguage.Russian)
		{
			return Languages.Russian;
		}
		return Languages.English;
	}

	/// <summary>
	/// A key with no string is returned as it is.
	/// </summary>
	public static string GetString(string key)
	{
		if (strings == null)
		{
			load();
		}

		string value;
		if (strings.TryGetValue(key, out value))
		{
			return value;
		}
		SLog.logError("Localisation: no string for key " + key);
		return key;
	}

	private static void load()
	{
		strings = new Dictionary<string, string>();
		TextAsset data = ResourcesBase.load("Localisation") as TextAsset;
		XmlDocument document = new XmlDocument();
		document.LoadXml(data.text);
		string language = getLanguage().ToString();
		foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("string"))
		{
			strings[element.GetAttribute("key")] = element.GetAttribute(language);
		}
	}
}
