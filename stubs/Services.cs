// Stand-ins for the ad service (ADMOB) and the app store's billing service (Billing). No ad is fetched
// and nothing is sold: what an ad would show is written to the console, and every purchase answers unpaid.
using System;
using UnityEngine;

public class ADMOB
{
    internal static ADMOB instance;
    public BannerView bannerView;

    public static ADMOB Instance() => instance ??= new ADMOB();

    public bool IsNoAd() => PlayerPrefs.GetInt("isNoAd", 0) == 1;

    public void RequestBanner()
    {
        bannerView = new BannerView();
        Debug.Log("ad: banner");
    }

    public void ShowInterstitial() => Debug.Log("ad: interstitial");
}

public class BannerView
{
    public void Destroy() => Debug.Log("ad: banner removed");
}

public static class Billing
{
    /// <summary>Off: every purchase is unpaid. Only test code switches it on.</summary>
    public static bool answersPaid;

    /// <summary>Asks for the product; when paid, hands its id on to onPaid. Returns whether it was paid.</summary>
    public static bool Buy(string productId, Action<string> onPaid)
    {
        Debug.Log("billing: " + productId + (answersPaid ? " paid" : " unpaid"));
        if (answersPaid) onPaid(productId);
        return answersPaid;
    }
}
