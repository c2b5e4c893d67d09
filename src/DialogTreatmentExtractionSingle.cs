using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.UI;

namespace Dalritor
{
	/// <summary>
	/// Books the extraction of one tooth. A plain extraction is H11 for the first tooth of a
	/// quadrant that day and H16 for each following one; the surgical one is H35.
	/// </summary>
	public class DialogTreatmentExtractionSingle : DialogTreatmentBase
	{
		private readonly RadioButton plainRadioButton = new RadioButton();
		private readonly RadioButton surgicalRadioButton = new RadioButton();
		private readonly CheckBox sutureCheckBox = new CheckBox();

		public DialogTreatmentExtractionSingle(int patientId, int? patientTreatmentPlanId, int element, bool history)
			: base(patientId, patientTreatmentPlanId, element, history)
		{
			Text = "Extraction - " + element;
			ClientSize = new Size(360, 190);
			plainRadioButton.Text = "Extraction";
			plainRadioButton.Checked = true;
			plainRadioButton.SetBounds(20, 20, 320, 24);
			surgicalRadioButton.Text = "Surgical extraction with flap";
			surgicalRadioButton.SetBounds(20, 50, 320, 24);
			sutureCheckBox.Text = "Suturing soft tissues";
			sutureCheckBox.SetBounds(20, 90, 320, 24);
			Controls.AddRange(new Control[] { plainRadioButton, surgicalRadioButton, sutureCheckBox });
			AddDialogButtons(acceptButton_Click);
		}

		/// <summary>
		/// Whether an H11 was already booked today for a tooth in the same quadrant as this one.
		/// </summary>
		private bool QuadrantClaimedToday()
		{
			int quadrant = ((int)Element / 10 - 1) % 4;
			using (MySqlConnection connection = Database.Connection)
			using (MySqlCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT pp.`element` FROM `patient_procedures` pp JOIN `procedures` p ON p.`id` = pp.`procedure_id` WHERE pp.`patient_id` = ?patientId AND p.`code` = 'H11' AND pp.`date_added` = ?date AND pp.`element` IS NOT NULL";
				command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = PatientId;
				command.Parameters.Add("?date", MySqlDbType.Date).Value = DateTime.Today;
				using (MySqlDataReader reader = command.ExecuteReader())
					while (reader.Read())
						if ((Convert.ToInt32(reader["element"]) / 10 - 1) % 4 == quadrant)
							return true;
			}
			return false;
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			string code = surgicalRadioButton.Checked ? "H35" : (QuadrantClaimedToday() ? "H16" : "H11");
			CreatePatientProcedure(code, Element, elementFlags: (int)SlDentalChartElementFlags.Extracted);
			if (sutureCheckBox.Checked)
				CreatePatientProcedure("H26", Element);
			DialogResult = DialogResult.OK;
		}
	}
}
