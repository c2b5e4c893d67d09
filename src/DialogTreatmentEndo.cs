/*
 * Edits the endodontic record of one tooth and, unless the box is unchecked, books a root canal
 * procedure for it. OK first writes the canal count, pulp state, treatment type and notes back to
 * the PatientEndo passed in and saves it. It then optionally creates the procedure, whose code and
 * canal flags follow the canal count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalritor.Data.Dental;
using Dalritor.UI;

namespace Dalritor
{
	/// <summary>
	/// Records the endodontic state of one tooth (canals, pulp, treatment, notes) and books the
	/// root canal treatment for its number of canals: E13, E14, E16 or E17.
	/// </summary>
	public class DialogTreatmentEndo : DialogTreatmentBase
	{
		private readonly PatientEndo endo;
		private readonly NumericUpDown canalsNumericUpDown = new NumericUpDown();
		private readonly ComboBox pulpaComboBox = new ComboBox();
		private readonly ComboBox treatmentComboBox = new ComboBox();
		private readonly TextBox notesTextBox = new TextBox();
		private readonly CheckBox bookCheckBox = new CheckBox();

		public DialogTreatmentEndo(int patientId, PatientEndo endo, int? patientTreatmentPlanId, int element, bool history)
			: base(patientId, patientTreatmentPlanId, element, history)
		{
			this.endo = endo;
			Text = "Endodontics - " + element;
			ClientSize = new Size(400, 330);

			AddRow("Canals", canalsNumericUpDown, 20);
			canalsNumericUpDown.Minimum = 1;
			canalsNumericUpDown.Maximum = 5;
			// Clamped to the 1–5 range, so a stored count outside it does not fail when assigned
			// to the spinner.
			canalsNumericUpDown.Value = Math.Max(1, Math.Min(5, endo.CanalCount));

			AddRow("Pulp", pulpaComboBox, 55);
			pulpaComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			pulpaComboBox.Items.AddRange(Enum.GetNames(typeof(PatientEndoPulpa)));
			// The combo index is used as the enum value both here and on OK. This holds as long as
			// the enum's values run 0, 1, 2 … in declaration order.
			pulpaComboBox.SelectedIndex = (int)endo.Pulpa;

			AddRow("Treatment", treatmentComboBox, 90);
			treatmentComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			treatmentComboBox.Items.AddRange(Enum.GetNames(typeof(PatientEndoTreatmentType)));
			treatmentComboBox.SelectedIndex = (int)endo.Treatment;

			AddRow("Notes", notesTextBox, 125);
			notesTextBox.Multiline = true;
			notesTextBox.Height = 100;
			notesTextBox.Text = endo.Notes;

			bookCheckBox.Text = "Book root canal treatment";
			bookCheckBox.Checked = true;
			bookCheckBox.SetBounds(120, 235, 260, 24);
			Controls.Add(bookCheckBox);
			AddDialogButtons(acceptButton_Click);
		}

		/// <summary>
		/// Puts the caption at x 20, 3 pixels below the row top, and the control at x 120 with the
		/// same top.
		/// </summary>
		private void AddRow(string caption, Control control, int top)
		{
			var label = new Label { Text = caption };
			label.SetBounds(20, top + 3, 95, 20);
			control.SetBounds(120, top, 260, 24);
			Controls.Add(label);
			Controls.Add(control);
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			int canals = (int)canalsNumericUpDown.Value;
			endo.CanalCount = canals;
			endo.Pulpa = (PatientEndoPulpa)pulpaComboBox.SelectedIndex;
			endo.Treatment = (PatientEndoTreatmentType)treatmentComboBox.SelectedIndex;
			endo.Notes = notesTextBox.Text;
			// The record is saved whether or not a procedure is booked.
			endo.Save();

			if (bookCheckBox.Checked)
			{
				// One canal flag per canal, from EndoCanal1 upwards.
				int canalFlags = 0;
				for (int i = 0; i < canals; i++)
					canalFlags |= (int)SlDentalChartElementFlags.EndoCanal1 << i;
				// 1 canal books E13, 2 canals book E14, 3 book E16, and 4 or 5 book E17.
				string code = canals == 1 ? "E13" : canals == 2 ? "E14" : canals == 3 ? "E16" : "E17";
				CreatePatientProcedure(code, Element, elementFlags: canalFlags);
			}
			DialogResult = DialogResult.OK;
		}
	}
}
