// Stand-in for the ad service: no ad network is reached, the ad is only logged.
public static class AdService
{
    public static void ShowInterstitial() => UnityEngine.Debug.Log("Ad shows");
}
