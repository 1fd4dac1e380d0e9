namespace Common.Waterfall
{
    /// <summary>
    /// One ad network in the waterfall; a step calls onShowAdFailed so the next one is tried.
    /// </summary>
    public interface IAdWaterfallStep
    {
        void ShowInterstitialAd(string adTag, OnShowAdFailed onShowAdFailed);

        void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onShowRewardedAdCompleted, OnShowAdFailed onShowAdFailed);

        void ShowBanner(string adTag, OnShowAdFailed onShowAdFailed);

        void HideBanner();
    }
}
