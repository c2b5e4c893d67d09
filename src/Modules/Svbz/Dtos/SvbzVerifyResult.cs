/*
 * Answer to a verification. Each field the request also carries comes back as an
 * SvbzVerifiedField, which pairs the returned value with whether it differs from what was sent.
 * Bsn and City are plain values, and the two indication fields are passed through as text.
 */
using System;

namespace Dalritor.Modules.Svbz.Dtos {
	public class SvbzVerifyResult {
		public string Bsn { get; set; }
		public SvbzVerifiedField<string> FirstName { get; set; }
		public SvbzVerifiedField<string> Initials { get; set; }
		public SvbzVerifiedField<string> LastNamePrefix { get; set; }
		public SvbzVerifiedField<string> LastName { get; set; }
		public SvbzVerifiedField<DateTime?> BirthDate { get; set; }
		public SvbzVerifiedField<SvbzGender> Gender { get; set; }
		public string IndicationPersonalInformationUnderInvestigation { get; set; }
		public SvbzVerifiedField<string> StreetName { get; set; }
		public SvbzVerifiedField<string> HouseNumber { get; set; }
		public SvbzVerifiedField<string> HouseLetter { get; set; }
		public SvbzVerifiedField<string> HouseNumberExt { get; set; }
		public SvbzVerifiedField<string> PostalCode { get; set; }
		public string City { get; set; }
		public string IndicationAddressUnderInvestigation { get; set; }
	}
}
