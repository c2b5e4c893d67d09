/*
 * Stores email templates, each a subject and a body, in the email_templates table. A zero ID marks
 * an unsaved template: Save inserts or updates depending on ID, and Delete removes the row and
 * clears ID. GetByID loads one template or returns null, and GetList loads them all in the order
 * the server returns them.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace Dalritor.Data.Dental
{
    public class EmailTemplate
    {
        int _id;
        /// <summary>
        /// These fields start as empty strings. A new template saved without
        /// setting Subject and Body binds empty values.
        /// </summary>
        string _subject = "";
        string _body = "";

        public int ID { get { return _id; } }
        /// <summary>
        /// Assigning null stores an empty string, so the fields stay non-null after construction.
        /// </summary>
        public string Subject { get { return _subject; } set { _subject = value ?? ""; } }
        public string Body { get { return _body; } set { _body = value ?? ""; } }

        internal EmailTemplate(MySqlDataReader reader)
        {
            // Reads by column name from the reader's current row, so the caller must already have
            // called Read; subject and body are cast directly and need non-NULL values.
            _id = (int)reader["id"];
            _subject = (string)reader["subject"];
            _body = (string)reader["body"];
        }

        public EmailTemplate() { }

        public void Save()
        {
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.Parameters.Add("?subject", MySqlDbType.VarChar, 255).Value = _subject;
                command.Parameters.Add("?body", MySqlDbType.Text).Value = _body;

                if (_id == 0)
                {
                    command.CommandText = "INSERT INTO email_templates (subject, body) VALUES (?subject, ?body)";
                    command.ExecuteNonQuery();
                    // The generated key is stored back on the object, so the next Save on it takes
                    // the update branch.
                    _id = (int)command.LastInsertedId;
                }
                else
                {
                    command.CommandText = "UPDATE email_templates SET subject = ?subject, body = ?body WHERE id = ?id";
                    command.Parameters.Add("?id", MySqlDbType.Int32).Value = _id;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Delete()
        {
            // A template with ID zero has no row yet, so nothing is sent to the database.
            if (_id == 0) return;
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM email_templates WHERE id = ?id";
                command.Parameters.Add("?id", MySqlDbType.Int32).Value = _id;
                command.ExecuteNonQuery();
            }
            // Clearing the ID means that saving the same object afterwards inserts it as a new
            // row.
            _id = 0;
        }

        public static EmailTemplate GetByID(int id)
        {
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT * FROM email_templates WHERE id = ?id";
                command.Parameters.Add("?id", MySqlDbType.Int32).Value = id;

                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    // Only the first row is read; an id with no matching row gives null.
                    if (reader.Read()) return new EmailTemplate(reader);
                    else return null;
                }
            }
        }

        public static List<EmailTemplate> GetList()
        {
            List<EmailTemplate> list = new List<EmailTemplate>();
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // There is no ORDER BY, so the list keeps whatever row order the server returns.
                command.CommandText = "SELECT * FROM email_templates";
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) list.Add(new EmailTemplate(reader));
                    return list;
                }
            }
        }
    }
}
