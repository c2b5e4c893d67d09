
namespace OpenDental.UI {
	///<summary>Indicates the logic used to sort a grid based on its contents.</summary>
	public enum ODGridSortingStrategy {
		/// <summary>
		/// First member, so it is the value an unset column strategy holds.
		/// </summary>
		StringCompare,
		DateParse,
		ToothNumberParse,
		AmountParse
	}
}
