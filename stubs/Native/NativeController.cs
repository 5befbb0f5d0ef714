// Stand-in for the phone-side analytics and interstitial-ad bridge: logs what it would send or show.
using System.Collections.Generic;
using UnityEngine;

public static class NativeController
{
	public static List<string> trackedEvents = new List<string>();

	public static void trackEvent(string name)
	{
		trackedEvents.Add(name);
		Debug.Log("trackEvent " + name);
	}

	public static void loadAndShowInterstitial()
	{
		Debug.Log("loadAndShowInterstitial");
	}
}
