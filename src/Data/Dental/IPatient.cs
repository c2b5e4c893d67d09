/*
 * Patient details as settable properties: identity number, name parts, gender, birth date, and an
 * address split into street, house number, number suffix, postal code and city.
 */
using System;

namespace Dalritor.Data.Dental {
	public interface IPatient {
		string SSN { get; set; }
		string Initials { get; set; }
		string FirstName { get; set; }
		string LastName { get; set; }
		string LastNamePrefix { get; set; }
		PatientGender Gender { get; set; }
		DateTime BirthDate { get; set; }
		string StreetName { get; set; }
		string PostalCode { get; set; }
		string HouseNumber { get; set; }
		string HouseNumberExtra { get; set; }
		string City { get; set; }
	}
}
