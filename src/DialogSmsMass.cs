/*
 * Lets the operator write one SMS text and pick a recipient group, then passes the matching
 * patient ids and the trimmed text to DialogSmsMassWorker, which does the sending. The accept
 * handler first awaits GetPatients, which queries the database on a thread-pool task according to
 * the checked radio button. It then opens the worker modally and closes this dialog with OK when
 * the worker returns OK or when the query finds nobody. A live counter under the text box shows
 * characters and the number of 160-character messages, and the templates button copies a stored
 * template's text into the box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Threading.Tasks;

namespace Dalritor
{
    public class DialogSmsMass : FormBase
    {
        /// <summary>
        /// Divisor for the message counter; it is a float so the division keeps its fraction before
        /// Math.Ceiling rounds up.
        /// </summary>
        const float MaxMessageLength = 160f;

        private System.ComponentModel.IContainer components;
        private Dalritor.UI.SlButton cancelButton;
        private Dalritor.UI.SlButton acceptButton;
        private System.Windows.Forms.Label messageLengthLabel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.TextBox messageTextBox;
        private System.Windows.Forms.GroupBox toGroupBox;
        private System.Windows.Forms.RadioButton noFutureAppointmentsRadioButton;
        private System.Windows.Forms.RadioButton activeRadioButton;
        private Dalritor.UI.SlButton templatesButton;

        public DialogSmsMass()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which sets FixedDialog and MaximizeBox false;
            // placed before it, these settings would be overwritten.
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

            // Resizable and maximizable.
            MaximizeBox = true;

            // Body text pane stretches with the window; paired counter
            // sits at bottom-left so enlarging the window gives the
            // operator more room to compose without losing the live
            // character count.
            MinimumSize = new System.Drawing.Size(530, 370);
            this.messageTextBox.Anchor =
                System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
            this.messageLengthLabel.Anchor =
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left;

            Dalritor.Theme.DialogChrome.Pillify(acceptButton, true,  "sms");
            Dalritor.Theme.DialogChrome.Pillify(cancelButton, false, null);
        }

        private void messageTextBox_TextChanged(object sender, EventArgs e)
        {
            // A length of 1 picks the singular resource; any other length, 0 included, picks the
            // plural one.
            messageLengthLabel.Text = string.Format(messageTextBox.Text.Length == 1 ? Resources.lang_sms_character_singular : Resources.lang_sms_character_plural, messageTextBox.Text.Length);
            // Rounds up: 160 characters give 1 message, 161 give 2, and an empty box gives 0.
            int messages = (int)Math.Ceiling(((float)messageTextBox.Text.Length) / MaxMessageLength);
            messageLengthLabel.Text += " " + (messages == 1 ? string.Format(Resources.lang_sms_message_singular, messages) : string.Format(Resources.lang_sms_message_plural, messages));
        }

        /// <summary>
        /// Runs the query on a thread-pool task so the window stays responsive; the list is filled
        /// there and returned after the await, and any database error surfaces at the caller's
        /// await.
        /// </summary>
        async Task<List<int>> GetPatients()
        {
            List<int> patientIds = new List<int>();

            await Task.Run(() =>
            {
                using (var connection = Data.Database.Connection)
                {
                    using (var command = connection.CreateCommand())
                    {
                        if (this.activeRadioButton.Checked)
                        {
                            command.CommandText = "SELECT `id` FROM `patients` WHERE `active` = 1";
                        }
                        else
                        {
                            // Joins only appointments whose date plus start minutes lies after
                            // now; a patient with no such appointment gets a null appt.date and is
                            // kept.
                            command.CommandText = "SELECT p.`id` FROM `patients` p LEFT JOIN `appointments` appt ON appt.`patient_id` = p.`id` AND (DATE_ADD(appt.`date`, INTERVAL appt.`start` MINUTE) > NOW()) WHERE appt.`date` IS NULL GROUP BY p.`id`";
                        }


                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                                patientIds.Add((int)reader[0]);
                        }
                    }
                }
            });


            return patientIds;
        }

        async void acceptButton_Click(object sender, EventArgs e)
        {
            // Not hidden while the recipients load: under Mono, hiding a modal dialog ends its
            // ShowDialog, which left the caller's window disabled.

            List<int> patientIds;
            // Disabled while awaiting so a second click or Enter cannot start another query; the
            // finally re-enables it after both success and failure.
            this.acceptButton.Enabled = false;
            try
            {
                patientIds = await this.GetPatients();
            }
            catch (Exception ex)
            {
                // The dialog stays open so the operator can try again.
                Error("The recipient list could not be loaded: " + ex.Message);
                return;
            }
            finally
            {
                this.acceptButton.Enabled = true;
            }

            // With nobody to message, the dialog closes as OK without opening the worker.
            if (patientIds.Count == 0)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                return;
            }

            using (DialogSmsMassWorker dialog = new DialogSmsMassWorker(patientIds))
            {
                // Must be set before ShowDialog because the worker reads Template in its Shown
                // handler; a blank text makes the worker report that there is nothing to send.
                dialog.Template = this.messageTextBox.Text.Trim();

                // A cancelled or failed run leaves this dialog open.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void templatesButton_Click(object sender, EventArgs e)
        {
            using (DialogSmsTemplateList dialog = new DialogSmsTemplateList())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // get template
                    try
                    {
                        using (var connection = Data.Database.Connection)
                        {
                            using (var command = connection.CreateCommand())
                            {
                                command.CommandText = "SELECT `message` FROM `sms_templates` WHERE `id` = ?smsTemplateId";
                                command.Parameters.Add("?smsTemplateId", MySqlDbType.Int32).Value = dialog.SmsTemplateId;

                                // Null when no template has that id, and then the text box keeps
                                // its content; assigning the text fires TextChanged, which
                                // refreshes the counter.
                                object r = command.ExecuteScalar();

                                if (r != null)
                                    messageTextBox.Text = (string)r;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Error("The template could not be loaded: " + ex.Message);
                    }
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
        /// Enter maps to acceptButton through AcceptButton, and because that button's DialogResult
        /// is None, the form closes only when the click handler sets DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSmsMass));
            this.cancelButton = new Dalritor.UI.SlButton();
            this.acceptButton = new Dalritor.UI.SlButton();
            this.messageLengthLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.messageTextBox = new System.Windows.Forms.TextBox();
            this.toGroupBox = new System.Windows.Forms.GroupBox();
            this.noFutureAppointmentsRadioButton = new System.Windows.Forms.RadioButton();
            this.activeRadioButton = new System.Windows.Forms.RadioButton();
            this.templatesButton = new Dalritor.UI.SlButton();
            this.toGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Image = null;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Style = Dalritor.UI.SlButtonStyle.Default;
            // 
            // acceptButton
            // 
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.acceptButton.Image = null;
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Style = Dalritor.UI.SlButtonStyle.Primary;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // messageLengthLabel
            // 
            resources.ApplyResources(this.messageLengthLabel, "messageLengthLabel");
            this.messageLengthLabel.Name = "messageLengthLabel";
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.Name = "messageLabel";
            // 
            // messageTextBox
            // 
            resources.ApplyResources(this.messageTextBox, "messageTextBox");
            this.messageTextBox.Name = "messageTextBox";
            this.messageTextBox.TextChanged += new System.EventHandler(this.messageTextBox_TextChanged);
            // 
            // toGroupBox
            // 
            resources.ApplyResources(this.toGroupBox, "toGroupBox");
            this.toGroupBox.Controls.Add(this.noFutureAppointmentsRadioButton);
            this.toGroupBox.Controls.Add(this.activeRadioButton);
            this.toGroupBox.Name = "toGroupBox";
            this.toGroupBox.TabStop = false;
            // 
            // noFutureAppointmentsRadioButton
            // 
            resources.ApplyResources(this.noFutureAppointmentsRadioButton, "noFutureAppointmentsRadioButton");
            this.noFutureAppointmentsRadioButton.Name = "noFutureAppointmentsRadioButton";
            this.noFutureAppointmentsRadioButton.UseVisualStyleBackColor = true;
            // 
            // activeRadioButton
            // 
            resources.ApplyResources(this.activeRadioButton, "activeRadioButton");
            this.activeRadioButton.Checked = true;
            this.activeRadioButton.Name = "activeRadioButton";
            this.activeRadioButton.TabStop = true;
            this.activeRadioButton.UseVisualStyleBackColor = true;
            // 
            // templatesButton
            // 
            resources.ApplyResources(this.templatesButton, "templatesButton");
            this.templatesButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.templatesButton.Image = null;
            this.templatesButton.Name = "templatesButton";
            this.templatesButton.Style = Dalritor.UI.SlButtonStyle.Default;
            this.templatesButton.Click += new System.EventHandler(this.templatesButton_Click);
            // 
            // DialogSmsMass
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.templatesButton);
            this.Controls.Add(this.toGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.messageLengthLabel);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.messageTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogSmsMass";
            this.ShowInTaskbar = false;
            this.toGroupBox.ResumeLayout(false);
            this.toGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
