/*
 * Four tooth numbering nomenclatures; Universal is 0 and so the default.
 */
namespace OpenDentBusiness {
	public enum ToothNumberingNomenclature {
		Universal,
		FDI,
		Haderup,
		Palmer
	}
}
