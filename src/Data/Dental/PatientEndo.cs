/*
 * Stores one endodontic treatment record for one tooth of one patient as a row of the patient_endo
 * table, with general fields plus five fixed groups of canal fields. Rows are read through the
 * internal reader constructor, which the two static GetByPatient lookups call for every row they
 * fetch. The per-tooth lookup returns an unsaved object when no row exists, with a canal count
 * chosen from the tooth number. Save chooses between INSERT and UPDATE by whether id is still 0.
 * Delete resets id to 0, so a later Save on the same object inserts a fresh row.
 */
using System;
using System.Collections.Generic;

using MySql.Data.MySqlClient;

namespace Dalritor.Data.Dental
{
    /// <summary>
    /// Modeli për tabelën patient_endo.
    /// </summary>
    public class PatientEndo
    {
        /// <summary>
        /// Zero means the object has no row yet; Save and Delete both branch on this, and only Save
        /// after an insert or the reader constructor set it.
        /// </summary>
        private int id;
        private string notes = "";
        /// <summary>
        /// A new object keeps the enum's zero value here and in treatment until assigned; Save
        /// writes them as plain ints.
        /// </summary>
        private PatientEndoPulpa pulpa;
        private PatientEndoTreatmentType treatment;
        /// <summary>
        /// Starts at 3 for a new object, but the per-tooth lookup always overwrites it. The setter
        /// stores any number unchecked, so the 1-5 range in the summary is not enforced in this
        /// class.
        /// </summary>
        private int canalCount = 3;
        /// <summary>
        /// Each canal group starts with its short name as given and empty measurements. The five
        /// names stay at these defaults whatever canalCount is, unless a caller or a loaded row
        /// changes them.
        /// </summary>
        private string canal1Name = "p", canal1SetTo = "", canal1ReferencePoint = "", canal1Length = "", canal1MainFile = "";
        private string canal2Name = "mb", canal2SetTo = "", canal2ReferencePoint = "", canal2Length = "", canal2MainFile = "";
        private string canal3Name = "db", canal3SetTo = "", canal3ReferencePoint = "", canal3Length = "", canal3MainFile = "";
        private string canal4Name = "m2", canal4SetTo = "", canal4ReferencePoint = "", canal4Length = "", canal4MainFile = "";
        private string canal5Name = "d2", canal5SetTo = "", canal5ReferencePoint = "", canal5Length = "", canal5MainFile = "";
        private int patientId;
        /// <summary>
        /// Tooth number, used together with patientId to find the single record in the per-tooth
        /// lookup and to pick the default canal count.
        /// </summary>
        private int element;

        /// <summary>ID</summary>
        public int ID => id;
        /// <summary>ID e pacientit</summary>
        public int PatientID
        {
            get => patientId;
            set => patientId = value;
        }
        /// <summary>Numri i dhëmbit</summary>
        public int Element
        {
            get => element;
            set => element = value;
        }
        /// <summary>Shënime</summary>
        public string Notes
        {
            get => notes;
            // Like every string setter here, null becomes an empty string, so the string fields
            // are never null and Save writes empty text rather than NULL.
            set => notes = value ?? "";
        }
        /// <summary>Pulpa</summary>
        public PatientEndoPulpa Pulpa { get => pulpa; set => pulpa = value; }
        /// <summary>Trajtimi</summary>
        public PatientEndoTreatmentType Treatment { get => treatment; set => treatment = value; }
        /// <summary>Numri i kanaleve, 1 - 5</summary>
        public int CanalCount { get => canalCount; set => canalCount = value; }
        /// <summary>Emri i kanalit të 1-rë</summary>
        public string Canal1Name { get => canal1Name; set => canal1Name = value ?? ""; }
        /// <summary>Thellësia e instrumentit të 1-rë</summary>
        public string Canal1SetTo { get => canal1SetTo; set => canal1SetTo = value ?? ""; }
        /// <summary>Pika e referimit</summary>
        public string Canal1ReferencePoint { get => canal1ReferencePoint; set => canal1ReferencePoint = value ?? ""; }
        /// <summary>Gjatesiaa</summary>
        public string Canal1Length { get => canal1Length; set => canal1Length = value ?? ""; }
        /// <summary>Depërtimi i instrumentit</summary>
        public string Canal1MainFile { get => canal1MainFile; set => canal1MainFile = value ?? ""; }

        /// <summary>Emri i kanalit të 2-të</summary>
        public string Canal2Name { get => canal2Name; set => canal2Name = value ?? ""; }
        /// <summary>Thellësia e instrumentit të 2-të</summary>
        public string Canal2SetTo { get => canal2SetTo; set => canal2SetTo = value ?? ""; }
        /// <summary>Pika e referimit</summary>
        public string Canal2ReferencePoint { get => canal2ReferencePoint; set => canal2ReferencePoint = value ?? ""; }
        /// <summary>Gjatesiaa</summary>
        public string Canal2Length { get => canal2Length; set => canal2Length = value ?? ""; }
        /// <summary>Depërtimi i instrumentit</summary>
        public string Canal2MainFile { get => canal2MainFile; set => canal2MainFile = value ?? ""; }

        /// <summary>Emri i kanalit të 3-të</summary>
        public string Canal3Name { get => canal3Name; set => canal3Name = value ?? ""; }
        /// <summary>Thellësia e instrumentit të 3-të</summary>
        public string Canal3SetTo { get => canal3SetTo; set => canal3SetTo = value ?? ""; }
        /// <summary>Pika e referimit</summary>
        public string Canal3ReferencePoint { get => canal3ReferencePoint; set => canal3ReferencePoint = value ?? ""; }
        /// <summary>Gjatesiaa</summary>
        public string Canal3Length { get => canal3Length; set => canal3Length = value ?? ""; }
        /// <summary>Depërtimi i instrumentit</summary>
        public string Canal3MainFile { get => canal3MainFile; set => canal3MainFile = value ?? ""; }

        /// <summary>Emri i kanalit të 4-të</summary>
        public string Canal4Name { get => canal4Name; set => canal4Name = value ?? ""; }
        /// <summary>Thellësia e instrumentit të 4-të</summary>
        public string Canal4SetTo { get => canal4SetTo; set => canal4SetTo = value ?? ""; }
        /// <summary>Pika e referimit</summary>
        public string Canal4ReferencePoint { get => canal4ReferencePoint; set => canal4ReferencePoint = value ?? ""; }
        /// <summary>Gjatesiaa</summary>
        public string Canal4Length { get => canal4Length; set => canal4Length = value ?? ""; }
        /// <summary>Depërtimi i instrumentit</summary>
        public string Canal4MainFile { get => canal4MainFile; set => canal4MainFile = value ?? ""; }

        /// <summary>Emri i kanalit të 5-të</summary>
        public string Canal5Name { get => canal5Name; set => canal5Name = value ?? ""; }
        /// <summary>Thellësia e instrumentit të 5-të</summary>
        public string Canal5SetTo { get => canal5SetTo; set => canal5SetTo = value ?? ""; }
        /// <summary>Pika e referimit</summary>
        public string Canal5ReferencePoint { get => canal5ReferencePoint; set => canal5ReferencePoint = value ?? ""; }
        /// <summary>Gjatesiaa</summary>
        public string Canal5Length { get => canal5Length; set => canal5Length = value ?? ""; }
        /// <summary>Depërtimi i instrumentit</summary>
        public string Canal5MainFile { get => canal5MainFile; set => canal5MainFile = value ?? ""; }

        /// <summary>
        /// Konstruktori kur merret vlera nga database
        /// </summary>
        /// <param name="reader">Reader nga databaza</param>
        internal PatientEndo(MySqlDataReader reader)
        {
            // Direct casts need every column to be non-NULL and of the matching type; an INT
            // column comes back as a boxed Int32, and a DBNull or a wider integer type makes the
            // cast throw InvalidCastException.
            id = (int)reader["id"];
            patientId = (int)reader["patient_id"];
            element = (int)reader["element"];

            notes = (string)reader["notes"];
            // The stored int is converted to the enum without a range check, so a number with no
            // matching enum member is still kept as that number.
            pulpa = (PatientEndoPulpa)(int)reader["pulpa"];
            treatment = (PatientEndoTreatmentType)(int)reader["treatment"];
            // Taken from the row as stored, replacing the default of 3 from the field initializer.
            canalCount = (int)reader["canal_count"];

            // Canal values read from the row replace the field defaults, so a loaded record shows
            // exactly what was saved, including empty names.
            canal1Name = (string)reader["canal1_name"];
            canal1SetTo = (string)reader["canal1_set_to"];
            canal1ReferencePoint = (string)reader["canal1_reference_point"];
            canal1Length = (string)reader["canal1_length"];
            canal1MainFile = (string)reader["canal1_main_file"];

            canal2Name = (string)reader["canal2_name"];
            canal2SetTo = (string)reader["canal2_set_to"];
            canal2ReferencePoint = (string)reader["canal2_reference_point"];
            canal2Length = (string)reader["canal2_length"];
            canal2MainFile = (string)reader["canal2_main_file"];

            canal3Name = (string)reader["canal3_name"];
            canal3SetTo = (string)reader["canal3_set_to"];
            canal3ReferencePoint = (string)reader["canal3_reference_point"];
            canal3Length = (string)reader["canal3_length"];
            canal3MainFile = (string)reader["canal3_main_file"];

            canal4Name = (string)reader["canal4_name"];
            canal4SetTo = (string)reader["canal4_set_to"];
            canal4ReferencePoint = (string)reader["canal4_reference_point"];
            canal4Length = (string)reader["canal4_length"];
            canal4MainFile = (string)reader["canal4_main_file"];

            canal5Name = (string)reader["canal5_name"];
            canal5SetTo = (string)reader["canal5_set_to"];
            canal5ReferencePoint = (string)reader["canal5_reference_point"];
            canal5Length = (string)reader["canal5_length"];
            canal5MainFile = (string)reader["canal5_main_file"];
        }

        /// <summary>
        /// Konstruktori i rregullt
        /// </summary>
        public PatientEndo()
        {

        }

        /// <summary>
        /// Merr nga database trajtimet endodontike të pacientit.
        /// </summary>
        /// <param name="patientId">ID-ja e pacientit</param>
        /// <returns>Koleksioni i trajtimeve të pacientit.</returns>
        public static List<PatientEndo> GetByPatient(int patientId)
        {
            // Starts empty, so a patient with no endodontic rows gets an empty list, never null.
            List<PatientEndo> coll = new List<PatientEndo>();
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                // No ORDER BY, so the list follows whatever order the database returns rows in.
                cmd.CommandText = "SELECT * FROM patient_endo WHERE patient_id = ?patientId";
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                // Each row becomes its own object through the reader constructor; the reader is
                // closed before the list is returned.
                using (MySqlDataReader reader = cmd.ExecuteReader()) while (reader.Read()) coll.Add(new PatientEndo(reader));
                // Returning inside the using blocks still disposes the command and the connection
                // on the way out.
                return coll;
            }
        }

        /// <summary>
        /// Merr informacionet e tabelës nga databaza. Nëse s'ka asnjë të tillë krijon një me vlerat default sipas dhëmbit
        /// </summary>
        /// <param name="patientId">ID-ja e pacientit</param>
        /// <param name="element">Dhëmbi i cili të merret</param>
        /// <returns></returns>
        public static PatientEndo GetByPatient(int patientId, int element)
        {
            // Each call takes its connection from Database.Connection and disposes it at the end,
            // so no connection is shared between calls.
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                // If more than one row matches the pair, only the first one read is returned.
                cmd.CommandText = "SELECT * FROM patient_endo WHERE patient_id = ?patientId AND element = ?element";
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                cmd.Parameters.Add("?element", MySqlDbType.Int32).Value = element;
                // A found row is returned straight away; the default-building code below runs only
                // when the query yields no row.
                using (MySqlDataReader reader = cmd.ExecuteReader()) if (reader.Read()) return new PatientEndo(reader);

                // The fallback object is not written to the database; its id stays 0, so a later
                // Save inserts it as a new row.
                PatientEndo p = new PatientEndo();
                p.PatientID = patientId;
                p.Element = element;
                // && binds tighter than ||, so each pair forms a closed range: teeth 16-18, 26-28,
                // 36-38 and 46-48 get 3 canals. For example, element 27 falls in 26-28 and gets 3,
                // element 24 matches the second test and gets 2, and element 15 matches neither
                // and gets 1.
                if (element >= 16 && element <= 18 || element >= 26 && element <= 28 || element >= 36 && element <= 38 || element >= 46 && element <= 48) p.canalCount = 3;
                else if (element == 14 || element == 24) p.canalCount = 2;
                else p.canalCount = 1;
                // Only PatientID, Element and canalCount are set here; all other fields keep their
                // initializer values.
                return p;
            }
        }

        /// <summary>
        /// Ruan informacionet në database.
        /// </summary>
        public void Save()
        {
            // Each Save uses its own disposable connection and command; a database error
            // propagates to the caller, and id keeps its old value.
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                // All shared parameters are added before the command text is chosen, because the
                // INSERT and UPDATE statements both use the same names; only ?id is added later,
                // in the update branch.
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                cmd.Parameters.Add("?element", MySqlDbType.Int32).Value = element;
                // Notes go as LongText, while every canal field is sent as VarChar with a declared
                // size of 255.
                cmd.Parameters.Add("?notes", MySqlDbType.LongText).Value = notes;
                cmd.Parameters.Add("?pulpa", MySqlDbType.Int32).Value = (int)pulpa;
                cmd.Parameters.Add("?treatment", MySqlDbType.Int32).Value = (int)treatment;
                // Reads through the property, which returns the same canalCount field.
                cmd.Parameters.Add("?canalCount", MySqlDbType.Int32).Value = CanalCount;

                // Each of the five canal groups sends the same five fields in the same order,
                // matching the column lists in both statements below.
                cmd.Parameters.Add("?canal1Name", MySqlDbType.VarChar, 255).Value = canal1Name;
                cmd.Parameters.Add("?canal1SetTo", MySqlDbType.VarChar, 255).Value = canal1SetTo;
                cmd.Parameters.Add("?canal1ReferencePoint", MySqlDbType.VarChar, 255).Value = canal1ReferencePoint;
                cmd.Parameters.Add("?canal1Length", MySqlDbType.VarChar, 255).Value = canal1Length;
                cmd.Parameters.Add("?canal1MainFile", MySqlDbType.VarChar, 255).Value = canal1MainFile;

                cmd.Parameters.Add("?canal2Name", MySqlDbType.VarChar, 255).Value = canal2Name;
                cmd.Parameters.Add("?canal2SetTo", MySqlDbType.VarChar, 255).Value = canal2SetTo;
                cmd.Parameters.Add("?canal2ReferencePoint", MySqlDbType.VarChar, 255).Value = canal2ReferencePoint;
                cmd.Parameters.Add("?canal2Length", MySqlDbType.VarChar, 255).Value = canal2Length;
                cmd.Parameters.Add("?canal2MainFile", MySqlDbType.VarChar, 255).Value = canal2MainFile;

                cmd.Parameters.Add("?canal3Name", MySqlDbType.VarChar, 255).Value = canal3Name;
                cmd.Parameters.Add("?canal3SetTo", MySqlDbType.VarChar, 255).Value = canal3SetTo;
                cmd.Parameters.Add("?canal3ReferencePoint", MySqlDbType.VarChar, 255).Value = canal3ReferencePoint;
                cmd.Parameters.Add("?canal3Length", MySqlDbType.VarChar, 255).Value = canal3Length;
                cmd.Parameters.Add("?canal3MainFile", MySqlDbType.VarChar, 255).Value = canal3MainFile;

                cmd.Parameters.Add("?canal4Name", MySqlDbType.VarChar, 255).Value = canal4Name;
                cmd.Parameters.Add("?canal4SetTo", MySqlDbType.VarChar, 255).Value = canal4SetTo;
                cmd.Parameters.Add("?canal4ReferencePoint", MySqlDbType.VarChar, 255).Value = canal4ReferencePoint;
                cmd.Parameters.Add("?canal4Length", MySqlDbType.VarChar, 255).Value = canal4Length;
                cmd.Parameters.Add("?canal4MainFile", MySqlDbType.VarChar, 255).Value = canal4MainFile;

                cmd.Parameters.Add("?canal5Name", MySqlDbType.VarChar, 255).Value = canal5Name;
                cmd.Parameters.Add("?canal5SetTo", MySqlDbType.VarChar, 255).Value = canal5SetTo;
                cmd.Parameters.Add("?canal5ReferencePoint", MySqlDbType.VarChar, 255).Value = canal5ReferencePoint;
                cmd.Parameters.Add("?canal5Length", MySqlDbType.VarChar, 255).Value = canal5Length;
                cmd.Parameters.Add("?canal5MainFile", MySqlDbType.VarChar, 255).Value = canal5MainFile;

                // A zero id means the object has never been saved or was deleted, so a new row is
                // inserted; any other value updates the row with that id.
                if (id == 0)
                {
                    // Each column is paired with its parameter by name, so the order of the column
                    // list only has to match the order of the VALUES list.
                    cmd.CommandText =
                        "INSERT INTO patient_endo (patient_id, element, notes, pulpa, treatment, canal_count, " +
                        "canal1_name, canal1_set_to, canal1_reference_point, canal1_length, canal1_main_file, " +
                        "canal2_name, canal2_set_to, canal2_reference_point, canal2_length, canal2_main_file, " +
                        "canal3_name, canal3_set_to, canal3_reference_point, canal3_length, canal3_main_file, " +
                        "canal4_name, canal4_set_to, canal4_reference_point, canal4_length, canal4_main_file, " +
                        "canal5_name, canal5_set_to, canal5_reference_point, canal5_length, canal5_main_file) " +
                        "VALUES (" +
                        "?patientId, ?element, ?notes, ?pulpa, ?treatment, ?canalCount, " +
                        "?canal1Name, ?canal1SetTo, ?canal1ReferencePoint, ?canal1Length, ?canal1MainFile, " +
                        "?canal2Name, ?canal2SetTo, ?canal2ReferencePoint, ?canal2Length, ?canal2MainFile, " +
                        "?canal3Name, ?canal3SetTo, ?canal3ReferencePoint, ?canal3Length, ?canal3MainFile, " +
                        "?canal4Name, ?canal4SetTo, ?canal4ReferencePoint, ?canal4Length, ?canal4MainFile, " +
                        "?canal5Name, ?canal5SetTo, ?canal5ReferencePoint, ?canal5Length, ?canal5MainFile)";
                    cmd.ExecuteNonQuery();
                    // LastInsertedId is a long and is narrowed to int here, so the object can then
                    // be updated or deleted by that id.
                    id = (int)cmd.LastInsertedId;
                }
                else
                {
                    // Every column is rewritten, including patient_id and element, so changing
                    // those properties moves the existing row to another patient or tooth rather
                    // than creating a new one.
                    cmd.CommandText =
                        "UPDATE patient_endo SET patient_id = ?patientId, element = ?element, notes = ?notes, pulpa = ?pulpa, treatment = ?treatment, canal_count = ?canalCount," +
                        "canal1_name = ?canal1Name, canal1_set_to = ?canal1SetTo, canal1_reference_point = ?canal1ReferencePoint, canal1_length = ?canal1Length, canal1_main_file = ?canal1MainFile, " +
                        "canal2_name = ?canal2Name, canal2_set_to = ?canal2SetTo, canal2_reference_point = ?canal2ReferencePoint, canal2_length = ?canal2Length, canal2_main_file = ?canal2MainFile, " +
                        "canal3_name = ?canal3Name, canal3_set_to = ?canal3SetTo, canal3_reference_point = ?canal3ReferencePoint, canal3_length = ?canal3Length, canal3_main_file = ?canal3MainFile, " +
                        "canal4_name = ?canal4Name, canal4_set_to = ?canal4SetTo, canal4_reference_point = ?canal4ReferencePoint, canal4_length = ?canal4Length, canal4_main_file = ?canal4MainFile, " +
                        "canal5_name = ?canal5Name, canal5_set_to = ?canal5SetTo, canal5_reference_point = ?canal5ReferencePoint, canal5_length = ?canal5Length, canal5_main_file = ?canal5MainFile " +
                        "WHERE id = ?id";
                    // Added only in this branch because the INSERT statement has no ?id
                    // placeholder.
                    cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = id;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Fshin nga database këtë trajtim endodontik të pacientit.
        /// </summary>
        public void Delete()
        {
            // An object whose id is 0 has no row to remove, so it returns without opening a
            // connection.
            if (id == 0) return;
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "DELETE FROM patient_endo WHERE id = ?id";
                cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = id;
                // If no row has this id, the statement affects nothing and the method still
                // completes normally.
                cmd.ExecuteNonQuery();
            }
            // Resetting to 0 marks the object as unsaved, so calling Save afterwards inserts it
            // again instead of updating a missing row.
            id = 0;
        }

    }
}
