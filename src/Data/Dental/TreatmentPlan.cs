namespace Dalritor.Data.Dental
{
	/// <summary>
	/// A patient's treatment plan, the one patient_procedures.patient_treatment_plan_id points at;
	/// its code is printed on the cost estimate.
	/// </summary>
	public class TreatmentPlan
	{
		public int ID { get; }
		public int PatientID { get; }
		public string Code { get; }

		public TreatmentPlan(int id, int patientId, string code)
		{
			ID = id;
			PatientID = patientId;
			Code = code;
		}
	}
}
