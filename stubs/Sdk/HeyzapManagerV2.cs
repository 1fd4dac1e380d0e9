// Stand-in for the Heyzap ad SDK's manager. No ad network is here: each call answers at once
// with the outcome its public field holds, by default that no ad could be shown.
using System;

namespace Common.Managers
{
    public class HeyzapManagerV2 : Manager
    {
        public enum InterstitialAdCallbackType { SHOWN, FAILED }

        public enum RewardedAdCallbackType { VIDEO_WATCHED_TILL_END, VIDEO_NOT_WATCHED_TILL_END, FAILED }

        public enum BannerAdCallbackType { SHOWN, ERROR }

        public InterstitialAdCallbackType interstitialOutcome = InterstitialAdCallbackType.FAILED;
        public RewardedAdCallbackType rewardedOutcome = RewardedAdCallbackType.FAILED;
        public BannerAdCallbackType bannerOutcome = BannerAdCallbackType.ERROR;
        public bool bannerShown;

        public override void Init()
        {
        }

        public void ShowInterstitialAd(string adTag, Action<InterstitialAdCallbackType> callback)
        {
            callback(interstitialOutcome);
        }

        public void ShowRewardedAd(string adTag, Action<RewardedAdCallbackType> callback)
        {
            callback(rewardedOutcome);
        }

        public void ShowBanner(Action<BannerAdCallbackType> callback, string position)
        {
            bannerShown = true;
            callback(bannerOutcome);
        }

        public void HideBanner()
        {
            bannerShown = false;
        }
    }
}
