/*
 * Collects how an appointment is cancelled. The caller sets the colour, description and who
 * cancelled, shows the dialog and reads the choices back after OK. Each time it becomes visible it
 * clears the reason, waiting-list choice and fee, then reads the fee settings. The fee is offered
 * only when it is enabled, a procedure is set and that procedure has a price. Choosing patient
 * cancellation ticks the fee, and choosing the practice clears it.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Dalritor
{
	/// <summary>
	/// Cancels an appointment: who cancelled, an optional cancellation fee (the procedure and rules
	/// of the appointments.cancellation.fee.* settings) and an optional waiting-list entry.
	/// </summary>
	public class DialogAppointmentCancel : FormBase
	{
		private readonly Label descriptionLabel = new Label { TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0) };
		private readonly RadioButton clinicRadioButton = new RadioButton { Text = "Cancelled by the practice" };
		private readonly RadioButton patientRadioButton = new RadioButton { Text = "Cancelled by the patient" };
		private readonly CheckBox feeCheckBox = new CheckBox { Text = "Charge a cancellation fee" };
		private readonly TextBox feeTextBox = new TextBox();
		private readonly CheckBox reservationCheckBox = new CheckBox { Text = "Put the patient on the waiting list" };
		private readonly TextBox reasonTextBox = new TextBox { Multiline = true };

		public DateTime Date { get; set; }

		public Color Color
		{
			// The text colour is picked by Renderer.BlackOrWhite from the background.
			set { descriptionLabel.BackColor = value; descriptionLabel.ForeColor = Renderer.BlackOrWhite(value); }
		}

		public string Description
		{
			set { descriptionLabel.Text = value; }
		}

		public bool CancelledByClinic
		{
			get { return clinicRadioButton.Checked; }
			// Sets both buttons so exactly one ends up checked.
			set { clinicRadioButton.Checked = value; patientRadioButton.Checked = !value; }
		}

		public bool ChargeFee
		{
			get { return feeCheckBox.Checked; }
			set { feeCheckBox.Checked = value; }
		}

		public int FeeProcedureId { get; private set; }

		public decimal Fee
		{
			// Read in the current culture; text that does not parse gives 0.
			get { return decimal.TryParse(feeTextBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal fee) ? fee : 0; }
		}

		public bool Reservation => reservationCheckBox.Checked;

		public string Reason => reasonTextBox.Text;

		public DialogAppointmentCancel()
		{
			Text = "Cancel appointment";
			ClientSize = new Size(440, 100);
			int y = 20;
			AgendaDialogs.Row(this, ref y, null, descriptionLabel, 44);
			AgendaDialogs.Row(this, ref y, null, clinicRadioButton);
			AgendaDialogs.Row(this, ref y, null, patientRadioButton);
			AgendaDialogs.Row(this, ref y, null, feeCheckBox);
			AgendaDialogs.Row(this, ref y, "Fee", feeTextBox);
			AgendaDialogs.Row(this, ref y, null, reservationCheckBox);
			AgendaDialogs.Row(this, ref y, "Reason", reasonTextBox, 60);
			AgendaDialogs.Buttons(this, y);
			// a cancellation by the patient is the one that is charged
			patientRadioButton.CheckedChanged += (s, e) => ChargeFee = feeCheckBox.Enabled && patientRadioButton.Checked;
		}

		/// <summary>The fee rules are read each time the (reused) dialog is shown.</summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Hiding the dialog changes nothing.
			if (!Visible) return;

			reasonTextBox.Text = "";
			reservationCheckBox.Checked = false;
			FeeProcedureId = 0;
			feeTextBox.Text = "";
			int procedureId = Preferences.GetInt("appointments.cancellation.fee.procedure", 0);
			// Both the enabled setting and a procedure id above 0 are needed before the price is
			// looked up.
			if (Preferences.GetBool("appointments.cancellation.fee.enabled", false) && procedureId > 0)
			{
				using (MySqlConnection connection = Database.Connection)
				{
					using (MySqlCommand command = connection.CreateCommand())
					{
						command.CommandText = "SELECT `price` FROM `procedures` WHERE `id` = ?procedureId";
						command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = procedureId;
						object price = command.ExecuteScalar();
						// A missing procedure or a NULL price leaves the fee unavailable.
						if (price != null && price != DBNull.Value)
						{
							FeeProcedureId = procedureId;
							// Shown with two decimals in the current culture, e.g. 25 as 25.00
							// where the decimal separator is a point.
							feeTextBox.Text = Convert.ToDecimal(price).ToString("N2");
						}
					}
				}
			}
			// The fee can be ticked only when a price was found.
			feeCheckBox.Enabled = FeeProcedureId > 0;
			// Editable only when the fixed setting is turned off.
			feeTextBox.ReadOnly = Preferences.GetBool("appointments.cancellation.fee.fixed", true);
			// A fee ticked earlier stays ticked, and a patient cancellation ticks it; with no
			// price it is always cleared.
			ChargeFee = feeCheckBox.Enabled && (ChargeFee || !CancelledByClinic);
		}
	}
}
