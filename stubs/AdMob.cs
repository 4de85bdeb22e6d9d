// Stand-in for the AdMob ad plug-in: each call prints what the game asked for. No network, no ads.
using System;

public enum AdMobBanner
{
    SmartBanner
}

public enum AdMobLocation
{
    BottomCenter
}

public static class AdMob
{
    public static void init(string bannerId, string otherBannerId)
    {
        Console.WriteLine("AdMob: set up");
    }

    public static void requestInterstital(string interstitialId, string otherInterstitialId)
    {
        Console.WriteLine("AdMob: interstitial requested");
    }

    public static void createBanner(AdMobBanner type, AdMobLocation location)
    {
        Console.WriteLine("AdMob: banner " + type + " created at " + location);
    }

    public static void displayInterstital()
    {
        Console.WriteLine("AdMob: interstitial shown");
    }
}
