/*
 * Callback reporting whether a rewarded ad was watched to its end.
 */
namespace Common.Waterfall
{
    public delegate void OnShowRewardedAdCompleted(bool watchedAdTillTheEnd);
}
