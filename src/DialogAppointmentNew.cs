/*
 * Creates appointments in one book for each patient in the inherited patient list, once the base
 * dialog's checks pass. Picking a patient adds to the list instead of replacing it, and Delete
 * removes the selected patient. Each insert records the new id in order and sends a mail
 * notification for that patient.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Mail;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dalritor
{
	/// <summary>
	/// New appointment in a book for one or more patients; OK inserts one row per patient and keeps
	/// the new ids in AppointmentIds.
	/// </summary>
	public class DialogAppointmentNew : DialogAppointment
	{
		private readonly List<int> appointmentIds = new List<int>();

		public int AppointmentBookId { get; set; }

		public IEnumerable<int> AppointmentIds => appointmentIds;

		public DialogAppointmentNew()
		{
			// Delete takes the selected patient off the list.
			patientsListBox.KeyDown += (s, e) =>
			{
				// SelectedIndex is -1 when nothing is selected, so the key does nothing then.
				if (e.KeyCode == Keys.Delete && patientsListBox.SelectedIndex >= 0) patientsListBox.Items.RemoveAt(patientsListBox.SelectedIndex);
			};
		}

		protected override void PatientPicked(int patientId)
		{
			AddPatient(patientId);
		}

		protected override bool Accept()
		{
			if (!base.Accept())
			{
				return false;
			}

			// Ids from an earlier run are dropped, so AppointmentIds lists only the rows from this
			// run. With an empty patient list nothing is inserted and the list stays empty.
			appointmentIds.Clear();
			using (MySqlConnection connection = Database.Connection)
			{
				foreach (AgendaDialogs.Entry patient in patientsListBox.Items)
				{
					using (MySqlCommand command = connection.CreateCommand())
					{
						// Every row gets the same book, category, provider, date, time, duration
						// and notes. Only the patient differs, and type and status are written as
						// 0.
						command.CommandText = "INSERT INTO `appointments` (`appointment_book_id`, `appointment_category_id`, `patient_id`, `user_id`, `type`, `date`, `start`, `duration`, `notes`, `status`) VALUES (?appointmentBookId, ?appointmentCategoryId, ?patientId, ?userId, 0, ?date, ?start, ?duration, ?notes, 0)";
						command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = AppointmentBookId;
						command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = AppointmentCategoryId;
						command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patient.Id;
						command.Parameters.Add("?userId", MySqlDbType.Int32).Value = UserId;
						command.Parameters.Add("?date", MySqlDbType.Date).Value = Date;
						// The start time is stored as whole minutes, truncated: 9 h 30 min gives
						// 570.
						command.Parameters.Add("?start", MySqlDbType.Int32).Value = (int)Time.TotalMinutes;
						command.Parameters.Add("?duration", MySqlDbType.Int32).Value = Duration;
						command.Parameters.Add("?notes", MySqlDbType.Text).Value = Notes;
						command.ExecuteNonQuery();

						// LastInsertedId is the id of the row this command just inserted. It is
						// read as a long and narrowed to int.
						int id = (int)command.LastInsertedId;
						appointmentIds.Add(id);
						MailNotifications.AppointmentCreatedOrChanged(patient.Id, id, UserId);
					}
				}
			}
			return true;
		}
	}
}
