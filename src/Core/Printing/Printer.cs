/*
 * Builds the text of an appointment card from one database query and hands it to the label print
 * dialog. The card has four lines: patient name, long date with short time, category and provider.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using System;

namespace Dalritor.Core.Printing
{
	public static class Printer
	{
		/// <summary>
		/// Prints an appointment card for the patient (name, day and time, category, provider)
		/// through the label dialog.
		/// </summary>
		public static void PrintAppointmentLabel(int appointmentId)
		{
			string content = null;
			using (MySqlConnection connection = Database.Connection)
			{
				using (MySqlCommand command = connection.CreateCommand())
				{
					// The start column holds minutes after midnight, added to the day, so a start
					// of 570 gives 09:30. Category and provider come through left joins with empty
					// fallbacks and print as blank lines when missing. The inner join on patients
					// means an appointment without a patient row yields nothing.
					command.CommandText = "SELECT p.`display_name`, DATE_ADD(a.`date`, INTERVAL a.`start` MINUTE) AS `date`, COALESCE(c.`description`, '') AS `category`, COALESCE(u.`name`, '') AS `user` " +
						"FROM `appointments` a JOIN `patients` p ON p.`id` = a.`patient_id` LEFT JOIN `appointment_categories` c ON c.`id` = a.`appointment_category_id` LEFT JOIN `users` u ON u.`id` = a.`user_id` WHERE a.`id` = ?appointmentId";
					command.Parameters.Add("?appointmentId", MySqlDbType.Int32).Value = appointmentId;
					using (MySqlDataReader reader = command.ExecuteReader())
					{
						if (reader.Read())
						{
							DateTime date = (DateTime)reader["date"];
							// Date and time use the current culture's long date and short time
							// patterns.
							content = (string)reader["display_name"] + "\r\n" + date.ToString("D") + " " + date.ToString("t") + "\r\n" + (string)reader["category"] + "\r\n" + (string)reader["user"];
						}
					}
				}
			}
			// An unknown id prints nothing and shows no dialog.
			if (content == null) return;

			using (DialogPrintLabel dialog = new DialogPrintLabel())
			{
				dialog.Content = content;
				dialog.ShowDialog();
			}
		}
	}
}
