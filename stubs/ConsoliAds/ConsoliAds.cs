// Stand-in for the ConsoliAds ad service: it shows no ad, only reports what would be shown.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public string productName = "Game";
}

public static class ConsoliGSSUtills
{
    public static void logScreen(string screen) => Engine.Log("ads screen: " + screen);

    public static void showBanner() => Engine.Log("ads banner");

    public static void showAd(int placement) => Engine.Log("ads interstitial " + placement);
}
