/*
 * Collects a subject and message for a bulk e-mail, which can be prefilled from a stored template,
 * and picks recipients with one of two patient queries. Accepting loads the matching patient ids
 * on a worker thread. It then hands them, with the trimmed subject and message, to
 * DialogEmailMassWorker, which does the sending. This dialog closes with OK when the worker
 * reports OK or when no patient matched.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dalritor.Data;
using MySql.Data.MySqlClient;
using Dalritor.Theme;

namespace Dalritor
{
    public class DialogEmailMass : FormBase
    {
        private System.ComponentModel.IContainer components;
        private Button cancelButton;
        private Button acceptButton;
        private Label subjectLabel;
        private Label messageLabel;
        private TextBox messageTextBox;
        private TextBox subjectTextBox;
        private RadioButton activeRadioButton;
        private GroupBox toGroupBox;
        private RadioButton noFutureAppointmentsRadioButton;
        private Button templatesButton;

        public DialogEmailMass()
        {
            InitializeComponent();
            Dalritor.Theme.ThemeManager.Section(messageLabel);
            Dalritor.Theme.DialogChrome.Pillify(acceptButton, true, "mail");
            Dalritor.Theme.DialogChrome.Pillify(cancelButton, false);
            Dalritor.Theme.DialogChrome.Pillify(templatesButton, false);
        }

        private void templatesButton_Click(object sender, System.EventArgs e)
        {
            using (DialogEmailTemplateList dialog = new DialogEmailTemplateList())
            {
                // Only an OK result replaces the text, so cancelling the template list leaves the
                // subject and message as typed.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.LoadTemplate(dialog.EmailTemplateId);
                }
            }
        }

        /// <summary>
        /// Overwrites both text boxes with the stored template, and leaves them as they are when no
        /// row has the id. Any exception is reported through Error rather than propagated to the
        /// click handler.
        /// </summary>
        void LoadTemplate(int emailTemplateId)
        {
            try
            {
                using (MySqlConnection connection = Database.Connection)
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT `subject`, `body` FROM `email_templates` WHERE `id` = ?emailTemplateId";
                        command.Parameters.Add("?emailTemplateId", MySqlDbType.Int32).Value = emailTemplateId;
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                this.subjectTextBox.Text = (string)reader["subject"];
                                this.messageTextBox.Text = (string)reader["body"];
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                this.Error("The template could not be loaded: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the query on a thread-pool thread so the form stays responsive while it runs. The
        /// list is filled there and returned only after that task has completed.
        /// </summary>
        async System.Threading.Tasks.Task<List<int>> GetPatients()
        {
            List<int> patientIds = new List<int>();
            await System.Threading.Tasks.Task.Run(() =>
            {
                using (MySqlConnection connection = Database.Connection)
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        if (this.activeRadioButton.Checked == true)
                        {
                            command.CommandText = "SELECT `id` FROM `patients` WHERE `active` = 1";
                        }
                        else
                        {
                            // Joins each patient only to appointments whose date plus `start`
                            // minutes is still after NOW(). A patient with none, for example one
                            // whose appointments are all past, gets a NULL-joined row and is kept.
                            // This branch ignores the active flag.
                            command.CommandText = "SELECT p.`id` FROM `patients` p LEFT JOIN `appointments` appt ON appt.`patient_id` = p.`id` AND (DATE_ADD(appt.`date`, INTERVAL appt.`start` MINUTE) > NOW()) WHERE appt.`date` IS NULL GROUP BY p.`id`";
                        }
                        using (MySqlDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                patientIds.Add((int)dataReader[0]);
                            }
                        }
                    }
                }
            });
            return patientIds;
        }

        private async void acceptButton_Click(object sender, System.EventArgs e)
        {
            List<int> patientIds;
            // Disabled during the query so a second click cannot start another load; the finally
            // block re-enables it on both the success and the failure path.
            this.acceptButton.Enabled = false;
            try
            {
                patientIds = await this.GetPatients();
            }
            catch (System.Exception ex)
            {
                this.Error("The recipient list could not be loaded: " + ex.Message);
                return;
            }
            finally
            {
                this.acceptButton.Enabled = true;
            }
            // With no matching patients the dialog closes as OK without opening the worker or
            // sending anything.
            if (patientIds.Count == 0)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }
            using (DialogEmailMassWorker dialog = new DialogEmailMassWorker(patientIds))
            {
                // Both values are trimmed before they are handed over, and the worker refuses to
                // send when the message is blank.
                dialog.Template = this.messageTextBox.Text.Trim();
                dialog.Subject = this.subjectTextBox.Text.Trim();
                // Only an OK from the worker, which it returns when the run was not cancelled,
                // closes this dialog; otherwise the user stays here with the text intact.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cancel carries DialogResult.Cancel and is the form's CancelButton, so Esc closes the
        /// form. Accept has no DialogResult and closes the form only through acceptButton_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogEmailMass));
            cancelButton = new Button();
            acceptButton = new Button();
            subjectLabel = new Label();
            messageLabel = new Label();
            messageTextBox = new TextBox();
            subjectTextBox = new TextBox();
            activeRadioButton = new RadioButton();
            toGroupBox = new GroupBox();
            noFutureAppointmentsRadioButton = new RadioButton();
            templatesButton = new Button();
            toGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            // 
            // acceptButton
            // 
            resources.ApplyResources(acceptButton, "acceptButton");
            acceptButton.Name = "acceptButton";
            acceptButton.Click += new System.EventHandler(acceptButton_Click);
            // 
            // subjectLabel
            // 
            resources.ApplyResources(subjectLabel, "subjectLabel");
            subjectLabel.Name = "subjectLabel";
            // 
            // messageLabel
            // 
            resources.ApplyResources(messageLabel, "messageLabel");
            messageLabel.Name = "messageLabel";
            // 
            // messageTextBox
            // 
            messageTextBox.AcceptsReturn = true;
            resources.ApplyResources(messageTextBox, "messageTextBox");
            messageTextBox.Name = "messageTextBox";
            // 
            // subjectTextBox
            // 
            resources.ApplyResources(subjectTextBox, "subjectTextBox");
            subjectTextBox.Name = "subjectTextBox";
            // 
            // activeRadioButton
            // 
            resources.ApplyResources(activeRadioButton, "activeRadioButton");
            activeRadioButton.Checked = true;
            activeRadioButton.Name = "activeRadioButton";
            activeRadioButton.TabStop = true;
            activeRadioButton.UseVisualStyleBackColor = true;
            // 
            // toGroupBox
            // 
            toGroupBox.Controls.Add(noFutureAppointmentsRadioButton);
            toGroupBox.Controls.Add(activeRadioButton);
            resources.ApplyResources(toGroupBox, "toGroupBox");
            toGroupBox.Name = "toGroupBox";
            toGroupBox.TabStop = false;
            // 
            // noFutureAppointmentsRadioButton
            // 
            resources.ApplyResources(noFutureAppointmentsRadioButton, "noFutureAppointmentsRadioButton");
            noFutureAppointmentsRadioButton.Name = "noFutureAppointmentsRadioButton";
            noFutureAppointmentsRadioButton.UseVisualStyleBackColor = true;
            // 
            // templatesButton
            // 
            resources.ApplyResources(templatesButton, "templatesButton");
            templatesButton.Name = "templatesButton";
            templatesButton.Click += new System.EventHandler(templatesButton_Click);
            // 
            // DialogEmailMass
            // 
            AcceptButton = acceptButton;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = cancelButton;
            resources.ApplyResources(this, "$this");
            Controls.Add(templatesButton);
            Controls.Add(toGroupBox);
            Controls.Add(cancelButton);
            Controls.Add(acceptButton);
            Controls.Add(subjectLabel);
            Controls.Add(messageLabel);
            Controls.Add(messageTextBox);
            Controls.Add(subjectTextBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogEmailMass";
            ShowInTaskbar = false;
            toGroupBox.ResumeLayout(false);
            toGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
