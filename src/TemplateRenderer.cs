using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor
{
    /// <summary>
    /// Fills the merge fields of an SMS or e-mail template, written as [field], with the data of
    /// the patient, appointment and user added. Fields whose data was not added stay as written.
    /// </summary>
    public class TemplateRenderer
    {
        private static readonly string[] fields =
        {
            "patient_name", "patient_first_name", "patient_last_name", "patient_initials", "patient_date_of_birth",
            "appointment_date", "appointment_time", "appointment_duration", "appointment_user",
            "user_name"
        };

        /// <summary>
        /// Case-insensitive, so [Patient_Name] fills like [patient_name].
        /// </summary>
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Every name an Add method can fill, for offering fields to insert.
        /// </summary>
        public static IEnumerable<string> GetTemplateFields()
        {
            return fields;
        }

        public void AddPatient(int patientId)
        {
            Read("SELECT `display_name`, `first_name`, `last_name_prefix`, `last_name`, `initials`, `date_of_birth` FROM `patients` WHERE `id` = ?id", patientId, reader =>
            {
                values["patient_name"] = (string)reader["display_name"];
                values["patient_first_name"] = (string)reader["first_name"];
                // The prefix belongs to the last name ("van Dijk").
                values["patient_last_name"] = ((string)reader["last_name_prefix"] + " " + (string)reader["last_name"]).Trim();
                values["patient_initials"] = (string)reader["initials"];
                // Dates use the current culture's short date format.
                values["patient_date_of_birth"] = ((DateTime)reader["date_of_birth"]).ToShortDateString();
            });
        }

        public void AddAppointment(int appointmentId)
        {
            // The left join still fills the fields for an appointment without a user; start 570
            // minutes renders as "09:30".
            Read("SELECT a.`date`, a.`start`, a.`duration`, u.`name` FROM `appointments` a LEFT JOIN `users` u ON u.`id` = a.`user_id` WHERE a.`id` = ?id", appointmentId, reader =>
            {
                values["appointment_date"] = ((DateTime)reader["date"]).ToShortDateString();
                // start is stored in minutes since midnight.
                values["appointment_time"] = TimeSpan.FromMinutes((int)reader["start"]).ToString(@"hh\:mm");
                values["appointment_duration"] = reader["duration"].ToString();
                // A missing user gives NULL from the join, written as "".
                values["appointment_user"] = reader["name"] as string ?? "";
            });
        }

        public void AddUser(int userId)
        {
            Read("SELECT `name` FROM `users` WHERE `id` = ?id", userId, reader =>
            {
                values["user_name"] = (string)reader["name"];
            });
        }

        public string Render(string template)
        {
            // Names may hold only letters and underscores; unknown or unfilled ones stay as
            // written, and a null template gives "".
            return Regex.Replace(template ?? "", @"\[([A-Za-z_]+)\]", match =>
                values.TryGetValue(match.Groups[1].Value, out string value) ? value : match.Value);
        }

        private static void Read(string query, int id, Action<MySqlDataReader> fill)
        {
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = query;
                command.Parameters.Add("?id", MySqlDbType.Int32).Value = id;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    // Only the first row is used; no row leaves its fields unfilled, and a later
                    // Add of the same kind overwrites earlier values.
                    if (reader.Read()) fill(reader);
                }
            }
        }
    }
}
