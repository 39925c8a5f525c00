// Stand-ins for the ad SDKs (MoPub, Tapjoy, Upsight): each call prints what was asked, and no ad
// ever loads, so the interstitial state never becomes READY.
using UnityEngine;

public class MoPubManager
{
    public enum INTERSTITIAL_STATES { NOT_LOADED, READY }

    public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NOT_LOADED;
}

public class MoPubAndroid
{
    public static void reportApplicationOpen() { Debug.Log("[MoPub] reportApplicationOpen"); }
    public static void requestInterstitialAd(string adUnitId, string keywords) { Debug.Log("[MoPub] requestInterstitialAd " + adUnitId + " (no ad loads)"); }
    public static void showInterstitialAd(string adUnitId) { Debug.Log("[MoPub] showInterstitialAd " + adUnitId); }
}

public class TapjoyPluginAndroid
{
    public static void RequestTapjoyConnect(string appId, string secretKey) { Debug.Log("[Tapjoy] RequestTapjoyConnect " + appId); }
}

public class Upsight
{
    public static void init(string appToken, string appSecret, string gcmProjectNumber) { Debug.Log("[Upsight] init"); }
    public static void requestAppOpen() { Debug.Log("[Upsight] requestAppOpen"); }
    public static void sendContentRequest(string placementId, bool showsOverlayImmediately, bool shouldAnimate, string dimensions) { Debug.Log("[Upsight] sendContentRequest " + placementId + " (no content)"); }
}
