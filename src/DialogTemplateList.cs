/*
 * A shared picker for message templates: a base form lays out the list and its buttons, and two
 * subclasses supply the data for e-mail and SMS templates. The base calls LoadTemplates when the
 * form loads and again after each successful add, edit or delete. Add and edit open an editor
 * dialog and report whether it was saved. OK requires a selected item; Choose then copies that
 * item's values into the subclass's public properties before the dialog closes with OK, so callers
 * should read those properties only after an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// Lists the SMS or e-mail templates to pick one; templates are added, edited and deleted
    /// here through their editor dialog. OK needs a selected template.
    /// </summary>
    public abstract class DialogTemplateList : FormBase
    {
        /// <summary>
        /// Protected so subclasses can fill it; DisplayMember names the item property shown as each
        /// row's text.
        /// </summary>
        protected readonly ListBox templatesListBox = new ListBox();
        private readonly Button addButton = new Button();
        private readonly Button editButton = new Button();
        private readonly Button deleteButton = new Button();
        private readonly Button acceptButton = new Button();
        private readonly Button cancelButton = new Button();

        protected DialogTemplateList(string title, string displayMember)
        {
            ClientSize = new Size(500, 332);
            Text = title;
            templatesListBox.DisplayMember = displayMember;
            templatesListBox.Location = new Point(12, 20);
            templatesListBox.Size = new Size(360, 300);
            templatesListBox.IntegralHeight = false;
            templatesListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // A double-click goes through the OK button's handler, so it gets the same selection
            // check.
            templatesListBox.DoubleClick += (s, e) => acceptButton.PerformClick();
            Controls.Add(templatesListBox);
            // The list is reloaded only when the editor reports a save, so a cancelled edit leaves
            // it unchanged.
            AddButton(addButton, "&Add", 20, (s, e) => { if (AddTemplate()) LoadTemplates(); });
            AddButton(editButton, "&Edit", 56, (s, e) => { if (templatesListBox.SelectedItem != null && EditTemplate(templatesListBox.SelectedItem)) LoadTemplates(); });
            AddButton(deleteButton, "&Delete", 92, deleteButton_Click);
            // OK and Cancel sit lower in the button column and are re-anchored to the bottom right
            // below, so they follow the bottom edge when the form is resized.
            AddButton(acceptButton, "&OK", 254, acceptButton_Click);
            AddButton(cancelButton, "&Cancel", 290, null);
            acceptButton.Anchor = cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            CancelButton = cancelButton;
            MinimumSize = new Size(420, 300);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Theme.DialogChrome.Pillify(acceptButton, true);
            // Loading waits for the Load event instead of running in this constructor, so the
            // subclass constructor has finished before its LoadTemplates runs.
            Load += (s, e) => LoadTemplates();
        }

        /// <summary>
        /// Places a 110 by 30 button in the right-hand column at x 380 and the given top, anchored
        /// top-right. A null handler adds no click event, as for Cancel, which closes through its
        /// DialogResult.
        /// </summary>
        private void AddButton(Button button, string text, int top, EventHandler click)
        {
            button.Text = text;
            button.Location = new Point(380, top);
            button.Size = new Size(110, 30);
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            if (click != null) button.Click += click;
            Controls.Add(button);
        }

        protected abstract void LoadTemplates();
        protected abstract bool AddTemplate();
        protected abstract bool EditTemplate(object item);
        protected abstract void DeleteTemplate(object item);
        protected abstract string ConfirmDeleteText { get; }
        protected abstract void Choose(object item);

        private void deleteButton_Click(object sender, EventArgs e)
        {
            // Returns at once when nothing is selected; otherwise nothing is deleted unless the
            // user answers Yes.
            if (templatesListBox.SelectedItem == null ||
                MessageBox.Show(ConfirmDeleteText, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            DeleteTemplate(templatesListBox.SelectedItem);
            LoadTemplates();
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            if (templatesListBox.SelectedItem == null)
            {
                Error("Select a template.", templatesListBox);
                return;
            }
            // Choose runs before DialogResult is set, so the properties are filled when ShowDialog
            // returns OK.
            Choose(templatesListBox.SelectedItem);
            DialogResult = DialogResult.OK;
        }
    }

    public class DialogEmailTemplateList : DialogTemplateList
    {
        public int EmailTemplateId { get; private set; }
        public string Subject { get; private set; }
        public string Body { get; private set; }

        public DialogEmailTemplateList() : base(Strings.email_template, "Subject")
        {
        }

        protected override string ConfirmDeleteText => Strings.confirm_delete_template;

        /// <summary>
        /// Rebuilds the list from EmailTemplate.GetList in the order it returns. The list holds the
        /// template objects themselves, and Subject is shown through DisplayMember.
        /// </summary>
        protected override void LoadTemplates()
        {
            templatesListBox.Items.Clear();
            foreach (Data.Dental.EmailTemplate template in Data.Dental.EmailTemplate.GetList())
                templatesListBox.Items.Add(template);
        }

        protected override bool AddTemplate()
        {
            // A new, empty template goes through the same editor path and is saved only if the
            // editor returns OK.
            return EditTemplate(new Data.Dental.EmailTemplate());
        }

        protected override bool EditTemplate(object item)
        {
            Data.Dental.EmailTemplate template = (Data.Dental.EmailTemplate)item;
            using (DialogEmailTemplate dialog = new DialogEmailTemplate())
            {
                // A null subject or body, as on a new template, is shown as empty text.
                dialog.Subject = template.Subject ?? "";
                dialog.Body = template.Body ?? "";
                if (dialog.ShowDialog(this) != DialogResult.OK) return false;
                // The editor's values are copied onto the same object the list holds, then saved.
                template.Subject = dialog.Subject;
                template.Body = dialog.Body;
                template.Save();
                return true;
            }
        }

        protected override void DeleteTemplate(object item)
        {
            ((Data.Dental.EmailTemplate)item).Delete();
        }

        protected override void Choose(object item)
        {
            Data.Dental.EmailTemplate template = (Data.Dental.EmailTemplate)item;
            // Copies the picked template's id, subject and body into this dialog's properties.
            EmailTemplateId = template.ID;
            Subject = template.Subject;
            Body = template.Body;
        }
    }

    public class DialogSmsTemplateList : DialogTemplateList
    {
        public int SmsTemplateId { get; private set; }

        public DialogSmsTemplateList() : base(Strings.sms_template, "Description")
        {
        }

        protected override string ConfirmDeleteText => Strings.confirm_delete_sms_template;

        protected override void LoadTemplates()
        {
            templatesListBox.Items.Clear();
            using (var connection = Data.Database.Connection)
            using (var command = connection.CreateCommand())
            {
                // Each row becomes an SmsTemplate, sorted by description; its Description property
                // is the one named as DisplayMember.
                command.CommandText = "SELECT `id`, `description`, `message` FROM `sms_templates` ORDER BY `description`";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        templatesListBox.Items.Add(new SmsTemplate { Id = (int)reader["id"], Description = (string)reader["description"], Message = (string)reader["message"] });
                }
            }
        }

        protected override bool AddTemplate()
        {
            return EditTemplate(new SmsTemplate());
        }

        protected override bool EditTemplate(object item)
        {
            SmsTemplate template = (SmsTemplate)item;
            using (DialogSmsTemplate dialog = new DialogSmsTemplate())
            {
                dialog.Description = template.Description;
                dialog.Message = template.Message;
                if (dialog.ShowDialog(this) != DialogResult.OK) return false;
                // Id 0 marks a template that was never stored, so it is inserted; any other id
                // updates that row. The new id is not read back, because the list is reloaded
                // after this returns true.
                Execute(template.Id == 0
                    ? "INSERT INTO `sms_templates` (`description`, `message`) VALUES (?description, ?message)"
                    : "UPDATE `sms_templates` SET `description` = ?description, `message` = ?message WHERE `id` = ?id",
                    template.Id, dialog.Description, dialog.Message);
                return true;
            }
        }

        protected override void DeleteTemplate(object item)
        {
            // Only ?id is used here; description and message are bound as null and the statement
            // ignores them.
            Execute("DELETE FROM `sms_templates` WHERE `id` = ?id", ((SmsTemplate)item).Id, null, null);
        }

        protected override void Choose(object item)
        {
            SmsTemplateId = ((SmsTemplate)item).Id;
        }

        /// <summary>
        /// Binds all three parameters for every statement, whether or not the SQL text names them,
        /// and runs the statement on its own connection.
        /// </summary>
        private static void Execute(string query, int id, string description, string message)
        {
            using (var connection = Data.Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = query;
                command.Parameters.Add("?id", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = id;
                command.Parameters.Add("?description", MySql.Data.MySqlClient.MySqlDbType.VarChar).Value = description;
                command.Parameters.Add("?message", MySql.Data.MySqlClient.MySqlDbType.Text).Value = message;
                command.ExecuteNonQuery();
            }
        }

        private class SmsTemplate
        {
            public int Id { get; set; }
            /// <summary>
            /// Empty-string defaults give a new template empty text in the editor.
            /// </summary>
            public string Description { get; set; } = "";
            public string Message { get; set; } = "";
        }
    }
}
