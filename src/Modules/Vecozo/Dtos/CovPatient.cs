/*
 * Patient data held for a coverage check, close to CovResult but with the stored policy number,
 * postal code and house number. Bsn is nullable, and CurrentSearchPath holds a CovSearchPath
 * value.
 */
using System;

namespace Dalritor.Modules.Vecozo.Dtos {
	public class CovPatient {
		public int Id { get; set; }
		public int? Bsn { get; set; }
		public string Initials { get; set; }
		public string LastNamePrefix { get; set; }
		public string LastName { get; set; }
		public DateTime BirthDate { get; set; }
		public int Gender { get; set; }
		public bool Deceased { get; set; }
		public string InsurancePolicy { get; set; }
		public string PostalCode { get; set; }
		public string HouseNumber { get; set; }
		public string HouseNumberExt { get; set; }
		public CovSearchPath CurrentSearchPath { get; set; }
	}
}
