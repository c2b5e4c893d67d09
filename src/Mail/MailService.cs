using System;
using System.Net;
using System.Net.Mail;

namespace Dalritor.Mail
{
    /// <summary>
    /// Sends e-mail over SMTP with the mail.* settings (EmailSettingsPage). Returns false on any
    /// exception and true once the server accepted the message.
    /// </summary>
    public static class MailService
    {
        public static bool Send(string to, string cc, string bcc, string subject, string body, string attachmentFileName = null, string attachmentName = null)
        {
            try
            {
                using (MailMessage message = new MailMessage())
                using (SmtpClient client = new SmtpClient(Preferences.GetString("mail.smtp.host", ""), Preferences.GetInt("mail.smtp.port", 25)))
                {
                    message.From = new MailAddress(Preferences.GetString("mail.from.address", ""), Preferences.GetString("mail.from.name", ""));
                    message.To.Add(to);
                    // Blank cc and bcc are left out; several addresses are separated by commas.
                    if (!string.IsNullOrWhiteSpace(cc)) message.CC.Add(cc);
                    if (!string.IsNullOrWhiteSpace(bcc)) message.Bcc.Add(bcc);
                    message.Subject = subject ?? "";
                    message.Body = body ?? "";
                    if (attachmentFileName != null)
                    {
                        Attachment attachment = new Attachment(attachmentFileName);
                        if (attachmentName != null) attachment.Name = attachmentName;
                        message.Attachments.Add(attachment);
                    }

                    client.EnableSsl = Preferences.GetBool("mail.smtp.ssl", false);
                    string userName = Preferences.GetString("mail.smtp.username", "");
                    // Without a user name the server is used without authentication.
                    if (userName.Length > 0)
                        client.Credentials = new NetworkCredential(userName, Preferences.GetString("mail.smtp.password", ""));

                    client.Send(message);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
