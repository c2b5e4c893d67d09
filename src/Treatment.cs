using System.Drawing;

namespace Dalritor
{
	/// <summary>
	/// A quick treatment offered on the treatment view; a null entry in the list stands for a
	/// separator.
	/// </summary>
	public class Treatment : ITreatment
	{
		private readonly TreatmentAction action;

		public string Name { get; }
		public Image Icon { get; }
		public TreatmentScope Scope { get; }

		public Treatment(string name, Image icon, TreatmentScope scope, TreatmentAction action)
		{
			Name = name;
			Icon = icon;
			Scope = scope;
			this.action = action;
		}

		/// <summary>
		/// Patient-scope treatments apply without a tooth; element-scope ones need a tooth.
		/// </summary>
		public bool ApplicableFor(int patientId, int element)
		{
			return Scope == TreatmentScope.Patient || element > 0;
		}

		public bool Perform(int patientId, int? patientTreatmentPlanId, int element, bool historical, out int[] patientProcedureIds)
		{
			return action(patientId, patientTreatmentPlanId, element, historical, out patientProcedureIds);
		}
	}
}
