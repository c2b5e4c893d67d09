using System.Drawing;

namespace Dalritor {
	public interface IPlugin {
		string Name { get; }
		string Author { get; }
		string Description { get; }
	}

	public interface IService {
		void Start();
		void Stop();
	}

	public interface ITreatment {
		string Name { get; }
		Image Icon { get; }
		bool ApplicableFor(int patientId,int element);
		bool Perform(int patientId,int? patientTreatmentPlanId,int element,bool historical,out int[] patientProcedureIds);
	}

	public delegate void ModuleButtonAction(ModuleButton button);

	/// <summary>
	/// Returns the same type it receives, so filters can be chained.
	/// </summary>
	public delegate T PluginFilterCallback<T>(T value,params object[] args);

	/// <summary>
	/// Same signature as ITreatment.Perform, so a Perform method fits this delegate.
	/// </summary>
	public delegate bool TreatmentAction(int patientId,int? patientTreatmentPlanId,int element,bool historical,out int[] patientProcedureIds);
}
