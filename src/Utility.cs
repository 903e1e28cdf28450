using System;
using UnityEngine;

/// <summary>
/// Gives the local current time in whole milliseconds since year one.
/// </summary>
public class Utility
{
	public Utility()
	{
	}

	public static long NowMilliseconds {
		get {
			// Ticks are 100 ns each, so dividing by TicksPerMillisecond (10,000) gives
			// milliseconds.
			return DateTime.Now.Ticks / (TimeSpan.TicksPerMillisecond);
		}
	}
}
