/*
 * Enumerations for patient documents, endodontic state, gender, procedure jaw, procedure status
 * and time quantities.
 */
namespace Dalritor.Data.Dental {
	public enum PatientDocumentType {
		Document,
		File,
		XRay,
		/// <summary>
		/// Image shares XRay's value, so the two cannot be told apart once stored or compared.
		/// </summary>
		Image = XRay
	}

	public enum PatientEndoPulpa {
		AVital,
		Vital
	}

	public enum PatientEndoTreatmentType {
		None,
		Extracted,
		Filed,
		Filling
	}

	public enum PatientGender {
		Unknown=0,
		Male=1,
		Female=2,
		Unspecified=9
	}

	public enum PatientProcedureJaw {
		NotApplicable,
		Maxillary,
		Mandibular
	}

	public enum PatientProcedureStatus {
		Open,
		Performed,
		Closed,
		/// <summary>
		/// Planned is an alias of Open, so a procedure set to Planned reads back as Open.
		/// </summary>
		Planned = Open
	}

	public enum ProcedureQuantityType {
		Minutes5,
		Minutes15,
		Minutes30,
		Hour
	}
}
