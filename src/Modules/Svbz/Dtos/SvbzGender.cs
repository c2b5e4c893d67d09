/*
 * Gender for Svbz data, with Unspecified at 0 rather than PatientGender's 9.
 */
namespace Dalritor.Modules.Svbz.Dtos {
	public enum SvbzGender {
		Unspecified,
		Male,
		Female
	}
}
