using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dalritor.Bridges {
	/// <summary>
	/// Key/value settings of one bridge, stored as JSON in bridges.settings.
	/// </summary>
	public class BridgeSettings {
		private Dictionary<string, string> values = new Dictionary<string, string>();

		public string ReadString(string key, string defaultValue) {
			return values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public void Write(string key, string value) {
			values[key] = value;
		}

		/// <summary>
		/// An empty text gives empty settings.
		/// </summary>
		public void Unserialize(string settings) {
			values = string.IsNullOrWhiteSpace(settings)
				? new Dictionary<string, string>()
				: JsonConvert.DeserializeObject<Dictionary<string, string>>(settings);
		}

		public string Serialize() {
			return JsonConvert.SerializeObject(values);
		}
	}
}
