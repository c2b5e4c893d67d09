/*
 * Read-only viewer for one communication. Each public property reads and writes the matching text
 * box directly, so a caller fills them in before showing the dialog. Print opens DialogPrintLabel
 * with the current content, and cancel closes the form.
 */
using System;
using System.Windows.Forms;

namespace Dalritor
{
    public partial class DialogCommunication : FormBase
    {
        public string UserName
        {
            get => userNameTextBox.Text;
            set => userNameTextBox.Text = value;
        }

        public string Date
        {
            get => dateTextBox.Text;
            set => dateTextBox.Text = value;
        }

        public string Type
        {
            get => typeTextBox.Text;
            set => typeTextBox.Text = value;
        }

        public string Description
        {
            get => descriptionTextBox.Text;
            set => descriptionTextBox.Text = value;
        }

        public string Content
        {
            get => contentTextBox.Text;
            set => contentTextBox.Text = value;
        }

        public DialogCommunication()
        {
            InitializeComponent();
            // Replaces the designer's fixed dialog border with a resizable one, turns maximize on,
            // and sets a minimum size of 600 by 500.
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;

            MinimumSize = new System.Drawing.Size(600, 500);
            Dalritor.Theme.DialogChrome.Pillify(printButton,  primary: true,  iconKey: "print");
            Dalritor.Theme.DialogChrome.Pillify(cancelButton, primary: false, iconKey: null);
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            // The label dialog is shown modally over this one and disposed once it closes. Only
            // Content is passed to it.
            using (var dialog = new DialogPrintLabel())
            {
                dialog.Content = Content;
                dialog.ShowDialog(this);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}
