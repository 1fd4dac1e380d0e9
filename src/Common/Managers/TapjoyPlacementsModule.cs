using UnityEngine;

using Common.Managers;
using Common.Model;

namespace Common.Managers {
	public class TapjoyPlacementsModule : ModelModule {

		public TapjoyPlacementsModule(string[] placementsIds) {
			foreach(string placement in placementsIds) {
				// Copy per iteration so each callback captures its own placement id.
				string pl = placement;
				// Runs in the constructor, so TapjoyManager must already be in the container.
				Manager.Get<TapjoyManager>().AddOnConnectedCallback(() => {
					Manager.Get<TapjoyManager>().DefinePlacement(pl);
				});
			}
		}

		public override void FillModelDescription (Common.Model.ModelDescription descriptions) {
		}

		public override void OnModelDownloaded () {
		}
	}
}
