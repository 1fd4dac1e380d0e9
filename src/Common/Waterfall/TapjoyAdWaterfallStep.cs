using Common.Managers;

namespace Common.Waterfall
{
    public class TapjoyAdWaterfallStep : IAdWaterfallStep
    {
        private readonly string placementSuffix;

        private TapjoyManager tapjoyManager => Manager.Get<TapjoyManager>();

        /// <summary>
        /// The placement shown is the ad tag followed by the suffix.
        /// </summary>
        public TapjoyAdWaterfallStep(string placementSuffix)
        {
            this.placementSuffix = placementSuffix;
        }

        public void ShowInterstitialAd(string adTag, OnShowAdFailed onShowAdFailed)
        {
            tapjoyManager.ShowPlacement(adTag + placementSuffix, shown => {
                if (!shown)
                {
                    onShowAdFailed();
                }
            });
        }

        public void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onShowRewardedAdCompleted,
            OnShowAdFailed onShowAdFailed)
        {
            tapjoyManager.ShowPlacement(adTag + placementSuffix, shown => {
                if (shown)
                {
                    onShowRewardedAdCompleted(true);
                }
                else
                {
                    onShowAdFailed();
                }
            });
        }

        public void ShowBanner(string adTag, OnShowAdFailed onShowAdFailed)
        {
            // Tapjoy has no banner, so the waterfall moves on.
            onShowAdFailed();
        }

        public void HideBanner()
        {
        }
    }
}
