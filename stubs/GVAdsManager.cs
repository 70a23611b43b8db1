// Plain stand-in for the ad network: an interstitial that is asked for is only reported as a
// line; no ad is shown and nothing leaves the machine.
using System;

public class GVAdsManager
{
	public static GVAdsManager instance = new GVAdsManager ();

	public void ShowInterstitial ()
	{
		Console.WriteLine ("ads: interstitial asked for");
	}
}
