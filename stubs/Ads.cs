// Stand-ins for the AdMob ads plug-in and the Flurry analytics agent: they print what was asked
// and do nothing else. No ad or analytics service is reached from here.
using UnityEngine;

public static class AdMob
{
	public static void showInterstitial()
	{
		PlayerLoop.Print("ad: interstitial asked");
	}
}

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();

	public void logEvent(string eventName)
	{
		PlayerLoop.Print("analytics: " + eventName);
	}
}
