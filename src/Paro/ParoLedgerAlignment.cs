/*
 * Two-way alignment choice; Left is 0 and so the default.
 */
namespace Dalritor.Paro {
	public enum ParoLedgerAlignment {
		Left,
		Right
	}
}
