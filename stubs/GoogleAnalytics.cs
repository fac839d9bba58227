// Stand-in for the Google Analytics plug-in, which can't be had here: it sends nothing; it prints
// and records each event logged.
using System;
using System.Collections.Generic;

public class GoogleAnalyticsV3
{
	public static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();
	public readonly List<string> events = new List<string>();

	public void DispatchHits() { }

	public void StartSession() { }

	public void LogEvent(EventHitBuilder builder)
	{
		string text = builder.category + "/" + builder.action + "/" + builder.label + "/" + builder.value;
		events.Add(text);
		Console.WriteLine("analytics: " + text);
	}
}

public class EventHitBuilder
{
	internal string category, action, label;
	internal long value;

	public EventHitBuilder SetEventCategory(string category) { this.category = category; return this; }
	public EventHitBuilder SetEventAction(string action) { this.action = action; return this; }
	public EventHitBuilder SetEventLabel(string label) { this.label = label; return this; }
	public EventHitBuilder SetEventValue(long value) { this.value = value; return this; }
}
