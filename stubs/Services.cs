// Stand-ins for the outside services: Google Analytics, the ad network and the billing service.
// Each writes what it does through Debug.Log.
using System;
using UnityEngine;

public static class GoogleAnalytics
{
    public static void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("analytics event: " + category + " / " + action + " / " + label + " / " + value);
    }

    public static void LogScreenView(string screenName)
    {
        Debug.Log("analytics screen view: " + screenName);
    }
}

// The ad network: a video is always ready unless a test says otherwise.
public static class AdNetwork
{
    public static bool videoReady = true;

    public static void ShowBanner()
    {
        Debug.Log("ad: banner");
    }

    public static void ShowInterstitial()
    {
        Debug.Log("ad: interstitial");
    }

    // Reports true once the video has played to its end, false when no video is ready.
    public static void ShowRewardedVideo(Action<bool> onFinished)
    {
        Debug.Log(videoReady ? "ad: rewarded video played to its end" : "ad: no rewarded video ready");
        onFinished(videoReady);
    }
}

// The billing service: unpaid and nothing owned, unless a test's own call sets paid.
public static class BillingService
{
    public static bool paid;

    public static void Purchase(string productId, Action<bool> onPurchased)
    {
        Debug.Log("purchase " + productId + ": " + (paid ? "paid" : "not paid"));
        onPurchased(paid);
    }

    public static void RestorePurchases(string productId, Action<bool> onRestored)
    {
        Debug.Log("restore " + productId + ": " + (paid ? "owned" : "not owned"));
        onRestored(paid);
    }
}
