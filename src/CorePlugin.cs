using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Dalritor.Bridges;
using Dalritor.OnlineBooking;

namespace Dalritor
{
	class CorePlugin : Plugin
	{
		/// <summary>
		/// Core plugin that fills the shared lists through named filters. Each filter adds to the
		/// list it receives and must return it for the next filter.
		/// </summary>
		public CorePlugin() : base(
			"Zalvoro.Plugins.Core",
			"Example Vendor B.V. <support@vendor.example>",
			"Provides core functionality")
		{
			// A patient's reminders marked for a popup show when the patient is opened: once its modal
			// loop runs, since Mono disables the windows already open when that loop starts.
			RegisterAction("dialog_patient_open", args =>
			{
				if (args.Length == 1 && args[0] is DialogPatient dialog) dialog.BeginInvoke((MethodInvoker)(() => DialogPatientReminderPopup.ShowForPatient(dialog, dialog.PatientId)));
			});
			// Settings pages are added in this order, which the settings view receives unchanged.
			RegisterFilter<List<SettingsPage>>("get_setting_pages", (value, args) =>
			{
				value.Add(new SettingsPageGeneral());
				value.Add(new SettingsPageBank());
				value.Add(new SettingsPageContact());
				value.Add(new SettingsPageExternalApplications());
				value.Add(new SettingsPageAppointmentBooks());
				value.Add(new SettingsPageAppointmentCategories());
				value.Add(new SettingsPageUserGroups());
				value.Add(new SettingsPageUsers());
				value.Add(new SettingsPageProcedures());
				value.Add(new EmailSettingsPage());
				value.Add(new SmsSettingsPage());
				value.Add(new SettingsPageBackup());
				value.Add(new SettingsPageOnlineBooking());
				value.Add(new Modules.Svbz.SbvzSettingsPage());
				value.Add(new Modules.Vecozo.VecozoSettingsPage());

				return value;
			});

			RegisterFilter<List<MedicalControl>>("get_patient_medical", (value, args) =>
			{
				value.Add(new PatientControlMedialHistory());
				value.Add(new PatientControlMedicalPlan());

				return value;
			});

			// Adds the program's three bridges to the list, keeping any bridges added by other
			// plugins.
			RegisterFilter<List<IBridge>>("get_bridges", (value, args) =>
			{
				value.Add(new DBSWinBridge());
				value.Add(new SoproBridge());
				value.Add(new VisiQuickBridge());
				return value;
			});

			RegisterFilter<List<Permission>>("get_permissions", (value, args) =>
			{
				// Permission keys are stored by string, so renaming them would detach existing
				// grants.
				value.Add(new Permission("modules.financial", Strings.financial, ""));
				value.Add(new Permission("modules.management", Strings.management, ""));
				value.Add(new Permission("appointments.delete", Strings.permission_appointments_delete, ""));

				return value;
			});
		}
	}
}
