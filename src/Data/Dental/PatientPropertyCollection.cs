using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace Dalritor.Data.Dental
{
    /// <summary>
    /// The key/value properties of one patient (table patient_properties, one row per patient and
    /// key), read when the collection is created and written back by Save.
    /// </summary>
    public class PatientPropertyCollection : Dictionary<string, string>
    {
        private readonly Patient patient;

        public PatientPropertyCollection(Patient patient)
        {
            this.patient = patient;
            // A patient that is not saved yet has no properties stored.
            if (patient.ID == 0)
                return;
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `key`, `value` FROM `patient_properties` WHERE `patient_id` = ?patientId";
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patient.ID;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        this[(string)reader["key"]] = (string)reader["value"];
                }
            }
        }

        /// <summary>
        /// Stores every entry under the patient's current ID, so a new patient saved just before
        /// gets its properties under its new ID.
        /// </summary>
        public void Save()
        {
            using (var connection = Database.Connection)
            {
                foreach (var property in this)
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "INSERT INTO `patient_properties` (`patient_id`, `key`, `value`) VALUES (?patientId, ?key, ?value) ON DUPLICATE KEY UPDATE `value` = ?value";
                        command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patient.ID;
                        command.Parameters.Add("?key", MySqlDbType.VarChar).Value = property.Key;
                        command.Parameters.Add("?value", MySqlDbType.Text).Value = property.Value;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
