/*
 * Lists the three ad formats a waterfall can serve.
 */
namespace Common.Waterfall
{
    public enum AdWaterfallType
    {
        INTERSTITIAL,
        REWARDED,
        BANNER
    }
}
