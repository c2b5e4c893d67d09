/*
 * Collects two paths in a resizable dialog: an executable and the location of a patimport.txt
 * file. The public properties read and write the text boxes directly, so callers can set them
 * before showing the dialog and read them after it returns OK. Each browse button opens a picker
 * seeded from its text box's current directory. The accept button closes with OK only when both
 * fields hold text, and the info link opens the help dialog modally.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dalritor;
using Dalritor.Theme;
using Dalritor.UI;

namespace Dalritor.Bridges
{
    public partial class DBSWinBridgeDialog : FormBase
    {
        /// <summary>
        /// Backed by the executable text box, not the patient file box.
        /// </summary>
        public string FileName
        {
            get { return this.executableTextBox.Text; }
            set { this.executableTextBox.Text = value; }
        }

        public string PatientFileName
        {
            get { return this.fileNameTextBox.Text; }
            set { this.fileNameTextBox.Text = value; }
        }

        public DBSWinBridgeDialog()
        {
            this.InitializeComponent();
            // Replaces the designer's FixedDialog border so the user can resize, while the minimum
            // size keeps the layout from being squeezed below 450x440.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(450, 440);
        }

        private void executableBrowseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.FileName = this.executableTextBox.Text;
                openFileDialog.Filter = $"{Strings.executable_files} (*.exe)|*.exe";

                try
                {
                    // For example "C:\Tools\app.exe" gives "C:\Tools"; empty or unparsable text
                    // makes this fail, and the empty catch leaves the picker's default directory.
                    string path = System.IO.Path.GetDirectoryName(this.executableTextBox.Text);
                    if (path.Length > 0)
                        openFileDialog.InitialDirectory = path;
                }
                catch {}

                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    this.executableTextBox.Text = openFileDialog.FileName;
            }
        }

        private void fileNameBrowseButton_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                try
                {
                    string path = System.IO.Path.GetDirectoryName(this.fileNameTextBox.Text);
                    if (path.Length > 0)
                        folderBrowserDialog.SelectedPath = path;
                }
                catch { }

                folderBrowserDialog.Description = Strings.bridge_dbswin_select_patimport_location;

                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                    this.fileNameTextBox.Text = System.IO.Path.Combine(folderBrowserDialog.SelectedPath, "patimport.txt");
            }
        }

        private void infoLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (DBSWinBridgeHelpDialog dialog = new DBSWinBridgeHelpDialog())
                dialog.ShowDialog(this);
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // Text made only of spaces counts as empty; in that case the dialog stays open without
            // any message.
            if (this.executableTextBox.Text.Trim().Length != 0 && this.fileNameTextBox.Text.Trim().Length != 0)
                this.DialogResult = DialogResult.OK;
        }
    }
}
