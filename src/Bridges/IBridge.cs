/*
 * Contract for an external bridge: it reports its name, author and category, takes its settings,
 * then opens for a given patient.
 */
using Dalritor.Data.Dental;

namespace Dalritor.Bridges {
	public enum BridgeType {
		Imaging2D=10000,
		ClearingHouse=10001,
		Service=10002
	}

	public interface IBridge {
		string Name { get; }
		string Author { get; }
		BridgeType Type { get; }
		bool Configure(BridgeSettings settings);
		void Open(BridgeSettings bridgeSettings,Patient patient);
	}
}
