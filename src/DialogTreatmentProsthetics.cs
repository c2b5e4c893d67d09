/*
 * Books one denture procedure for the patient that is not tied to a tooth. Each list row has a
 * code and possibly a fixed jaw. Rows without a fixed jaw take it from the combo, which is enabled
 * only for those rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalritor.Data.Dental;

namespace Dalritor
{
	/// <summary>
	/// Books a denture for the patient. Per-jaw dentures take the jaw chosen; the complete
	/// dentures name their own jaw.
	/// </summary>
	public class DialogTreatmentProsthetics : DialogTreatmentBase
	{
		private static readonly string[] codes = { "P001", "P002", "P003", "P004", "P020", "P021", "P022", "P023" };
		private static readonly string[] names = { "Partial acrylic denture 1-4 elements", "Partial acrylic denture 5-13 elements", "Frame denture 1-4 elements", "Frame denture 5-13 elements", "Complete denture, upper jaw", "Complete denture, lower jaw", "Complete denture, upper and lower jaw", "Temporary complete denture" };
		/// <summary>
		/// Null means the jaw comes from the combo; the upper-and-lower complete denture is stored
		/// as NotApplicable.
		/// </summary>
		private static readonly PatientProcedureJaw?[] jaws = { null, null, null, null, PatientProcedureJaw.Maxillary, PatientProcedureJaw.Mandibular, PatientProcedureJaw.NotApplicable, null };

		private readonly ListBox kindListBox = new ListBox();
		private readonly ComboBox jawComboBox = new ComboBox();

		public DialogTreatmentProsthetics(int patientId, int? patientTreatmentPlanId, bool history)
			: base(patientId, patientTreatmentPlanId, null, history)
		{
			Text = "Denture";
			ClientSize = new Size(380, 300);
			kindListBox.Items.AddRange(names);
			kindListBox.SetBounds(20, 20, 340, 150);
			kindListBox.SelectedIndexChanged += delegate { jawComboBox.Enabled = jaws[kindListBox.SelectedIndex] == null; };
			jawComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			jawComboBox.Items.AddRange(new object[] { "Upper jaw", "Lower jaw" });
			jawComboBox.SelectedIndex = 0;
			jawComboBox.SetBounds(20, 185, 200, 24);
			Controls.Add(kindListBox);
			Controls.Add(jawComboBox);
			// Selecting row 0 after the handler is attached and both controls exist fires the
			// handler once, so the combo starts enabled to match a per-jaw row.
			kindListBox.SelectedIndex = 0;
			AddDialogButtons(acceptButton_Click);
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			int index = kindListBox.SelectedIndex;
			// For example, row 5 books P021 on the mandible whatever the combo shows, and row 0
			// with "Lower jaw" selected books P001 on the mandible.
			PatientProcedureJaw jaw = jaws[index] ?? (jawComboBox.SelectedIndex == 0 ? PatientProcedureJaw.Maxillary : PatientProcedureJaw.Mandibular);
			CreatePatientProcedure(codes[index], jaw: (int)jaw);
			DialogResult = DialogResult.OK;
		}
	}
}
