/*
 * Represents one dated assessment entry for a patient, stored as a row of the patient_dpsi table
 * together with the user who recorded it. Stored entries come from GetLatest or GetByPatient,
 * which join the users table so that UserName is filled, while new instances start with id 0. Save
 * chooses between insert and update from id. An insert records the generated id, so a later Save
 * on the same object updates that row. Delete resets id to 0, so a following Save inserts the
 * entry again.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;

namespace Dalritor.Data.Dental
{
    public class PatientPPS
    {
        /// <summary>
        /// Set only by the reader constructor and by Save's insert, since ID has no setter.
        /// </summary>
        private int id;
        private int patientId;
        private int userId;
        /// <summary>
        /// Read-only and filled only by the joined queries; Save never writes it, so it stays empty
        /// after an insert until the entry is loaded again.
        /// </summary>
        private string userName = "";
        /// <summary>
        /// Defaults to the moment of construction, so an entry saved without setting Date carries
        /// that time, not the save time.
        /// </summary>
        private DateTime date = DateTime.Now;
        private int index;
        /// <summary>
        /// Text fields start non-null, and their setters turn null into an empty string, so Save
        /// never binds a null text value.
        /// </summary>
        private string category = "A";
        private string description = "";
        private string notes = "";
        private string values = "";

        public int ID { get => id; }
        public int PatientID { get => patientId; set => patientId = value; }
        public int UserID { get => userId; set => userId = value; }
        public string UserName { get => userName; }
        public DateTime Date { get => date; set => date = value; }
        public int Index { get => index; set => index = value; }
        public string Category { get => category; set => category = value ?? ""; }
        public string Description { get => description; set => description = value ?? ""; }
        public string Notes { get => notes; set => notes = value ?? ""; }
        public string Values { get => values; set => values = value ?? ""; }

        public PatientPPS()
        {
        }

        /// <summary>
        /// Expects the current row to include a user_name column, which this class's queries supply
        /// through the join with users; a reader over patient_dpsi alone would fail on that column.
        /// </summary>
        public PatientPPS(MySqlDataReader reader)
        {
            id = (int)reader["id"];
            patientId = (int)reader["patient_id"];
            userId = (int)reader["user_id"];
            userName = (string)reader["user_name"];
            date = (DateTime)reader["date"];
            index = (int)reader["index"];
            category = (string)reader["category"];
            description = (string)reader["description"];
            notes = (string)reader["notes"];
            values = (string)reader["values"];
        }

        public void Save()
        {
            using (var conn = Database.Connection)

            using (var cmd = conn.CreateCommand())
            {
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                cmd.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
                cmd.Parameters.Add("?date", MySqlDbType.DateTime).Value = date;
                cmd.Parameters.Add("?index", MySqlDbType.Int32).Value = index;
                cmd.Parameters.Add("?category", MySqlDbType.VarChar, 255).Value = category;
                cmd.Parameters.Add("?description", MySqlDbType.VarChar, 255).Value = description;
                cmd.Parameters.Add("?notes", MySqlDbType.Text).Value = notes;
                cmd.Parameters.Add("?values", MySqlDbType.VarChar, 255).Value = values;

                // An id of zero marks an entry with no row yet, so it is inserted; any other id
                // updates that row.
                if (id == 0)
                {
                    // index and values are MySQL reserved words, hence the backticks around column
                    // names here and in the update.
                    cmd.CommandText =
                        "INSERT INTO `patient_dpsi` (`patient_id`, `user_id`, `date`, `index`, `category`, `description`, `notes`, `values`)" +
                        " VALUES (?patientId, ?userId, ?date, ?index, ?category, ?description, ?notes, ?values)";

                    cmd.ExecuteNonQuery();
                    // Keeping the generated key makes a second Save on this object update instead
                    // of inserting again; LastInsertedId is a long and is narrowed to int here.
                    id = (int)cmd.LastInsertedId;
                }
                else
                {
                    cmd.CommandText =
                        "UPDATE `patient_dpsi` SET `patient_id` = ?patientId, `user_id` = ?userId, `date` = ?date, `index` = ?index, " +
                        "`category` = ?category, `description` = ?description, `notes` = ?notes, `values` = ?values" +
                        " WHERE `id` = ?id";

                    // Added only in this branch, since the insert lets the table assign the key.
                    cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = id;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes the entry's row; an entry never saved, with id 0, returns without touching the
        /// database.
        /// </summary>
        public void Delete()
        {
            if (id == 0) return;

            using (var conn = Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText =
                    "DELETE FROM patient_dpsi WHERE id = ?id";

                cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = id;
                cmd.ExecuteNonQuery();
            }

            // Resetting id makes the object look unsaved, so a later Save inserts a new row with a
            // new id.
            id = 0;
        }

        /// <summary>
        /// Returns the patient's entry with the newest date, or null when none exists. Because of
        /// the inner join, entries whose user_id matches no user are skipped, here and in
        /// GetByPatient.
        /// </summary>
        public static PatientPPS GetLatest(int patientId)
        {
            using (var conn = Database.Connection)

            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT pd.*, u.Name AS user_name FROM patient_dpsi pd JOIN users u ON u.ID = pd.user_id WHERE pd.patient_id = ?patientId ORDER BY pd.date DESC LIMIT 1";
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;

                using (var reader = cmd.ExecuteReader())
                    if (reader.Read()) return new PatientPPS(reader);
            }
            
            return null;
        }

        /// <summary>
        /// Returns all of the patient's entries, or an empty list when there are none; with no
        /// ORDER BY, the list is in whatever order the server returns.
        /// </summary>
        public static List<PatientPPS> GetByPatient(int patientId)
        {
            var vertList = new List<PatientPPS>();

            using (var conn = Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT pd.*, u.Name AS user_name FROM patient_dpsi pd JOIN users u ON u.ID = pd.user_id WHERE pd.patient_id = ?patientId";
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;

                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        vertList.Add(new PatientPPS(reader));

                return vertList;
            }
        }
    }
}
