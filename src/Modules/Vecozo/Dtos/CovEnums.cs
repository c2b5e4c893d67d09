/*
 * Options for coverage checks; policy types 0 to 5 follow SoortVerzekering's order, with Unknown
 * at 99.
 */
namespace Dalritor.Modules.Vecozo.Dtos {
	public enum CovBulkSearchMethod {
		Active,
		AppointmentDate,
		Procedures
	}

	public enum CovInsurancePolicyType {
		Supplementary=0,
		SupplementaryWithDental=1,
		Awbz=2,
		Basic=3,
		Primary=4,
		Dental=5,
		Unknown=99
	}

	public enum CovSearchPath {
		Bsn,
		InsurancePolicy,
		Address
	}
}
