/*
 * Persists document templates, each a description plus content, in the document_templates table.
 * An ID of zero marks an unsaved object: Save inserts the row and records the generated id, later
 * calls to Save update that row, and Delete removes the row and resets ID to zero so a further
 * Save inserts again. GetList loads every row, ordered by description.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace Dalritor.Data.Dental
{
    public class DocumentTemplate
    {
        int _id;
        string _description = "";
        string _content = "";

        public int ID { get { return _id; } }
        /// <summary>
        /// The setters turn null into an empty string, so the bound parameters never carry null.
        /// </summary>
        public string Description { get { return _description; } set { _description = value ?? ""; } }
        public string Content { get { return _content; } set { _content = value ?? ""; } }

        internal DocumentTemplate(MySqlDataReader reader)
        {
            _id = (int)reader["id"];
            _description = (string)reader["description"];
            _content = (string)reader["content"];
        }

        public DocumentTemplate() { }

        public void Save()
        {
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // Both shared parameters are bound before the branch because insert and update
                // both use them; ?id is added only for the update.
                command.Parameters.Add("?description", MySqlDbType.VarChar, 255).Value = _description;
                command.Parameters.Add("?content", MySqlDbType.Text).Value = _content;

                if (_id == 0)
                {
                    command.CommandText = "INSERT INTO document_templates (description, content) VALUES (?description, ?content)";
                    command.ExecuteNonQuery();
                    // LastInsertedId is a long and is narrowed to int here; storing it makes the
                    // next Save take the update branch.
                    _id = (int)command.LastInsertedId;
                }
                else
                {
                    command.CommandText = "UPDATE document_templates SET description = ?description, content = ?content WHERE id = ?id";
                    command.Parameters.Add("?id", MySqlDbType.Int32).Value = _id;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Delete()
        {
            if (_id == 0) return;
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM document_templates WHERE id = ?id";
                command.Parameters.Add("?id", MySqlDbType.Int32).Value = _id;
                command.ExecuteNonQuery();
            }
            _id = 0;
        }

        public static List<DocumentTemplate> GetList()
        {
            List<DocumentTemplate> list = new List<DocumentTemplate>();
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT * FROM document_templates ORDER BY description";
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) list.Add(new DocumentTemplate(reader));
                    // Returning inside the using blocks still disposes the reader, the command and
                    // the connection.
                    return list;
                }
            }
        }
    }
}
