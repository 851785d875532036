// Stand-ins for the ad networks (GoogleMobileAds, Unity Ads, AdColony, Vungle), the social sign-in
// and sharing service (FB, FBResult) and the analytics component (GoogleAnalyticsV3). They show
// nothing and reach no server: they log what they are asked to do. An interstitial is loaded once
// LoadAd was called, and no longer after Destroy. FB answers Init and Login through their callbacks
// on the next frame, as a service would; Login logs the player in and Feed logs the post. A Login
// called before Init has answered logs nobody in: its callback answers all the same, and the log
// says so.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { Debug.Log("Ad shown: interstitial " + adUnitId); }
        public void Destroy() { loaded = false; }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static bool initialized;
        public static bool isSupported { get { return true; } }
        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady() { return initialized; }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Ad shown: Unity Ads " + zoneId);
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}

public enum ADCVideoZoneType { None, Interstitial, V4VC }

public static class AdColony
{
    private static bool configured;
    public static Action<bool> OnVideoFinished;

    public static void Configure(string appVersion, string appId, string[] zoneIds) { configured = true; }
    public static bool IsVideoAvailable(string zoneId) { return configured; }

    public static void ShowVideoAd(string zoneId)
    {
        Debug.Log("Ad shown: AdColony " + zoneId);
        if (OnVideoFinished != null) OnVideoFinished(true);
    }
}

public static class VungleAndroid
{
    public static void init(string appId) { }
    public static void playAd(bool incentivized, string user) { Debug.Log("Ad shown: Vungle"); }
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult { }

public static class FB
{
    public static bool IsInitialized { get; internal set; }
    public static bool IsLoggedIn { get; internal set; }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
    {
        Host.Later(() =>
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        });
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        bool initialized = IsInitialized;
        Host.Later(() =>
        {
            if (initialized)
            {
                IsLoggedIn = true;
                Debug.Log("FB.Login " + scope);
            }
            else
            {
                Debug.Log("FB not initialised: Login " + scope + " logged nobody in");
            }
            if (callback != null) callback(new FBResult());
        });
    }

    public static void Logout()
    {
        IsLoggedIn = false;
        Debug.Log("FB.Logout");
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture)
    {
        Debug.Log("FB.Feed " + linkCaption + " | " + linkName + " | " + link);
    }
}

public class GoogleAnalyticsV3 : MonoBehaviour { }
