// Stand-in for AdTapsy, the interstitial ad service: a session starts, and a shown ad is printed.
using System;

public static class AdTapsy
{
    static bool session;

    public static event Action OnAdShown;
    public static event Action OnAdSkipped;
    public static event Action OnAdFailedToShow;
    public static event Action OnAdClicked;

    public static void StartSessionAndroid(string appId)
    {
        session = true;
    }

    public static bool isAdReadyToShow()
    {
        return session;
    }

    public static void ShowInterstitial()
    {
        Console.WriteLine("interstitial ad");
        if (OnAdShown != null) OnAdShown();
    }
}
