using UnityEngine;

using Common.Managers;
using Common.Model;

namespace Common.Managers {
	public class MultiplayerModule : ModelModule {

		public MultiplayerModule() {
		}

		public string keyShowMultiplayer () {
			return "show.multiplayer";
		}

		public bool ShowMultiplayerButton() {
			// Only a positive value shows the button; the default 0 or any negative value hides
			// it.
			return settings.GetInt(keyShowMultiplayer()) > 0;
		}

		public override void FillModelDescription (Common.Model.ModelDescription descriptions) {
			descriptions.AddDescription(keyShowMultiplayer(), 0);
		}

		public override void OnModelDownloaded () {
			Debug.Log ("SHOW MULTI: " + settings.GetInt(keyShowMultiplayer()));
		}
	}
}
