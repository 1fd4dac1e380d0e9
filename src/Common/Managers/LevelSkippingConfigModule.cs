using UnityEngine;

using Common.Managers;
using Common.Model;

namespace Common.Managers {
	public class LevelSkippingConfigModule : ModelModule {

		public LevelSkippingConfigModule() {
		}

		string keySkipRequirementMinLevels () {
			return "rewardedad.minfailures";
		}

		public override void FillModelDescription (Common.Model.ModelDescription descriptions) {
			descriptions.AddDescription(keySkipRequirementMinLevels(), 0);
		}

		public override void OnModelDownloaded () {

		}

		/// <summary>
		/// Uses the same "rewardedad.minfailures" value as the failure count below; the default 0
		/// makes every non-negative level skippable.
		/// </summary>
		public bool IsLevelSkippable(int levelNo) {
			int	minLevelNumber = settings.GetInt(keySkipRequirementMinLevels());
			return (levelNo >= minLevelNumber);
		}

		public int GetFailuresCountToSeeRewardedAd() {
			return settings.GetInt(keySkipRequirementMinLevels());
		}
	}
}
