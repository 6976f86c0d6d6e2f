// Stand-in for the Heyzap ads plug-in: no ad network; a fetched ad is available until it is shown, and showing one
// logs it.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) => Debug.Log("HeyzapAds started");
    }

    public static class HZInterstitialAd
    {
        internal static readonly Ad ad = new Ad("HZInterstitialAd");

        public static void Fetch() => ad.available = true;

        public static bool IsAvailable() => ad.available;

        public static void Show() => ad.Show();
    }

    public static class HZVideoAd
    {
        internal static readonly Ad ad = new Ad("HZVideoAd");

        public static void Fetch() => ad.available = true;

        public static bool IsAvailable() => ad.available;

        public static void Show() => ad.Show();
    }

    internal class Ad
    {
        readonly string kind;
        internal bool available;

        internal Ad(string kind) => this.kind = kind;

        internal void Show()
        {
            if (available)
            {
                available = false;
                Debug.Log(kind + " shown");
            }
        }
    }
}
