using UnityEngine;

using Common.Managers;
using Common.Model;

namespace Common.Managers {
	public class IOSAppURLModule : ModelModule {
		
		public IOSAppURLModule() {
		}
		
		protected string keyiOSAppURL () {
			return "ios.app.url";
		}
		
		public override void FillModelDescription (Common.Model.ModelDescription descriptions) {
			// Empty by default, so callers must handle an empty URL when settings omit this key.
			descriptions.AddDescription(keyiOSAppURL(), string.Empty);
		}
		
		public override void OnModelDownloaded () {

		}

		public string GetiOSAppURL() {
			return settings.GetString(keyiOSAppURL());
		}
	}
}
