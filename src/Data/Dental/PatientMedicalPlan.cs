/*
 * Holds one patient's dental care plan (risk assessments, habits, goals and free notes) and moves
 * it to and from the patient_medical_plan table. GetByPatient reads the first matching row through
 * the reader constructor. Save writes every field back with a single insert-or-update statement,
 * so a plan can be loaded or newly built, edited through its properties and saved without tracking
 * whether its row already exists. Text fields are never null, so no write parameter is ever null.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data.SqlClient;

namespace Dalritor.Data.Dental
{
    public class PatientMedicalPlan
    {
        /// <summary>
        /// Written to patient_id, and GetByPatient looks rows up by the same column; it stays 0 on
        /// a new instance until set.
        /// </summary>
        private int patientId;
        private string plan;
        private string alcoholUse;
        private string smoking;
        private string fluorUse;
        private string cariesRisk;
        private string oralHygiene;
        private string periodontalRisk;
        private string lifestyle;
        private string geneticalFactors;
        private string abrasionRisk;
        private string parafunction;
        private string shortTermGoal;
        private string longTermGoal;
        private string details;

        public int PatientID { get => patientId; set => patientId = value; }
        /// <summary>
        /// Text setters turn null into an empty string, and a fresh instance from the parameterless
        /// constructor starts with an empty string in every text field.
        /// </summary>
        public string Plan { get => plan; set => plan = value ?? ""; }
        public string AlcoholUse { get => alcoholUse; set => alcoholUse = value ?? ""; }
        public string Smoking { get => smoking; set => smoking = value ?? ""; }
        public string FluorUse { get => fluorUse; set => fluorUse = value ?? ""; }
        public string CariesRisk { get => cariesRisk; set => cariesRisk = value ?? ""; }
        public string OralHygiene { get => oralHygiene; set => oralHygiene = value ?? ""; }
        public string PeriodontalRisk { get => periodontalRisk; set => periodontalRisk = value ?? ""; }
        public string Lifestyle { get => lifestyle; set => lifestyle = value ?? ""; }
        public string GeneticalFactors { get => geneticalFactors; set => geneticalFactors = value ?? ""; }
        public string AbrasionRisk { get => abrasionRisk; set => abrasionRisk = value ?? ""; }
        public string Parafunction { get => parafunction; set => parafunction = value ?? ""; }
        public string ShortTermGoal { get => shortTermGoal; set => shortTermGoal = value ?? ""; }
        public string LongTermGoal { get => longTermGoal; set => longTermGoal = value ?? ""; }
        public string Details { get => details; set => details = value ?? ""; }

        /// <summary>
        /// Fills every field from the reader's current row, so the caller must already have called
        /// Read. Each column is cast directly, so a NULL column, which the reader returns as
        /// DBNull, throws InvalidCastException instead of becoming an empty string as the setters
        /// would.
        /// </summary>
        internal PatientMedicalPlan(MySqlDataReader reader)
        {
            patientId = (int)reader["patient_id"];
            plan = (string)reader["plan"];
            alcoholUse = (string)reader["alcohol_use"];
            smoking = (string)reader["smoking"];
            fluorUse = (string)reader["fluor_use"];
            cariesRisk = (string)reader["caries_risk"];
            oralHygiene = (string)reader["oral_hygiene"];
            periodontalRisk = (string)reader["periodontal_risk"];
            lifestyle = (string)reader["lifestyle"];
            geneticalFactors = (string)reader["genetical_factors"];
            abrasionRisk = (string)reader["abrasion_risk"];
            parafunction = (string)reader["parafunction"];
            shortTermGoal = (string)reader["short_term_goal"];
            longTermGoal = (string)reader["long_term_goal"];
            details = (string)reader["details"];
        }

        public PatientMedicalPlan()
        {
            // Starting every text field empty lets Save run on a fresh plan without binding any
            // null parameter.
            plan = alcoholUse = smoking = fluorUse = cariesRisk = oralHygiene = periodontalRisk = lifestyle = geneticalFactors = abrasionRisk = parafunction = shortTermGoal = longTermGoal = details = "";
        }

        /// <summary>
        /// Creates or overwrites the plan row in one statement. MySQL's ON DUPLICATE KEY UPDATE
        /// turns the insert into an update of the listed columns when the new row collides with an
        /// existing unique or primary key. For example, saving patient 42 twice leaves one row
        /// holding the second call's values, provided patient_id carries such a key; without one,
        /// each call adds a row.
        /// </summary>
        public void Save()
        {
            using (var conn = Database.Connection)

            using (var cmd = conn.CreateCommand())
            {
                // Markers are matched by name, so the order of these Add calls does not matter.
                // Each marker except ?patientId appears twice in the statement, in VALUES and in
                // the update list, and both uses bind to the same parameter.
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                cmd.Parameters.Add("?plan", MySqlDbType.Text).Value = plan;
                // The short assessment fields are declared as VarChar of size 255, while plan,
                // goals and details use Text for longer content.
                cmd.Parameters.Add("?alcoholUse", MySqlDbType.VarChar, 255).Value = alcoholUse;
                cmd.Parameters.Add("?smoking", MySqlDbType.VarChar, 255).Value = smoking;
                cmd.Parameters.Add("?fluorUse", MySqlDbType.VarChar, 255).Value = fluorUse;
                cmd.Parameters.Add("?cariesRisk", MySqlDbType.VarChar, 255).Value = cariesRisk;
                cmd.Parameters.Add("?oralHygiene", MySqlDbType.VarChar, 255).Value = oralHygiene;
                cmd.Parameters.Add("?periodontalRisk", MySqlDbType.VarChar, 255).Value = periodontalRisk;
                cmd.Parameters.Add("?lifestyle", MySqlDbType.VarChar, 255).Value = lifestyle;
                cmd.Parameters.Add("?geneticalFactors", MySqlDbType.VarChar, 255).Value = geneticalFactors;
                cmd.Parameters.Add("?abrasionRisk", MySqlDbType.VarChar, 255).Value = abrasionRisk;
                cmd.Parameters.Add("?parafunction", MySqlDbType.VarChar, 255).Value = parafunction;
                cmd.Parameters.Add("?shortTermGoal", MySqlDbType.Text).Value = shortTermGoal;
                cmd.Parameters.Add("?longTermGoal", MySqlDbType.Text).Value = longTermGoal;
                cmd.Parameters.Add("?details", MySqlDbType.Text).Value = details;
                cmd.CommandText = "INSERT INTO patient_medical_plan (patient_id, plan, alcohol_use, smoking, fluor_use, caries_risk, oral_hygiene, periodontal_risk, lifestyle, genetical_factors, abrasion_risk, parafunction, short_term_goal, long_term_goal, details) VALUES (?patientId, ?plan, ?alcoholUse, ?smoking, ?fluorUse, ?cariesRisk, ?oralHygiene, ?periodontalRisk, ?lifestyle, ?geneticalFactors, ?abrasionRisk, ?parafunction, ?shortTermGoal, ?longTermGoal, ?details) ON DUPLICATE KEY UPDATE plan = ?plan, alcohol_use = ?alcoholUse, smoking = ?smoking, fluor_use = ?fluorUse, caries_risk = ?cariesRisk, oral_hygiene = ?oralHygiene, periodontal_risk = ?periodontalRisk, lifestyle = ?lifestyle, genetical_factors = ?geneticalFactors, abrasion_risk = ?abrasionRisk, parafunction = ?parafunction, short_term_goal = ?shortTermGoal, long_term_goal = ?longTermGoal, details = ?details";
                // Nothing is read back, so the object's fields stay as they were before the call.
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the given patient's plan, or null when no row matches. Only the first row read
        /// is used, and with no ORDER BY, the server's order picks it when several rows match.
        /// </summary>
        public static PatientMedicalPlan GetByPatient(int patientId)
        {
            using (var conn = Database.Connection)

            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM patient_medical_plan WHERE patient_id = ?patientId";
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;

                // Returning from inside the using blocks still disposes the reader, the command
                // and the connection, in that order.
                using (var reader = cmd.ExecuteReader())
                    if (reader.Read()) return new PatientMedicalPlan(reader);

            }

            // Reached only when Read found no row, so callers must check for null.
            return null;
        }
    }
}
