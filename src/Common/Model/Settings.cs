using System.Collections.Generic;

namespace Common.Model {
	/// <summary>
	/// The downloaded key/value strings, read through the description: a key that was not
	/// downloaded, or an int that does not parse, gives the described default.
	/// </summary>
	public class Settings {
		private readonly ModelDescription description;
		private readonly IDictionary<string, string> values;

		public Settings (ModelDescription description, IDictionary<string, string> values) {
			this.description = description;
			this.values = values;
		}

		public int GetInt (string key) {
			string value;
			int number;
			if ( values.TryGetValue(key, out value) && int.TryParse(value, out number) ) {
				return number;
			}
			return (int)description.defaults[key];
		}

		public string GetString (string key) {
			string value;
			return values.TryGetValue(key, out value) ? value : (string)description.defaults[key];
		}
	}
}
