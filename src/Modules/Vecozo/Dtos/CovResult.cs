/*
 * Patient data from a coverage check together with its policies. Policies starts as an empty list,
 * so a result with no policies still has a list to iterate unless another value is assigned.
 */
using System;
using System.Collections.Generic;

namespace Dalritor.Modules.Vecozo.Dtos {
	public class CovResult {
		public int PatientId { get; set; }
		public int? Bsn { get; set; }
		public string Initials { get; set; }
		public string LastNamePrefix { get; set; }
		public string LastName { get; set; }
		public DateTime BirthDate { get; set; }
		/// <summary>
		/// 1 is male, 2 is female.
		/// </summary>
		public int Gender { get; set; }
		public bool Deceased { get; set; }
		public List<CovInsurancePolicy> Policies { get; set; } = new List<CovInsurancePolicy>();
	}
}
