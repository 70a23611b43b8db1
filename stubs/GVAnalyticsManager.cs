// Plain stand-in for the analytics service: each event is only printed by name; nothing leaves
// the machine.
using System;

public class GVAnalyticsManager
{
	public static GVAnalyticsManager instance = new GVAnalyticsManager ();

	public void LogEvent (string eventName)
	{
		Console.WriteLine ("analytics: " + eventName);
	}
}
