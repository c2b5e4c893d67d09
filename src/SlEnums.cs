/*
 * Small enumerations for navigation items, medical control state, button alignment, switch states,
 * AGB code kinds and treatment scope.
 */
namespace Dalritor {
	public enum FormNavigationItemType {
		Page,
		Action
	}

	public enum MedicalControlState {
		Unspecified,
		OK,
		Warning
	}

	public enum ModuleButtonAlignment {
		Left,
		Right
	}

	public enum SlSwitchButtonState {
		State1,
		State2
	}

	public enum SoortAgbCode {
		Praktijk,
		Instelling
	}

	public enum TreatmentScope {
		Patient,
		Element
	}
}
