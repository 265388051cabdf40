using UnityEngine;

/// <summary>
/// Static wrappers that pass messages to Unity's Debug log.
/// </summary>
public class SLog
{

	public SLog ()
	{
	}

	public static void logError (string message)
	{
		Debug.LogError (message);
	}

	public static void log (string message)
	{
		Debug.Log (message);
	}
}
