/*
 * Coverage query keyed on birth date and Bsn, both non-nullable, plus policy and address fields;
 * HouseNumber is nullable.
 */
using System;

namespace Dalritor.Modules.Vecozo.Dtos {
	public class CovRequest {
		public DateTime BirthDate { get; set; }
		public int Bsn { get; set; }
		public string InsurancePolicy { get; set; }
		public string PostalCode { get; set; }
		public int? HouseNumber { get; set; }
		public string HouseNumberExt { get; set; }
	}
}
