/*
 * Sends an automatic appointment confirmation e-mail to a patient and logs each successful send as
 * a communication record. AppointmentCreatedOrChanged checks its arguments and the enable
 * preference, then hands the work to a thread-pool task so the caller never waits on the database
 * or the mail call. SendConfirmation reads the template id, the patient's addresses and the
 * template text, and renders and sends the body. Only a send that reports success reaches
 * RecordCommunication, which writes the log row.
 */
using System;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor.Mail
{
    /// <summary>
    /// Automatic appointment confirmation e-mails.
    /// </summary>
    public static class MailNotifications
    {
        /// <summary>
        /// Preference key read by AutoAppointmentMailEnabled; automatic mails stay off unless this
        /// key holds true.
        /// </summary>
        public const string AutoAppointmentMailKey = "mail.notifications.appointments.auto";

        public static bool AutoAppointmentMailEnabled
        {
            get
            {
                // Any exception from the preference lookup is swallowed and reads as disabled, so
                // a failing settings store stops mails instead of reaching the caller.
                try { return Preferences.GetBool(AutoAppointmentMailKey, false); }
                catch { return false; }
            }
        }

        /// <summary>Sends the confirmation mail in the background when automatic mails are enabled.</summary>
        public static void AppointmentCreatedOrChanged(int patientId, int appointmentId, int userId)
        {
            // Non-positive ids and a disabled feature end here on the calling thread, before any
            // task is queued.
            if (patientId <= 0 || appointmentId <= 0 || !AutoAppointmentMailEnabled) return;

            // The task is never awaited, so exceptions must be caught inside it; they go to the
            // shared handler tagged appointment-auto-mail.
            Task.Run(() =>
            {
                try { SendConfirmation(patientId, appointmentId, userId); }
                catch (Exception ex) { ExceptionShield.Handle(ex, "appointment-auto-mail"); }
            });
        }

        private static void SendConfirmation(int patientId, int appointmentId, int userId)
        {
            // A template id of 0, the default when the preference is absent, or any negative id
            // means no template is chosen, so nothing is sent or logged.
            int templateId = Preferences.GetInt("mail.templates.appointments.confirmation", 0);
            if (templateId <= 0) return;

            string email, emailCc;
            // Each query opens and disposes its own connection; returning from inside these using
            // blocks still disposes the reader, command and connection.
            using (MySqlConnection conn = Database.Connection)
            {
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT `email`, `email_cc` FROM `patients` WHERE `id` = ?patientId";
                    cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    using (MySqlDataReader rdr = cmd.ExecuteReader())
                    {
                        if (!rdr.Read()) return;
                        // NULL columns are read as no address; a missing CC address becomes empty.
                        email = rdr["email"] as string;
                        emailCc = (rdr["email_cc"] as string) ?? "";
                    }
                }
            }
            // A NULL, empty or whitespace primary address ends the send; the CC address alone is
            // never used.
            if (string.IsNullOrWhiteSpace(email)) return;

            string subject, body;
            using (MySqlConnection conn = Database.Connection)
            {
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT `subject`, `body` FROM `email_templates` WHERE `id` = ?emailTemplateId";
                    cmd.Parameters.Add("?emailTemplateId", MySqlDbType.Int32).Value = templateId;
                    using (MySqlDataReader rdr = cmd.ExecuteReader())
                    {
                        // A missing template row stops quietly, but a NULL subject or body makes
                        // the cast throw, and the task wrapper passes that to the exception
                        // handler.
                        if (!rdr.Read()) return;
                        subject = (string)rdr["subject"];
                        body = (string)rdr["body"];
                    }
                }
            }

            // Only the body goes through the renderer, after patient, appointment and, when
            // positive, user data are added; the subject is sent exactly as stored.
            TemplateRenderer renderer = new TemplateRenderer();
            renderer.AddPatient(patientId);
            renderer.AddAppointment(appointmentId);
            if (userId > 0) renderer.AddUser(userId);
            string content = renderer.Render(body);

            // The communication log is written only when Send returns true.
            if (MailService.Send(email, emailCc, "", subject, content, null, null))
                RecordCommunication(patientId, userId, subject, content);
        }

        private static void RecordCommunication(int patientId, int userId, string subject, string content)
        {
            // The logged author is the signed-in user when one is set, otherwise the userId passed
            // in, which can be 0 if the caller had none.
            int authorId = Program.User != null ? Program.User.Id : userId;
            using (MySqlConnection conn = Database.Connection)
            {
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO `communication` (`user_id`, `patient_id`, `type`, `description`, `content`, `meta`, `date_added`) " +
                                      "VALUES (?userId, ?patientId, 'email', ?description, ?content, '', NOW())";
                    cmd.Parameters.Add("?userId", MySqlDbType.Int32).Value = authorId;
                    cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    // Null subject or content are bound as empty strings, so the insert never
                    // writes NULL into these columns.
                    cmd.Parameters.Add("?description", MySqlDbType.VarChar).Value = subject ?? "";
                    cmd.Parameters.Add("?content", MySqlDbType.Text).Value = content ?? "";
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
