/// <summary>
/// Formats a time in whole seconds for the HUD.
/// </summary>
public class TimeBase
{
	public enum TimeFormat
	{
		MS
	}

	/// <summary>
	/// MS gives minutes and seconds, two digits each: 65 gives "01:05".
	/// </summary>
	public static string timeToText(int seconds, TimeFormat format)
	{
		return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
	}
}
