// Stand-in for an ad service: it prints the ad it shows, and its rewarded video always plays to
// the end.
using System;

public static class AdService
{
    public static void ShowRewardedVideo(Action<bool> closed)
    {
        Console.WriteLine("ads: rewarded video played to the end");
        closed(true);
    }

    public static void ShowInterstitial()
    {
        Console.WriteLine("ads: interstitial shown");
    }
}
