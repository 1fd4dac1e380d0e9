using UnityEngine;

using Common.Managers;
using Common.Model;

namespace Common.Managers {
	public class LevelSkippingConfigModule : ModelModule {

		public LevelSkippingConfigModule() {
		}

		string keySkipRequirementMinLevels () {
			return "levelskipping.minlevels";
		}

		string keyFailuresCountToSeeRewardedAd () {
			return "rewardedad.minfailures";
		}

		public override void FillModelDescription (Common.Model.ModelDescription descriptions) {
			descriptions.AddDescription(keySkipRequirementMinLevels(), 0);
			descriptions.AddDescription(keyFailuresCountToSeeRewardedAd(), 0);
		}

		public override void OnModelDownloaded () {

		}

		/// <summary>
		/// The default 0 makes every non-negative level skippable.
		/// </summary>
		public bool IsLevelSkippable(int levelNo) {
			int	minLevelNumber = settings.GetInt(keySkipRequirementMinLevels());
			return (levelNo >= minLevelNumber);
		}

		public int GetFailuresCountToSeeRewardedAd() {
			return settings.GetInt(keyFailuresCountToSeeRewardedAd());
		}
	}
}
