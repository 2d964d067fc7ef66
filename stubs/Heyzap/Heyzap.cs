// Stand-in for the Heyzap ad SDK (an ad network, not rebuilt): HZInterstitialAd and
// HZIncentivizedAd with the members GBNHZshow and GBNHZshowReward call. No ad is fetched or
// drawn. Interstitials are always available; Fetch makes one rewarded video available; Show calls
// the display listener with "show", then "hide", and uses up the fetched video. A rewarded video
// also reports "incentivized_result_complete" before "hide", or "incentivized_result_incomplete"
// once a host has called Skip (not Heyzap's: the player closes the next video early).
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
        static bool skip;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
        public static void Fetch() { fetched = true; }
        public static bool IsAvailable() { return fetched; }
        public static void Skip() { skip = true; }
        public static void Show()
        {
            if (!fetched) return;
            fetched = false;
            if (listener == null) return;
            listener("show", string.Empty);
            listener(skip ? "incentivized_result_incomplete" : "incentivized_result_complete", string.Empty);
            skip = false;
            listener("hide", string.Empty);
        }
    }
}
