/*
 * Carries one person's data from an SBV-Z lookup: identity, birth details, gender, municipality of
 * registration and address. FormSvbzSearch stores it in Result when the lookup succeeds, and
 * BirthDate is nullable, so a result can carry no date.
 */
using System;

namespace Dalritor.Modules.Svbz.Dtos {
	public class SvbzLookupResult {
		public string Bsn { get; set; }
		public string FirstName { get; set; }
		public string Initials { get; set; }
		public string LastnamePrefix { get; set; }
		public string Lastname { get; set; }
		public DateTime? BirthDate { get; set; }
		public string BirthPlace { get; set; }
		public string BirthCountry { get; set; }
		public SvbzGender Gender { get; set; }
		public string MunicipalityOfRegistration { get; set; }
		public string StreetName { get; set; }
		public string HouseNumber { get; set; }
		public string HouseLetter { get; set; }
		public string HouseNumberExt { get; set; }
		public string HouseNumberIndication { get; set; }
		public string PostalCode { get; set; }
		public string City { get; set; }
	}
}
