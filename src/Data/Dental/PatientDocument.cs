using System;
using System.Collections.Generic;

using MySql.Data.MySqlClient;

namespace Dalritor.Data.Dental
{
    /// <summary>
    /// Klasa e modeluar për tabelën patient_documents.
    /// Përfshin dokumentet, note, çertifikata, skeda mjekësore, diagnoza, recepta, rezultatet e inspektimit
    /// për një pacient të caktuar.
    /// </summary>
    public class PatientDocument
    {
        private int _id;
        private int _patientId;
        private int _userId;
        private string _userName;
        private string _description;
        private string _content;
        private DateTime _dateAdded;
        private PatientDocumentType type;
        private byte[] data = new Byte[] { };

        /// <summary>ID</summary>
        public int ID => _id;
        /// <summary>Pacient id</summary>
        public int PatientID
        {
            get => _patientId;
            set => _patientId = value;
        }
        /// <summary>Kush e shtoi: User ID</summary>
        public int UserID
        {
            get => _userId;
            set
            {
                // The ID is stored before the lookup because UpdateUser reads _userId. Every set
                // runs one query, even when the value has not changed.
                _userId = value;
                UpdateUser();
            }
        }
        /// <summary>Kush e shtoi: User Name</summary>
        public string UserName
        {
            get => _userName;
            set => _userName = value ?? "";
        }
        /// <summary>Description</summary>
        public string Description
        {
            get => _description;
            set => _description = value ?? "";
        }
        /// <summary>Content në HTML</summary>
        public string Content
        {
            get => _content;
            set => _content = value ?? "";
        }
        /// <summary>Data kur është shtuar</summary>
        public DateTime DateAdded
        {
            get => _dateAdded;
            set => _dateAdded = value;
        }
        /// <summary>Tipi i dokumentit</summary>
        public PatientDocumentType Type
        {
            get
            {
                return (PatientDocumentType)type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>PDF Binary</summary>
        public byte[] Data { get => data; set => data = value; }

        /// <summary>
        /// Merr Emrin e User-it (punonjesit) me anë të ID-së së tij.
        /// </summary>
        private void UpdateUser()
        {
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT Name FROM users WHERE ID = ?id";
                cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = _userId;
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    // If no user has this ID, _userName keeps its previous value instead of being
                    // cleared.
                    if (reader.Read()) _userName = (string)reader[0];
                    return;
                }
            }
        }

        /// <summary>
        /// Konstruktori kur merret një rresht nga database
        /// </summary>
        /// <param name="reader"></param>
        internal PatientDocument(MySqlDataReader reader)
        {
            _id = (int)reader["id"];
            _patientId = (int)reader["patient_id"];
            _userId = (int)reader["user_id"];
            // user_name is not a column of patient_documents. It comes only from the joined users
            // row, so a reader from a plain SELECT on the table fails here.
            _userName = (string)reader["user_name"];
            _description = (string)reader["description"];
            _content = (string)reader["content"];
            _dateAdded = (DateTime)reader["date_added"];
            type = (PatientDocumentType)(int)reader["type"];
            // The "as" cast turns a NULL column into a null array. Data therefore holds an empty
            // array on a new document and may be null on a loaded one.
            data = (reader["data"]) as byte[]; /*the only column where we want to handle null*/
        }

        /// <summary>
        /// Konstruktori i rregullt
        /// </summary>
        public PatientDocument()
        {
            _dateAdded = DateTime.Now;
        }

        /// <summary>
        /// Ruan modelin në database
        /// </summary>
        public void Save()
        {
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = _patientId;
                cmd.Parameters.Add("?userId", MySqlDbType.Int32).Value = _userId;
                cmd.Parameters.Add("?description", MySqlDbType.VarChar, 255).Value = _description;
                cmd.Parameters.Add("?content", MySqlDbType.LongText).Value = _content ?? "";
                cmd.Parameters.Add("?dateAdded", MySqlDbType.DateTime).Value = _dateAdded;
                cmd.Parameters.Add("?type", MySqlDbType.Int32).Value = type;
                // A null Data is written as SQL NULL. An empty array is written as an empty blob,
                // so the two stay distinct on reload.
                cmd.Parameters.Add("?data", MySqlDbType.LongBlob).Value = (data == null) ? (object)DBNull.Value : data;
                // An ID of zero marks a row that was never saved. The INSERT branch then stores
                // the generated key, so a second Save updates that row instead of inserting a
                // copy.
                if (_id == 0)
                {
                    cmd.CommandText = "INSERT INTO patient_documents (patient_id, user_id, description, content, date_added, type, data) " +
                        "VALUES (?patientId, ?userId, ?description, ?content, ?dateAdded, ?type, ?data)";
                    cmd.ExecuteNonQuery();
                    _id = (int)cmd.LastInsertedId;
                }
                else
                {
                    cmd.CommandText = "UPDATE patient_documents SET patient_id = ?patientId, user_id = ?userId, description = ?description, content = ?content, " +
                        "date_added = ?dateAdded, type = ?type, data = ?data WHERE id = ?id";
                    cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = _id;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Fshin (edhe nga database) dokumentin për pacientin
        /// </summary>
        public void Delete()
        {
            if (_id == 0) return;
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "DELETE FROM patient_documents WHERE id = ?id";
                cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = _id;
                cmd.ExecuteNonQuery();
            }
            // Resetting the ID makes a later Save insert a new row.
            _id = 0;
        }

        // STATIC FUNCTIONS:

        /// <summary>
        /// Merr nga databaza dokumentin e pacientit së bashku me përshkrimin me anë të ID-së së dokumentit.
        /// </summary>
        /// <param name="id">ID-ja e dokumentit në databazë</param>
        /// <returns>Modeli i mbushur ose null nëse nuk e gjen</returns>
        public static PatientDocument GetByID(int id)
        {
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                // The inner join drops documents whose user_id has no matching user, so such a
                // document yields null even though its row exists.
                cmd.CommandText = "SELECT pd.*, u.Name AS user_name FROM patient_documents pd JOIN users u ON u.ID = pd.user_id WHERE pd.id = ?id";
                cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = id;
                using (MySqlDataReader reader = cmd.ExecuteReader()) if (reader.Read()) return new PatientDocument(reader);
            }
            return null;
        }

        /// <summary>
        /// Merr nga databaza dokumentet e pacientit.
        /// </summary>
        /// <param name="patientId">ID-ja e pacientit</param>
        /// <returns>Koleksioni i dokumenteve që janë mbushur</returns>
        public static List<PatientDocument> GetByPatient(int patientId)
        {
            List<PatientDocument> coll = new List<PatientDocument>();
            using (MySqlConnection conn = Database.Connection)
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                // Documents come back oldest first. A patient with no documents gets an empty
                // list, never null.
                cmd.CommandText = "SELECT pd.*, u.Name AS user_name FROM patient_documents pd JOIN users u ON u.ID = pd.user_id WHERE pd.patient_id = ?patientId ORDER BY date_added";
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                using (MySqlDataReader reader = cmd.ExecuteReader())
                    while (reader.Read()) coll.Add(new PatientDocument(reader));
            }
            return coll;
        }
    }
}
