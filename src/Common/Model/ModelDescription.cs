using System.Collections.Generic;

namespace Common.Model {
	/// <summary>
	/// The keys a model holds and their defaults, filled by the ModelModules.
	/// </summary>
	public class ModelDescription {
		internal readonly Dictionary<string, object> defaults = new Dictionary<string, object>();

		public void AddDescription (string key, int defaultValue) {
			defaults[key] = defaultValue;
		}

		public void AddDescription (string key, string defaultValue) {
			defaults[key] = defaultValue;
		}
	}
}
