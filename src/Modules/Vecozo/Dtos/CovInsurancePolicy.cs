/*
 * One policy listed in CovResult.Policies; its start and end dates are held as strings, not
 * parsed.
 */
namespace Dalritor.Modules.Vecozo.Dtos {
	public class CovInsurancePolicy {
		public int Uzovi { get; set; }
		public string PolicyNumber { get; set; }
		public CovInsurancePolicyType Type { get; set; }
		public string Code { get; set; }
		public string Name { get; set; }
		public string StartDate { get; set; }
		public string EndDate { get; set; }
	}
}
