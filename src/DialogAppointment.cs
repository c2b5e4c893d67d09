/*
 * Edits one appointment through properties that map database ids and values onto the dialog's
 * controls. The constructor lays out the rows, loads categories and providers, and preselects the
 * default category and the logged-in provider. From then on it copies a chosen category's duration
 * unless ManualDuration is set. LoadAppointment fills the fields from a stored row and remembers
 * its id. When OK closes the dialog, OnFormClosing calls Accept, which validates and, for a loaded
 * appointment, updates its row; subclasses override PatientPicked and Accept.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalritor
{
	/// <summary>
	/// Edits an appointment: patient, category, provider, day, start, duration and notes. The caller
	/// writes the row; DialogAppointmentNew inserts its own.
	/// </summary>
	public class DialogAppointment : FormBase
	{
		/// <summary>
		/// Holds the patient entries; PatientId reads the first one. Protected, so subclasses reach
		/// it directly.
		/// </summary>
		protected readonly ListBox patientsListBox = new ListBox();
		private readonly ComboBox categoryComboBox = new ComboBox();
		private readonly ComboBox userComboBox = new ComboBox();
		private readonly DateTimePicker datePicker = new DateTimePicker { Format = DateTimePickerFormat.Short };
		private readonly DateTimePicker timePicker = AgendaDialogs.TimePicker();
		private readonly NumericUpDown durationBox = AgendaDialogs.MinutesBox();
		private readonly TextBox notesTextBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical };

		public int PatientId
		{
			// 0 when the list is empty, as after setting an id with no patient row.
			get { return patientsListBox.Items.Count > 0 ? ((AgendaDialogs.Entry)patientsListBox.Items[0]).Id : 0; }
			// Replaces any listed patient; an id with no patient row leaves the list empty.
			set { patientsListBox.Items.Clear(); AddPatient(value); }
		}

		public DateTime Date
		{
			get { return datePicker.Value.Date; }
			set { datePicker.Value = value.Date; }
		}

		public TimeSpan Time
		{
			// Only hours and minutes count; seconds are dropped.
			get { return new TimeSpan(timePicker.Value.Hour, timePicker.Value.Minute, 0); }
			// The picker needs a full date, so the time is laid on today.
			set { timePicker.Value = DateTime.Today.Add(value); }
		}

		public int AppointmentCategoryId
		{
			get { return AgendaDialogs.SelectedId(categoryComboBox); }
			set { AgendaDialogs.Select(categoryComboBox, value); }
		}

		public int Duration
		{
			get { return (int)durationBox.Value; }
			// Clamped to the box's range, since assigning outside it throws: 0 becomes 1 and 2000
			// becomes 1440.
			set { durationBox.Value = Math.Max(durationBox.Minimum, Math.Min(durationBox.Maximum, value)); }
		}

		public int UserId
		{
			get { return AgendaDialogs.SelectedId(userComboBox); }
			set { AgendaDialogs.Select(userComboBox, value); }
		}

		public string Notes
		{
			get { return notesTextBox.Text; }
			set { notesTextBox.Text = value ?? ""; }
		}

		/// <summary>When set, picking a category keeps the duration instead of taking the category's.</summary>
		public bool ManualDuration { get; set; }

		public DialogAppointment()
		{
			Text = Strings.appointment_book;
			ClientSize = new System.Drawing.Size(460, 100);
			int y = 20;
			AgendaDialogs.Row(this, ref y, "Patient", patientsListBox, 64);
			Button patientButton = new Button { Text = "Patient..." };
			AgendaDialogs.Row(this, ref y, null, patientButton, 28);
			patientButton.Width = 110;
			patientButton.Left = patientsListBox.Left;
			patientButton.Click += patientButton_Click;
			AgendaDialogs.Row(this, ref y, Strings.appointment_category, categoryComboBox);
			AgendaDialogs.Row(this, ref y, Strings.provider, userComboBox);
			AgendaDialogs.Row(this, ref y, Strings.date, datePicker);
			AgendaDialogs.Row(this, ref y, Strings.time, timePicker);
			AgendaDialogs.Row(this, ref y, Strings.duration, durationBox);
			AgendaDialogs.Row(this, ref y, "Notes", notesTextBox, 70);
			AgendaDialogs.Buttons(this, y);

			AgendaDialogs.FillCategories(categoryComboBox);
			AgendaDialogs.FillUsers(userComboBox);
			// If several categories are flagged default, the last one wins.
			foreach (AgendaDialogs.Entry entry in categoryComboBox.Items)
			{
				if (entry.Default) categoryComboBox.SelectedItem = entry;
			}
			// Preselects the logged-in user when they are among the listed active users; otherwise
			// no provider is selected.
			if (Program.User != null) UserId = Program.User.Id;
			// Subscribed after the default category is chosen, so that first selection does not
			// change Duration. Categories with a duration of 0 leave it alone.
			categoryComboBox.SelectedIndexChanged += (s, e) =>
			{
				if (!ManualDuration && categoryComboBox.SelectedItem is AgendaDialogs.Entry entry && entry.Duration > 0) Duration = entry.Duration;
			};
		}

		/// <summary>
		/// 0 for a new appointment; set only when LoadAppointment finds the row, and then Accept
		/// updates that row.
		/// </summary>
		private int appointmentId;

		/// <summary>
		/// Loads a stored appointment; OK then writes the changes back to its row.
		/// </summary>
		public void LoadAppointment(int appointmentId)
		{
			using (MySqlConnection connection = Database.Connection)
			using (MySqlCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT `patient_id`, `appointment_category_id`, `user_id`, `date`, `start`, `duration`, `notes` FROM `appointments` WHERE `id` = ?appointmentId";
				command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
				using (MySqlDataReader reader = command.ExecuteReader())
				{
					// An unknown id leaves the dialog and appointmentId as they were.
					if (!reader.Read()) return;
					this.appointmentId = appointmentId;
					// Set before the category so selecting it does not replace the stored duration
					// with the category's.
					ManualDuration = true;
					// A NULL id column becomes 0, which leaves the patient list empty or no entry
					// selected.
					PatientId = reader["patient_id"] as int? ?? 0;
					AppointmentCategoryId = reader["appointment_category_id"] as int? ?? 0;
					UserId = reader["user_id"] as int? ?? 0;
					Date = (DateTime)reader["date"];
					// The stored start is minutes after midnight: 570 becomes 09:30.
					Time = TimeSpan.FromMinutes((int)reader["start"]);
					Duration = (int)reader["duration"];
					Notes = reader["notes"] as string;
				}
			}
		}

		public void AddPatient(int patientId)
		{
			using (MySqlConnection connection = Database.Connection)
			{
				using (MySqlCommand command = connection.CreateCommand())
				{
					command.CommandText = "SELECT `display_name` FROM `patients` WHERE `id` = ?patientId";
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
					// Appends, unlike the PatientId setter, which clears first; adds nothing when
					// no patient row has this id.
					if (command.ExecuteScalar() is string name)
					{
						patientsListBox.Items.Add(new AgendaDialogs.Entry { Id = patientId, Text = name });
					}
				}
			}
		}

		protected virtual void PatientPicked(int patientId)
		{
			PatientId = patientId;
		}

		private void patientButton_Click(object sender, EventArgs e)
		{
			using (DialogPatientSearch dialog = new DialogPatientSearch())
			{
				// A cancelled search or an id of 0 changes nothing.
				if (dialog.ShowDialog(this) == DialogResult.OK && dialog.PatientId > 0)
				{
					PatientPicked(dialog.PatientId);
				}
			}
		}

		/// <summary>Checks the input when OK closes the dialog; false keeps it open.</summary>
		protected virtual bool Accept()
		{
			// Checks patient, category and provider in that order and reports only the first that
			// is missing.
			string error = PatientId == 0 ? Strings.no_patients_selected : AppointmentCategoryId == 0 ? Strings.no_category_selected : UserId == 0 ? Strings.no_provider_selected : null;
			if (error != null)
			{
				MessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else if (appointmentId > 0)
			{
				using (MySqlConnection connection = Database.Connection)
				using (MySqlCommand command = connection.CreateCommand())
				{
					command.CommandText = "UPDATE `appointments` SET `appointment_category_id` = ?appointmentCategoryId, `patient_id` = ?patientId, `user_id` = ?userId, `date` = ?date, `start` = ?start, `duration` = ?duration, `notes` = ?notes WHERE `id` = ?appointmentId";
					command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = AppointmentCategoryId;
					command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = PatientId;
					command.Parameters.Add("?userId", MySqlDbType.Int32).Value = UserId;
					command.Parameters.Add("?date", MySqlDbType.Date).Value = Date;
					// The time goes back as minutes after midnight, so 09:30 is stored as 570.
					command.Parameters.Add("?start", MySqlDbType.Int32).Value = (int)Time.TotalMinutes;
					command.Parameters.Add("?duration", MySqlDbType.Int32).Value = Duration;
					command.Parameters.Add("?notes", MySqlDbType.Text).Value = Notes;
					command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
					command.ExecuteNonQuery();
				}
			}
			// A new appointment (appointmentId 0) passes without any write here.
			return error == null;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// Only an OK close is checked; Cancel and the title bar close without validation.
			if (DialogResult == DialogResult.OK && !Accept())
			{
				e.Cancel = true;
			}
		}
	}
}
