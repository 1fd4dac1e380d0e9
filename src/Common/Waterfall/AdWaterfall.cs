using System.Collections.Generic;
using System.Linq;

namespace Common.Waterfall
{
    public class AdWaterfall : MonoBehaviourSingleton<AdWaterfall>
    {
        private readonly List<AdWaterfallStepInfo> steps = new List<AdWaterfallStepInfo>();

        public IEnumerable<AdWaterfallStepInfo> Steps
        {
            get { return steps; }
        }

        public void ClearSteps()
        {
            steps.Clear();
        }

        public void RegisterStep(AdWaterfallStepInfo step)
        {
            steps.Add(step);
        }

        /// <summary>
        /// Tries the REWARDED steps by ascending order; each failure moves on to the next, and
        /// after the last one onCompleted(false) is called.
        /// </summary>
        public void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onCompleted)
        {
            List<AdWaterfallStepInfo> rewarded = steps.Where(step => step.type == AdWaterfallType.REWARDED).OrderBy(step => step.order).ToList();
            ShowRewardedAd(adTag, onCompleted, rewarded, 0);
        }

        private void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onCompleted, List<AdWaterfallStepInfo> rewarded, int index)
        {
            if (index >= rewarded.Count)
            {
                onCompleted(false);
                return;
            }
            rewarded[index].instance.ShowRewardedAd(adTag, onCompleted, () => ShowRewardedAd(adTag, onCompleted, rewarded, index + 1));
        }
    }
}
