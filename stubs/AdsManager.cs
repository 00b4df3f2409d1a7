// Stand-in for the ad service: it shows no ad, it only says where a fullscreen one would show.
using System;

public static class AdsManager
{
    public static void ShowFullscreenAd()
    {
        Console.WriteLine("AdsManager: a fullscreen ad would show here");
    }
}
