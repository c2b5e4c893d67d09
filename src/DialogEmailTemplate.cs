/*
 * Edits a template's subject and body, with a list of merge fields that can be dropped into the
 * body by double-click. Callers set Subject and Body before showing the dialog and read them back
 * after an OK result. Both values are trimmed on the way in and on the way out.
 */
using MySql.Data.MySqlClient;
using System;
using System.Windows.Forms;

namespace Dalritor
{
    public class DialogEmailTemplate : FormBase
    {
        private System.ComponentModel.IContainer components;
        private Dalritor.UI.SlButton acceptButton;
        private Dalritor.UI.SlButton cancelButton;
        private TextBox bodyTextBox;
        private TextBox subjectTextBox;
        private Label subjectLabel;
        private Label bodyLabel;
        private ListBox mergeFieldsListBox;

        public string Subject
        {
            get
            {
                return this.subjectTextBox.Text.Trim();
            }
            set
            {
                this.subjectTextBox.Text = value.Trim();
            }
        }

        public string Body
        {
            get
            {
                return this.bodyTextBox.Text.Trim();
            }
            set
            {
                this.bodyTextBox.Text = value.Trim();
            }
        }

        public DialogEmailTemplate()
        {
            this.InitializeComponent();
            try
            {
                // Any failure while fetching the field names is swallowed, which leaves the list
                // empty or partly filled so that the dialog still opens.
                foreach (string fieldName in TemplateRenderer.GetTemplateFields())
                {
                    // Each name is shown lower-cased in square brackets, so Name becomes [name],
                    // and that exact text is what gets inserted.
                    this.mergeFieldsListBox.Items.Add("[" + fieldName.ToLower() + "]");
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void mergeFieldsListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.mergeFieldsListBox.SelectedItem != null)
            {
                // Assigning SelectedText replaces any selected body text, or inserts at the caret
                // when nothing is selected.
                this.bodyTextBox.SelectedText = (string)this.mergeFieldsListBox.SelectedItem;
            }
        }

        /// <summary>
        /// The designer gives accept a DialogResult of None, so this handler is what closes the
        /// dialog as OK.
        /// </summary>
        private void acceptButton_Click(object sender, EventArgs e)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogEmailTemplate));
            this.acceptButton = new Dalritor.UI.SlButton();
            this.cancelButton = new Dalritor.UI.SlButton();
            this.bodyTextBox = new TextBox();
            this.subjectTextBox = new TextBox();
            this.subjectLabel = new Label();
            this.bodyLabel = new Label();
            this.mergeFieldsListBox = new ListBox();
            this.SuspendLayout();
            // 
            // acceptButton
            // 
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.acceptButton.DialogResult = DialogResult.None;
            this.acceptButton.Image = null;
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Style = Dalritor.UI.SlButtonStyle.Primary;
            this.acceptButton.Click += new EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Image = null;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Style = Dalritor.UI.SlButtonStyle.Default;
            // 
            // bodyTextBox
            // 
            this.bodyTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.bodyTextBox, "bodyTextBox");
            this.bodyTextBox.Name = "bodyTextBox";
            // 
            // subjectTextBox
            // 
            resources.ApplyResources(this.subjectTextBox, "subjectTextBox");
            this.subjectTextBox.Name = "subjectTextBox";
            // 
            // subjectLabel
            // 
            resources.ApplyResources(this.subjectLabel, "subjectLabel");
            this.subjectLabel.Name = "subjectLabel";
            // 
            // bodyLabel
            // 
            resources.ApplyResources(this.bodyLabel, "bodyLabel");
            this.bodyLabel.Name = "bodyLabel";
            // 
            // mergeFieldsListBox
            // 
            resources.ApplyResources(this.mergeFieldsListBox, "mergeFieldsListBox");
            this.mergeFieldsListBox.FormattingEnabled = true;
            this.mergeFieldsListBox.Name = "mergeFieldsListBox";
            this.mergeFieldsListBox.MouseDoubleClick += new MouseEventHandler(this.mergeFieldsListBox_MouseDoubleClick);
            // 
            // DialogEmailTemplate
            // 
            this.AcceptButton = this.acceptButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mergeFieldsListBox);
            this.Controls.Add(this.bodyLabel);
            this.Controls.Add(this.subjectLabel);
            this.Controls.Add(this.subjectTextBox);
            this.Controls.Add(this.bodyTextBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.acceptButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogEmailTemplate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
