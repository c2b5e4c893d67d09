/*
 * Sends one SMS template to a list of patients and shows progress while it works. When the form is
 * shown, it creates a CancellationTokenSource and awaits SendAll, which walks the ids on the UI
 * thread and runs SendSms for each one on a thread-pool task. SendSms looks up the mobile number,
 * renders the template for that patient, sends the text and logs a communication row. Background
 * sends record problems in the shared failed flag, which the Shown handler reads after the loop to
 * choose its summary. The Cancel button and closing the form both cancel the token, which the loop
 * checks between patients.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;

namespace Dalritor
{
    public class DialogSmsMassWorker : System.Windows.Forms.Form
    {
        public string Template { get; set; }

        /// <summary>
        /// Never null after the constructor, because a null argument becomes an empty list.
        /// </summary>
        List<int> patientIds;
        /// <summary>
        /// Null until the Shown handler starts a run, so the cancel handlers do nothing before
        /// then.
        /// </summary>
        CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Set by SendSms on thread-pool tasks and read on the UI thread once the loop has ended;
        /// it is never reset.
        /// </summary>
        bool failed;

        private System.ComponentModel.IContainer components;
        private Dalritor.UI.SlButton cancelButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar;

        public DialogSmsMassWorker(List<int> patientIds)
        {
            InitializeComponent();

            // Follows InitializeComponent, which sets FixedDialog; placed before it, this setting
            // would be overwritten.
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(460, 160);
            // Keep the progress bar full-width when the user resizes.
            this.progressBar.Anchor =
                ((System.Windows.Forms.AnchorStyles.Top
                  | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right);

            Theme.ThemeManager.Apply(this);

            this.patientIds = patientIds ?? new List<int>();

            // Closing the form during a run also stops the loop at the next patient.
            this.FormClosing += (s, e) => { if (cancellationTokenSource != null) cancellationTokenSource.Cancel(); };
            // Stops the loop between patients, as in the e-mail worker.
            this.cancelButton.Click += (sender, e) =>
            {
                if (this.cancellationTokenSource != null)
                {
                    this.cancellationTokenSource.Cancel();
                    // Keeps the modal dialog open so the current patient can finish; the Shown
                    // handler sets the final result once the loop stops.
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                }
            };
        }

        private void CreateCommunicationForPatient(int patientId, string type, string description, string content)
        {
            // Cut to 255 characters for the description column while content keeps the whole text,
            // so a 300-character message is logged with a 255-character description and 300
            // characters of content.
            description = description.Length > 255 ? description.Substring(0, 255) : description;
            
            using (var connection = Data.Database.Connection)
            {
                using (var command = connection.CreateCommand())
                {
                    // Each call opens its own connection; date_added comes from the database clock
                    // and meta is always an empty string.
                    command.CommandText = "INSERT INTO communication (user_id, patient_id, type, description, content, meta, date_added) VALUES (?userId, ?patientId, ?type, ?description, ?content, '', NOW())";
                    command.Parameters.Add("?userId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = Program.User.Id;
                    command.Parameters.Add("?patientId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = patientId;
                    command.Parameters.Add("?type", MySql.Data.MySqlClient.MySqlDbType.VarChar).Value = type;
                    command.Parameters.Add("?description", MySql.Data.MySqlClient.MySqlDbType.VarChar).Value = description;
                    command.Parameters.Add("?content", MySql.Data.MySqlClient.MySqlDbType.Text).Value = content;

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// A patient with no row or a blank mobile number is skipped, with nothing logged.
        /// Exceptions from sending or logging are swallowed so one patient never stops the run; they
        /// and a send the gateway refuses set failed. If Send succeeds and the insert fails, the
        /// message has gone out but has no log row.
        /// </summary>
        private void SendSms(int patientId)
        {
            using (var connection = Data.Database.Connection)
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `mobile_number` FROM `patients` WHERE `id` = ?patientId";
                    command.Parameters.Add("?patientId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = patientId;

                    using (var reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                            return;

                        // The as string cast yields null for a NULL column, which the blank check
                        // below then skips.
                        string mobileNumber = reader["mobile_number"] as string;

                        if (!string.IsNullOrWhiteSpace(mobileNumber))
                        {
                            // Rendering and the number lookup sit outside the try, so their
                            // exceptions leave SendSms, reach the Shown handler through Task.Run
                            // and end the whole run.
                            TemplateRenderer templateRenderer = new TemplateRenderer();
                            templateRenderer.AddPatient(patientId);
                            string message = templateRenderer.Render(this.Template);

                            try
                            {
                                if (Communication.Sms.Send(mobileNumber, message))
                                    this.CreateCommunicationForPatient(patientId, "sms", message, message);
                                else
                                    this.failed = true;
                            }
                            catch 
                            { 
                                this.failed = true;
                            }
                        }
                    }
                }
            }


        }

        async Task SendAll(CancellationToken cancellationToken)
        {
            // Maximum equals the patient count, so three patients step the bar through 0, 1, 2 and
            // 3.
            this.progressBar.Maximum = this.patientIds.Count;
            this.progressBar.Value = 0;

            foreach (int patientId in patientIds)
            {
                // Checked only before each patient: a cancel during patient 2 lets that send
                // finish and stops before patient 3.
                if (cancellationToken.IsCancellationRequested)
                    break;

                // The await resumes on the UI thread, so the progress bar update below runs there.
                await Task.Run(() => { SendSms(patientId); });

                this.progressBar.Value++;
            }
        }

        async void DialogSmsMassWorker_Shown(object sender, EventArgs e)
        {
            // Nothing to do without recipients or without a message.
            if (this.patientIds == null || this.patientIds.Count == 0 ||
                string.IsNullOrWhiteSpace(this.Template))
            {
                // The token source stays null on this path, so the Cancel button's handler does
                // not try to cancel a run.
                this.label1.Text = "Nothing to send — no recipients or no message selected.";
                this.cancelButton.Text = "Close";
                return;
            }

            cancellationTokenSource = new CancellationTokenSource();

            try
            {
                await this.SendAll(cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                // Route through the shield so a user-visible toast
                // fires and the exception is logged.
                ExceptionShield.Handle(ex, "sms-mass-send");
                // An exception from any patient's lookup or rendering, or from SendAll itself,
                // ends the whole run with Cancel.
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }

            // Stays shown under the message: hiding a modal dialog ends its ShowDialog under Mono.

            // Shown whenever the loop ends without an exception and without cancellation, including
            // when some patients were skipped; a failed send or log turns it into a warning.
            if (!cancellationTokenSource.IsCancellationRequested)
                MessageBox.Show(this.failed ? "Not every SMS could be sent and logged." : Strings.sms_sent_succesfully, Strings.sms, MessageBoxButtons.OK, this.failed ? MessageBoxIcon.Warning : MessageBoxIcon.Information);

            // The result is also Cancel when the form was closing, because FormClosing cancels the
            // token.
            this.DialogResult = cancellationTokenSource.IsCancellationRequested ? System.Windows.Forms.DialogResult.Cancel : System.Windows.Forms.DialogResult.OK;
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
        /// Wires the Shown handler that starts the run; the constructor then replaces the
        /// FixedDialog border set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSmsMassWorker));
            this.cancelButton = new Dalritor.UI.SlButton();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Style = Dalritor.UI.SlButtonStyle.Default;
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
            // DialogSmsMassWorker
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogSmsMassWorker";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.DialogSmsMassWorker_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
