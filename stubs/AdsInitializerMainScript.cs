// Stand-in for the ad services (Unity Ads, AdMob, Chartboost): no ad is loaded, shown or paid; each
// call prints the ad it would show.
using System;

public class AdsInitializerMainScript
{
    public static void showUnityAds() => Console.WriteLine("[ad] Unity Ads interstitial");
    public static void showAdmobInter() => Console.WriteLine("[ad] AdMob interstitial");
    public static void showChartBoostInterstitial() => Console.WriteLine("[ad] Chartboost interstitial");
    public static void showAdmobBannerView() => Console.WriteLine("[ad] AdMob banner");
}
