// Stand-in for the ad network that the scripts call: no ads are shown; an interstitial is only logged.
using UnityEngine;

public static class AdNetwork
{
    public static void showAdMobInterstitial() => Debug.Log("AdNetwork: interstitial asked for");
    public static string rateUsLink() => "market://details?id=" + Application.identifier;
    public static string moreAppsLink() => "market://search?q=pub:" + Application.companyName;
}
