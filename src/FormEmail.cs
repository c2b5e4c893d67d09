using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Mail;

namespace Dalritor
{
    /// <summary>
    /// Writes one e-mail to a patient, optionally from a template, sends it and logs it in the
    /// patient's communication. To and CC default to the patient's addresses.
    /// </summary>
    public class FormEmail : FormBase
    {
        private TextBox toTextBox;
        private TextBox ccTextBox;
        private TextBox subjectTextBox;
        private TextBox bodyTextBox;
        private Button templatesButton;
        private Button sendButton;
        private Button cancelButton;

        public int PatientId { get; set; }

        public string To
        {
            get { return toTextBox.Text.Trim(); }
            set { toTextBox.Text = value; }
        }

        public string CC
        {
            get { return ccTextBox.Text.Trim(); }
            set { ccTextBox.Text = value; }
        }

        public FormEmail()
        {
            InitializeComponent();
            Theme.DialogChrome.Pillify(sendButton, true, "mail");
            Theme.DialogChrome.Pillify(cancelButton, false);
            Theme.DialogChrome.Pillify(templatesButton, false);
        }

        private void FormEmail_Load(object sender, EventArgs e)
        {
            // Callers that pass only the patient get the addresses stored with the patient.
            if (To.Length > 0 || PatientId <= 0) return;
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `email`, `email_cc` FROM `patients` WHERE `id` = ?patientId";
                command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = PatientId;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        To = (string)reader["email"];
                        CC = (string)reader["email_cc"];
                    }
                }
            }
        }

        private void templatesButton_Click(object sender, EventArgs e)
        {
            using (DialogEmailTemplateList dialog = new DialogEmailTemplateList())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    subjectTextBox.Text = dialog.Subject;
                    bodyTextBox.Text = dialog.Body;
                }
            }
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            if (To.Length == 0)
            {
                Error(Strings.you_must_enter_destination_email, toTextBox);
                return;
            }
            if (subjectTextBox.Text.Trim().Length == 0 && MessageBox.Show(Strings.email_confirm_blank_subject, Strings.email, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            if (bodyTextBox.Text.Trim().Length == 0 && MessageBox.Show(Strings.email_confirm_blank_message, Strings.email, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // Merge fields of a template are filled with the patient's and the sender's data.
            TemplateRenderer renderer = new TemplateRenderer();
            renderer.AddPatient(PatientId);
            renderer.AddUser(Program.User.Id);
            string subject = subjectTextBox.Text.Trim();
            string body = renderer.Render(bodyTextBox.Text);

            UseWaitCursor = true;
            bool sent = MailService.Send(To, CC, "", subject, body);
            UseWaitCursor = false;
            if (!sent)
            {
                Error("The e-mail could not be sent. Check the e-mail settings.");
                return;
            }

            CommunicationFactory.Create(PatientId, "email", subject, body);
            Info(Strings.email_sent_succesfully);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            toTextBox = new TextBox();
            ccTextBox = new TextBox();
            subjectTextBox = new TextBox();
            bodyTextBox = new TextBox();
            templatesButton = new Button();
            sendButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            AddRow("To", toTextBox, 20);
            AddRow("CC", ccTextBox, 52);
            AddRow("Subject", subjectTextBox, 84);
            bodyTextBox.Multiline = true;
            bodyTextBox.AcceptsReturn = true;
            bodyTextBox.ScrollBars = ScrollBars.Vertical;
            bodyTextBox.Location = new Point(12, 118);
            bodyTextBox.Size = new Size(576, 260);
            bodyTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(bodyTextBox);
            templatesButton.Text = Strings.email_template;
            templatesButton.Location = new Point(12, 390);
            templatesButton.Size = new Size(130, 30);
            templatesButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            templatesButton.Click += templatesButton_Click;
            sendButton.Text = "&Send";
            sendButton.Location = new Point(362, 390);
            sendButton.Size = new Size(110, 30);
            sendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            sendButton.Click += sendButton_Click;
            cancelButton.Text = "&Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(478, 390);
            cancelButton.Size = new Size(110, 30);
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.Add(templatesButton);
            Controls.Add(sendButton);
            Controls.Add(cancelButton);
            CancelButton = cancelButton;
            ClientSize = new Size(600, 432);
            MinimumSize = new Size(500, 360);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Strings.email;
            Load += FormEmail_Load;
            ResumeLayout(false);
        }

        private void AddRow(string caption, TextBox textBox, int top)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 3), Size = new Size(80, 20) });
            textBox.Location = new Point(96, top);
            textBox.Size = new Size(492, 23);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(textBox);
        }
    }
}
