// Stand-in for the Flurry analytics plug-in: logs each session start and end, page view and event.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlurryAgent
{
	private static readonly FlurryAgent _instance = new FlurryAgent();

	public static FlurryAgent Instance { get { return _instance; } }

	public void onStartSession() { Debug.Log("[Flurry] session start"); }

	public void onEndSession() { Debug.Log("[Flurry] session end"); }

	public void onPageView() { Debug.Log("[Flurry] page view"); }

	public void logEvent(string eventName) { Debug.Log("[Flurry] event " + eventName); }

	public void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Debug.Log("[Flurry] event " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
	}
}
