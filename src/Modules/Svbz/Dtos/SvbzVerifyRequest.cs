/*
 * Holds the personal and address values for a verification. SvbzVerifyResult returns each of these
 * fields as a value paired with a difference flag, and BirthDate here is nullable.
 */
using System;

namespace Dalritor.Modules.Svbz.Dtos {
	public class SvbzVerifyRequest {
		public string Bsn { get; set; }
		public string FirstName { get; set; }
		public string Initials { get; set; }
		public string LastNamePrefix { get; set; }
		public string LastName { get; set; }
		public DateTime? BirthDate { get; set; }
		public SvbzGender Gender { get; set; }
		public string StreetName { get; set; }
		public string HouseNumber { get; set; }
		public string HouseLetter { get; set; }
		public string HouseNumberExt { get; set; }
		public string PostalCode { get; set; }
	}
}
