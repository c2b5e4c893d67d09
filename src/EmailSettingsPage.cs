using System;
using System.Drawing;
using System.Windows.Forms;
using Dalritor.Mail;

namespace Dalritor
{
    /// <summary>
    /// The SMTP server and sender that MailService uses, and the automatic appointment
    /// confirmation read by MailNotifications.
    /// </summary>
    public class EmailSettingsPage : SettingsPage
    {
        private readonly TextBox hostTextBox = new TextBox();
        private readonly NumericUpDown portNumericUpDown = new NumericUpDown { Minimum = 1, Maximum = 65535, Value = 25 };
        private readonly CheckBox sslCheckBox = new CheckBox { Text = "SSL/TLS" };
        private readonly TextBox userNameTextBox = new TextBox();
        private readonly TextBox passwordTextBox = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox fromAddressTextBox = new TextBox();
        private readonly TextBox fromNameTextBox = new TextBox();
        private readonly CheckBox autoConfirmationCheckBox = new CheckBox { Text = "Send a confirmation when an appointment is made or changed" };
        private readonly TextBox confirmationTextBox = new TextBox { ReadOnly = true };
        private readonly Button confirmationButton = new Button { Text = "..." };
        private readonly TextBox testAddressTextBox = new TextBox();
        private readonly Button testButton = new Button { Text = "Test" };
        private int confirmationTemplateId;
        private int top = 15;

        public EmailSettingsPage()
        {
            SetTitle(Strings.email);
            AddRow("SMTP server", hostTextBox);
            AddRow("Port", portNumericUpDown);
            AddRow("", sslCheckBox);
            AddRow("User name", userNameTextBox);
            AddRow("Password", passwordTextBox);
            AddRow("Sender address", fromAddressTextBox);
            AddRow("Sender name", fromNameTextBox);
            top += 15;
            autoConfirmationCheckBox.Width = 450;
            AddRow("", autoConfirmationCheckBox);
            AddRow(Strings.email_template, confirmationTextBox, confirmationButton);
            top += 15;
            AddRow("Test address", testAddressTextBox, testButton);
            confirmationButton.Click += confirmationButton_Click;
            testButton.Click += testButton_Click;
        }

        private void AddRow(string caption, Control control, Button button = null)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(15, top + 3), Size = new Size(130, 20) });
            control.Location = new Point(150, top);
            if (!(control is CheckBox)) control.Width = button == null ? 300 : 220;
            Controls.Add(control);
            if (button != null)
            {
                button.Location = new Point(375, top - 1);
                button.Size = new Size(75, 25);
                Controls.Add(button);
            }
            top += 30;
        }

        public override void Initialize()
        {
            hostTextBox.Text = Preferences.GetString("mail.smtp.host", "");
            portNumericUpDown.Value = Math.Max(1, Math.Min(65535, Preferences.GetInt("mail.smtp.port", 25)));
            sslCheckBox.Checked = Preferences.GetBool("mail.smtp.ssl", false);
            userNameTextBox.Text = Preferences.GetString("mail.smtp.username", "");
            passwordTextBox.Text = Preferences.GetString("mail.smtp.password", "");
            fromAddressTextBox.Text = Preferences.GetString("mail.from.address", "");
            fromNameTextBox.Text = Preferences.GetString("mail.from.name", "");
            autoConfirmationCheckBox.Checked = Preferences.GetBool(MailNotifications.AutoAppointmentMailKey, false);
            confirmationTemplateId = Preferences.GetInt("mail.templates.appointments.confirmation", 0);
            // A template that no longer exists is cleared, as on the SMS page.
            Data.Dental.EmailTemplate template = confirmationTemplateId > 0 ? Data.Dental.EmailTemplate.GetByID(confirmationTemplateId) : null;
            confirmationTemplateId = template != null ? template.ID : 0;
            confirmationTextBox.Text = template != null ? template.Subject : "";
        }

        protected override void OnSave()
        {
            Preferences.Set("mail.smtp.host", hostTextBox.Text.Trim());
            Preferences.Set("mail.smtp.port", (int)portNumericUpDown.Value);
            Preferences.Set("mail.smtp.ssl", sslCheckBox.Checked);
            Preferences.Set("mail.smtp.username", userNameTextBox.Text.Trim());
            Preferences.Set("mail.smtp.password", passwordTextBox.Text);
            Preferences.Set("mail.from.address", fromAddressTextBox.Text.Trim());
            Preferences.Set("mail.from.name", fromNameTextBox.Text.Trim());
            Preferences.Set(MailNotifications.AutoAppointmentMailKey, autoConfirmationCheckBox.Checked);
            Preferences.Set("mail.templates.appointments.confirmation", confirmationTemplateId);
        }

        private void confirmationButton_Click(object sender, EventArgs e)
        {
            using (DialogEmailTemplateList dialog = new DialogEmailTemplateList())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    confirmationTemplateId = dialog.EmailTemplateId;
                    confirmationTextBox.Text = dialog.Subject;
                }
            }
        }

        /// <summary>
        /// Sends the test mail with the values on the page; they are set (not yet saved) first.
        /// </summary>
        private void testButton_Click(object sender, EventArgs e)
        {
            if (testAddressTextBox.Text.Trim().Length == 0)
            {
                MessageBox.Show(Strings.you_must_enter_destination_email, Strings.email, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            OnSave();
            bool sent = MailService.Send(testAddressTextBox.Text.Trim(), "", "", Strings.test_email_subject, Strings.test_email_message);
            MessageBox.Show(sent ? Strings.email_sent_succesfully : "The e-mail could not be sent. Check the e-mail settings.", Strings.email,
                MessageBoxButtons.OK, sent ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }
    }
}
