// Stand-in for the Heyzap ad SDK (an ad network, not rebuilt): HZInterstitialAd and
// HZIncentivizedAd with the members GBNHZshow and GBNHZshowReward call. No ad is fetched or
// drawn. Interstitials are always available; Fetch makes one rewarded video available; Show calls
// the display listener with "show", then "hide", and uses up the fetched video.
namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
        public static bool IsAvailable() { return true; }
        public static void Show()
        {
            if (listener == null) return;
            listener("show", string.Empty);
            listener("hide", string.Empty);
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener listener;
        static bool fetched;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
        public static void Fetch() { fetched = true; }
        public static bool IsAvailable() { return fetched; }
        public static void Show()
        {
            if (!fetched) return;
            fetched = false;
            if (listener == null) return;
            listener("show", string.Empty);
            listener("hide", string.Empty);
        }
    }
}
