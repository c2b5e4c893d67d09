namespace Dalritor.Modules.Svbz.Dtos {
	/// <summary>
	/// A value returned by the verification, and whether it differs from the value that was sent.
	/// </summary>
	public class SvbzVerifiedField<T> {
		public bool IsDifferent { get; set; }
		public T Value { get; set; }
	}
}
