/*
 * Adapts Heyzap manager ad calls to the waterfall step interface, mapping each manager callback
 * onto the waterfall's failure or completion delegates. The step holds no state of its own.
 */
using Common.Managers;
using Common.Waterfall;

namespace Common.Waterfall
{
    public class HeyzappAdWaterfallStep : IAdWaterfallStep
    {
        /// <summary>
        /// Looked up through Manager.Get on every access rather than cached.
        /// </summary>
        private HeyzapManagerV2 heyzapManager => Manager.Get<HeyzapManagerV2>();

        public void ShowInterstitialAd(string adTag, OnShowAdFailed onShowAdFailed)
        {
            // Only a FAILED callback is forwarded; every other interstitial callback is ignored.
            heyzapManager.ShowInterstitialAd(adTag, callback => {
                if (callback == HeyzapManagerV2.InterstitialAdCallbackType.FAILED)
                {
                    onShowAdFailed();
                }
            });
        }

        public void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onShowRewardedAdCompleted,
            OnShowAdFailed onShowAdFailed)
        {
            heyzapManager.ShowRewardedAd(adTag, callback =>
            {
                // Watched-till-end maps to true and not-watched to false; unmatched callback
                // values reach neither delegate.
                switch (callback)
                {
                    case HeyzapManagerV2.RewardedAdCallbackType.FAILED:
                        onShowAdFailed();
                        break;
                    case HeyzapManagerV2.RewardedAdCallbackType.VIDEO_WATCHED_TILL_END:
                        onShowRewardedAdCompleted(true);
                        break;
                    case HeyzapManagerV2.RewardedAdCallbackType.VIDEO_NOT_WATCHED_TILL_END:
                        onShowRewardedAdCompleted(false);
                        break;
                }
            });
        }

        public void ShowBanner(string adTag, OnShowAdFailed onShowAdFailed)
        {
            // The banner is placed at the top; on ERROR the failure is reported first, then the
            // banner is hidden.
            heyzapManager.ShowBanner(callback => {
                if (callback == HeyzapManagerV2.BannerAdCallbackType.ERROR)
                {
                    onShowAdFailed();

                    HideBanner();
                }
            }, "top");
        }

        public void HideBanner()
        {
            heyzapManager.HideBanner();
        }
    }
}
