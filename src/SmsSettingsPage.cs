/*
 * Lets the user edit the SMS server address and pick two SMS templates, for appointment
 * confirmations and for recalls, stored in Preferences. Initialize loads the server text and each
 * saved template id, then looks up the template's description in the database to fill the
 * read-only text box. The two browse buttons open a template list dialog and replace an id and its
 * text only when the chosen template can be looked up. OnSave writes back the trimmed server text
 * and the two id fields, not the text box contents.
 */
using System;
using System.Windows.Forms;
using Dalritor.Data;

namespace Dalritor {
    public partial class SmsSettingsPage : SettingsPage {
        public SmsSettingsPage() {
            InitializeComponent();
            SetIcon(Resources.sms);
            SetTitle(Strings.sms);
        }
        
        public override void Initialize() {
            serverTextBox.Text = Preferences.GetString("sms.server", "");

            this.appointmentConfirmationId = Preferences.GetInt("sms.templates.appointments.confirmation", 0);
            string templateDescription;
            // An id of 0 means no template, and the short-circuit skips the query for it; if a
            // saved id such as 7 no longer has a row, the id drops to 0, so the next save stores
            // 0.
            if (this.appointmentConfirmationId > 0 && TryGetTemplateDescription(this.appointmentConfirmationId, out templateDescription)) {
                appointmentConfirmationTextBox.Text = templateDescription;
            } else {
                this.appointmentConfirmationId = 0;
            }

            this.recallsId = Preferences.GetInt("sms.templates.recalls", 0);
            if (this.recallsId > 0 && TryGetTemplateDescription(this.recallsId, out templateDescription)) {
                this.recallsTextBox.Text = templateDescription;
            } else {
                this.recallsId = 0;
            }
        }

        /// <summary>
        /// Queries one row by id and disposes the connection and command afterwards; with no
        /// matching row it returns false and an empty description.
        /// </summary>
        private bool TryGetTemplateDescription(int smsTemplateId, out string description) {
            using (var connection = Database.Connection) {
                using(var command = connection.CreateCommand()) {
                    command.CommandText = "SELECT `description` FROM `sms_templates` WHERE `id` = ?smsTemplateId";
                    command.Parameters.Add("?smsTemplateId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = smsTemplateId;
                    var value = command.ExecuteScalar();
                    if (value != null) {
                        description = (string)value;
                        return true;
                    }
                }
            }
            description = "";
            return false;
        }
        
        /// <summary>
        /// The ids saved here are only changed by Initialize or a successful dialog pick.
        /// </summary>
        protected override void OnSave() {
            Preferences.Set("sms.server", serverTextBox.Text.Trim());
            Preferences.Set("sms.templates.appointments.confirmation", this.appointmentConfirmationId);
            Preferences.Set("sms.templates.recalls", this.recallsId);
        }

        private bool TrySelectTemplate(out int templateId, out string templateDescription) {
            using (var dialog = new DialogSmsTemplateList()) {
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    string description;
                    // Re-reads the picked id so a cancelled dialog or a missing row leaves both
                    // out values at 0 and empty.
                    if (TryGetTemplateDescription(dialog.SmsTemplateId, out description)) {
                        templateId = dialog.SmsTemplateId;
                        templateDescription = description;
                        return true;
                    }
                }
            }
            templateId = 0;
            templateDescription = "";
            return false;
        }

        private void appointmentConfirmationBrowseButton_Click(object sender, EventArgs e) {
            int templateId;
            string templateDescription;
            if (TrySelectTemplate(out templateId, out templateDescription)) {
                this.appointmentConfirmationId = templateId;
                appointmentConfirmationTextBox.Text = templateDescription;
            }
        }

        private void recallsButton_Click(object sender, EventArgs e) {
            int templateId;
            string templateDescription;
            if (TrySelectTemplate(out templateId, out templateDescription)) {
                this.recallsId = templateId;
                recallsTextBox.Text = templateDescription;
            }
        }
    }
}
