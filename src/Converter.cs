using System;

/// <summary>
/// Turns distances and times into the texts the screens show.
/// </summary>
public static class Converter
{
	// Example: 1800 gives "1800 m".
	public static string MetersToCurrentUnits(float meters, bool round, bool withUnits)
	{
		string value = (round ? Math.Round(meters) : meters).ToString();
		return withUnits ? value + " m" : value;
	}

	// Example: 3725 gives "01:02:05".
	public static string SecondsToHhMmSs(float seconds)
	{
		TimeSpan time = TimeSpan.FromSeconds((int)seconds);
		return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
	}
}
