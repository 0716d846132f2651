// Stand-ins for the Heyzap and Chartboost ad SDKs, which can't be had here: every call does nothing
// and no ad is ever available.
namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int options) { }
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) { }
        public static void Hide() { }
    }

    public static class HZIncentivizedAd
    {
        public static bool IsAvailable() => false;
        public static void Show() { }
    }

    public static class HZInterstitialAd
    {
        public static void Show() { }
    }
}

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class CBExternal
    {
        public static void cacheInterstitial(CBLocation location) { }
    }
}
