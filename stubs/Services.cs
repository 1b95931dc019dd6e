// Stand-ins for the ad networks (Unity Ads, Chartboost) and Play Games: each call prints what was asked.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId) => Console.WriteLine("Unity Ads: started for " + gameId);
    }
}

namespace ChartboostSDK
{
    public enum CBLocation { MainMenu }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial at " + location);
    }
}

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static void Activate() => Console.WriteLine("Play Games: activated");
    }
}
