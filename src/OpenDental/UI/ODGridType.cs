/*
 * Grid selection modes, and a YN flag with an Unknown state at 0 beside Yes and No.
 */
namespace OpenDental.UI {
	public enum GridSelectionMode: int {
		None,
		One,
		OneCell,
		MultiExtended
	}

	public enum YN {
		Unknown,
		Yes,
		No
	}
}
