// Stand-in for the phone-side analytics and interstitial-ad bridge: logs what it would send or show.
using UnityEngine;

public static class NativeController
{
	public static void trackEvent(string name)
	{
		Debug.Log("trackEvent " + name);
	}

	public static void loadAndShowInterstitial()
	{
		Debug.Log("loadAndShowInterstitial");
	}
}
