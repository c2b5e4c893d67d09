/*
 * Sends one e-mail per patient id, one after another, and shows progress while doing so. When the
 * form is shown, DialogEmailMassWorker_Shown checks that there is work, creates the cancellation
 * source and awaits SendAll. SendAll runs each SendEmail on a thread-pool thread and advances the
 * bar back on the UI thread. SendEmail reads the address, renders the template for that patient,
 * sends it and logs a communication row on success, while the shared failed flag gathers failed
 * sends for the closing message. Subject and Template must be set before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using Dalritor.Data;
using MySql.Data.MySqlClient;
using Dalritor.Mail;
using Dalritor.Theme;

namespace Dalritor
{
    public class DialogEmailMassWorker : Form
    {
        public string Subject { get; set; }
        public string Template { get; set; }

        /// <summary>
        /// Never null after construction, because a null argument is replaced by an empty list.
        /// </summary>
        List<int> patientIds;
        /// <summary>
        /// Null until sending starts; the cancel handler uses this to tell a running send from an
        /// idle dialog.
        /// </summary>
        CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Set by SendEmail when a send fails and read once after the loop; the sends are awaited
        /// one at a time, so no two writes overlap.
        /// </summary>
        bool failed;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar;

        public DialogEmailMassWorker(List<int> patientIds)
        {
            InitializeComponent();
            Dalritor.Theme.ThemeManager.Apply(this);
            Dalritor.Theme.DialogChrome.Pillify(cancelButton, false);
            this.patientIds = patientIds ?? new List<int>();
            // Clicking the button first sets the form's DialogResult to Cancel, which would close
            // it. During a send this handler resets it to None, so the dialog stays open until the
            // loop stops and Shown sets the final result. With no source, the click simply closes
            // the dialog as Cancel.
            this.cancelButton.Click += (sender, e) =>
            {
                if (this.cancellationTokenSource != null)
                {
                    this.cancellationTokenSource.Cancel();
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                }
            };
        }

        /// <summary>
        /// Opens its own connection per call and stamps the row with the signed-in user and the
        /// server's NOW(); meta is always stored as an empty string.
        /// </summary>
        private void CreateCommunicationForPatient(int patientId, string type, string description, string content)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO communication (user_id, patient_id, type, description, content, meta, date_added) VALUES (?userId, ?patientId, ?type, ?description, ?content, '', NOW())";
                    command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?type", MySqlDbType.VarChar).Value = type;
                    command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
                    command.Parameters.Add("?content", MySqlDbType.Text).Value = content;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Patients with no row or a blank address are skipped without notice. The body is rendered
        /// for each patient separately. The log row is written only when MailService.Send reports
        /// success, so a failed send leaves no record; it is noted in failed.
        /// </summary>
        private void SendEmail(int patientId)
        {
            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `email`, `email_cc` FROM `patients` WHERE `id` = ?patientId";
                    command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
                    using (MySqlDataReader dataReader = command.ExecuteReader())
                    {
                        if (dataReader.Read())
                        {
                            string recipientEmail = (string)dataReader["email"];
                            if (!string.IsNullOrWhiteSpace(recipientEmail))
                            {
                                TemplateRenderer renderer = new TemplateRenderer();
                                renderer.AddPatient(patientId);
                                string renderedBody = renderer.Render(this.Template);
                                // A null cc column becomes an empty string, and the third address
                                // argument is always empty.
                                if (MailService.Send(recipientEmail, dataReader["email_cc"] as string ?? "", "", this.Subject, renderedBody, null, null))
                                {
                                    CreateCommunicationForPatient(patientId, "email", this.Subject, renderedBody);
                                }
                                else
                                {
                                    this.failed = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maximum equals the patient count, so each finished patient, skipped or sent, moves the
        /// bar one step; for example, 3 of 4 done fills it to 75%.
        /// </summary>
        private async Task SendAll(CancellationToken cancellationToken)
        {
            this.progressBar.Maximum = patientIds.Count;
            this.progressBar.Value = 0;
            foreach (int patientId in patientIds)
            {
                // Checked only between patients, so a send already under way completes before the
                // loop stops, and the bar then stays short of full.
                if (cancellationToken.IsCancellationRequested == true)
                {
                    break;
                }
                await Task.Run(() =>
                {
                    this.SendEmail(patientId);
                });
                // Runs after the await, back on the UI thread captured by the Shown handler, so
                // touching the control here is allowed.
                this.progressBar.Value ++;
            }
        }

        private async void DialogEmailMassWorker_Shown(object sender, System.EventArgs e)
        {
            // A blank template or an empty list shows a notice and leaves the source null, so the
            // button, now labelled Close, just closes the dialog.
            if (this.patientIds == null || this.patientIds.Count == 0 || string.IsNullOrWhiteSpace(this.Template))
            {
                this.label1.Text = "Nothing to send — no recipients or no message selected.";
                this.cancelButton.Text = "Close";
                return;
            }
            this.cancellationTokenSource = new CancellationTokenSource();
            try
            {
                await this.SendAll(this.cancellationTokenSource.Token);
            }
            catch (System.Exception ex)
            {
                // An exception from any send or database step ends the whole run. Patients not yet
                // reached get nothing, and the result is Cancel.
                Dalritor.ExceptionShield.Handle(ex, "email-mass-send");
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }
            // Stays shown under the message: hiding a modal dialog ends its ShowDialog under Mono.
            MessageBox.Show(this.failed ? "Not every e-mail could be sent." : Strings.emails_sent_succesfully, Strings.email, MessageBoxButtons.OK, this.failed ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
            // A cancelled run still shows the message above but returns Cancel, so the caller
            // keeps its own dialog open.
            this.DialogResult = this.cancellationTokenSource.IsCancellationRequested == false ? DialogResult.OK : DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogEmailMassWorker));
            this.cancelButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // DialogEmailMassWorker
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogEmailMassWorker";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.DialogEmailMassWorker_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
