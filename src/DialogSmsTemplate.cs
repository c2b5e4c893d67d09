/*
 * Edits one SMS template's description and message for a caller that reads the trimmed Description
 * and Message after an OK result. Merge fields from TemplateRenderer are listed in brackets and
 * inserted at the caret on double-click, and a counter tracks the length and message count. Accept
 * sets OK only when both fields are non-blank.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Dalritor
{
    public class DialogSmsTemplate : FormBase
    {
        private System.ComponentModel.IContainer components;
        private Dalritor.UI.SlButton cancelButton;
        private Dalritor.UI.SlButton acceptButton;
        private System.Windows.Forms.Label messageLengthLabel;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private System.Windows.Forms.TextBox messageTextBox;
        private System.Windows.Forms.ListBox mergeFieldsListBox;

        public string Description
        {
            // Getters trim, while setters store the value as given.
            get { return this.descriptionTextBox.Text.Trim(); }
            set { this.descriptionTextBox.Text = value; }
        }

        public string Message
        {
            get { return this.messageTextBox.Text.Trim(); }
            set { this.messageTextBox.Text = value; }
        }

        public DialogSmsTemplate()
        {
            this.InitializeComponent();

            // Placed after InitializeComponent, which sets FixedDialog and turns off the maximize
            // box.
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            MaximizeBox = true;

            this.MinimumSize = new System.Drawing.Size(735, 340);

            Dalritor.Theme.DialogChrome.Pillify(this.acceptButton, true,  null);
            Dalritor.Theme.DialogChrome.Pillify(this.cancelButton, false, null);

            // List available template merge fields
            try
            {
                // If an error occurs, entries added before it remain and the rest are missing.
                foreach (string field in TemplateRenderer.GetTemplateFields())
                {
                    // A field named Name, for example, is listed as [name].
                    this.mergeFieldsListBox.Items.Add("[" + field.ToLower() + "]");
                }
            }
            catch
            {
                // Silently ignore errors when loading merge fields
            }
        }

        private void messageTextBox_TextChanged(object sender, EventArgs e)
        {
            // Display the message length
            if (this.messageTextBox.Text.Length == 1)
            {
                this.messageLengthLabel.Text = string.Format("{0} character ", this.messageTextBox.Text.Length);
            }
            else
            {
                this.messageLengthLabel.Text = string.Format("{0} characters ", this.messageTextBox.Text.Length);
            }

            // Display the amount of SMS messages
            int messages = (int)Math.Ceiling(((float)this.messageTextBox.Text.Length) / 140);

            // Counts per 140 characters, rounded up: 140 characters give 1 message, 141 give 2,
            // and 0 give 0.
            if (messages == 1)
            {
                this.messageLengthLabel.Text += string.Format(" ({0} message)", messages);
            }
            else
            {
                this.messageLengthLabel.Text += string.Format(" ({0} messages)", messages);
            }
        }

        private void mergeFieldsListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string selectedItem = this.mergeFieldsListBox.SelectedItem as string;

            if (selectedItem != null)
            {
                // Replaces the current selection, or inserts at the caret when nothing is
                // selected.
                this.messageTextBox.SelectedText = selectedItem;
            }
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // Description is checked first, so when both fields are blank only its error shows;
            // Error receives the text box it refers to.
            if (string.IsNullOrWhiteSpace(this.Description))
            {
                this.Error(Strings.sms_template_description_required, this.descriptionTextBox);
                return;
            }
            if (string.IsNullOrWhiteSpace(this.Message))
            {
                this.Error(Strings.sms_template_empty, this.messageTextBox);
                return;
            }
            // Set only here, because the button's own DialogResult is None.
            this.DialogResult = DialogResult.OK;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSmsTemplate));
            this.cancelButton = new Dalritor.UI.SlButton();
            this.acceptButton = new Dalritor.UI.SlButton();
            this.messageLengthLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.messageTextBox = new System.Windows.Forms.TextBox();
            this.mergeFieldsListBox = new System.Windows.Forms.ListBox();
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
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.Name = "messageLabel";
            // 
            // descriptionTextBox
            // 
            resources.ApplyResources(this.descriptionTextBox, "descriptionTextBox");
            this.descriptionTextBox.Name = "descriptionTextBox";
            // 
            // messageTextBox
            // 
            this.messageTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.messageTextBox, "messageTextBox");
            this.messageTextBox.Name = "messageTextBox";
            this.messageTextBox.TextChanged += new System.EventHandler(this.messageTextBox_TextChanged);
            // 
            // mergeFieldsListBox
            // 
            resources.ApplyResources(this.mergeFieldsListBox, "mergeFieldsListBox");
            this.mergeFieldsListBox.FormattingEnabled = true;
            this.mergeFieldsListBox.Name = "mergeFieldsListBox";
            this.mergeFieldsListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mergeFieldsListBox_MouseDoubleClick);
            // 
            // DialogSmsTemplate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mergeFieldsListBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.messageLengthLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.messageTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogSmsTemplate";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
