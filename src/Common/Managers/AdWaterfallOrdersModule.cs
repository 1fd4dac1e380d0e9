using System;
using UnityEngine;

using Common.Waterfall;
using Common.Model;

namespace Common.Managers {
	public class AdWaterfallOrdersModule : ModelModule {
		
		public AdWaterfallOrdersModule() {
		}

		protected enum WaterfallStepIdentifier {
			TAPJOY_WITH_FLOOR,
			HEYZAP,
			TAPJOY_WITHOUT_FLOOR,
			ADMOB,
			APPODEAL,
			FYBER,
		}

		/// <summary>
		/// Lowercased enum names, e.g. HEYZAP gives "waterfall.&lt;type&gt;.heyzap"; renaming a
		/// member changes the downloaded key.
		/// </summary>
		protected string keyWaterfallPriority(AdWaterfallType type, WaterfallStepIdentifier identifier) {
			return "waterfall." + type.ToString().ToLower() + "." + identifier.ToString().ToLower();
		}

		public override void FillModelDescription (Common.Model.ModelDescription descriptions) {
			foreach(AdWaterfallType type in Enum.GetValues(typeof(AdWaterfallType))) {
				foreach(WaterfallStepIdentifier identifier in Enum.GetValues(typeof(WaterfallStepIdentifier))) {
					// Default -1 leaves every step disabled unless settings give an order of 0 or
					// more.
					descriptions.AddDescription(keyWaterfallPriority(type, identifier), -1);
				}
			}
		}

		public override void OnModelDownloaded () {
			// Steps are rebuilt from scratch on each download, so orders from earlier downloads do
			// not linger.
			AdWaterfall.get.ClearSteps();
			foreach(AdWaterfallType type in Enum.GetValues(typeof(AdWaterfallType))) {
				foreach(WaterfallStepIdentifier identifier in Enum.GetValues(typeof(WaterfallStepIdentifier))) {
					int order = settings.GetInt(keyWaterfallPriority(type, identifier));

					if ( order < 0 ) {
						Debug.Log ("IDENTIFIER " + type.ToString() + " " + identifier.ToString() + " IS DISABLED");
						// A negative order for any type disables the whole manager; both Tapjoy
						// steps share one manager, and nothing here enables it again.
						DisableManagerIfNeeded(identifier);
						continue;
					}

					string stepId;
					IAdWaterfallStep step = null;
					switch(identifier) {
					case WaterfallStepIdentifier.TAPJOY_WITH_FLOOR:
						step = new TapjoyAdWaterfallStep(string.Empty);
						stepId = "tapjoy-with-floor";
						break;
					case WaterfallStepIdentifier.TAPJOY_WITHOUT_FLOOR:
						step = new TapjoyAdWaterfallStep("_nofloor");
						stepId = "tapjoy-without-floor";
						break;
					case WaterfallStepIdentifier.HEYZAP:
						step = new HeyzappAdWaterfallStep();
						stepId = "heyzap";
						break;
					// ADMOB, APPODEAL and FYBER have no step class here, so their orders are
					// ignored.
					default:
						continue;
					}

					AdWaterfall.get.RegisterStep(new AdWaterfallStepInfo(){ stepId = stepId, type = type, order = order, instance = step });
				}
			}
		}

		/// <summary>
		/// Managers absent from the container are skipped silently via the catch below.
		/// </summary>
		private void DisableManagerIfNeeded (WaterfallStepIdentifier identifier) {
			try {
				Manager manager = null;

				switch(identifier) {
				case WaterfallStepIdentifier.TAPJOY_WITH_FLOOR:
					manager = Manager.Get<TapjoyManager>();
					break;
				case WaterfallStepIdentifier.TAPJOY_WITHOUT_FLOOR:
					manager = Manager.Get<TapjoyManager>();
					break;
				case WaterfallStepIdentifier.HEYZAP:
					manager = Manager.Get<HeyzapManagerV2>();
					break;
				default:
					break;
				}

				if ( manager != null ) {
					manager.enabled = false;
				}
			} catch(UndefinedManagerException) {

			}
		}
	}
	
}
