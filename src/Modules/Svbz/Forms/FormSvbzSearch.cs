/*
 * Dialog that takes a BSN, runs a lookup through its own SvbzClient and closes with OK once Result
 * is set. On any exception the message is shown against the BSN box and the dialog stays open for
 * another try.
 */
using System;
using System.Windows.Forms;

using Dalritor.Modules.Svbz.Dtos;

namespace Dalritor.Modules.Svbz.Forms
{
    /// <summary>
    /// Asks for a BSN and looks the person up in SBV-Z. Closes with DialogResult.OK once Result holds
    /// the person found.
    /// </summary>
    public class FormSvbzSearch : FormBase
    {
        private readonly SvbzClient _client = new SvbzClient();
        private Label labelBsn;
        private TextBox textBoxBsn;
        private Button buttonSearch;
        private Button buttonCancel;

        public SvbzLookupResult Result { get; private set; }

        public FormSvbzSearch(string bsn)
        {
            InitializeComponent();
            // The null-conditional trim leaves the box empty when no BSN is passed.
            textBoxBsn.Text = bsn?.Trim();
        }

        private async void ButtonSearch_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                buttonSearch.Enabled = false;

                Result = await _client.Lookup(textBoxBsn.Text.Trim());
                // Setting DialogResult closes the modal dialog, so the dialog only closes with OK
                // after Result has been assigned.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                Error(ex.Message, textBoxBsn);
            }
            finally
            {
                Cursor = Cursors.Default;
                buttonSearch.Enabled = true;
            }
        }

        private void InitializeComponent()
        {
            labelBsn = new Label();
            textBoxBsn = new TextBox();
            buttonSearch = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            labelBsn.AutoSize = true;
            labelBsn.Location = new System.Drawing.Point(13, 22);
            labelBsn.Name = "labelBsn";
            labelBsn.Text = "BSN";

            textBoxBsn.Location = new System.Drawing.Point(60, 19);
            textBoxBsn.MaxLength = 9;
            textBoxBsn.Name = "textBoxBsn";
            textBoxBsn.Size = new System.Drawing.Size(120, 23);
            textBoxBsn.TabIndex = 0;

            buttonSearch.Location = new System.Drawing.Point(60, 60);
            buttonSearch.Name = "buttonSearch";
            buttonSearch.Size = new System.Drawing.Size(110, 30);
            buttonSearch.TabIndex = 1;
            buttonSearch.Text = "&Zoeken";
            buttonSearch.Click += ButtonSearch_Click;

            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(176, 60);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(110, 30);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "&Annuleren";

            AcceptButton = buttonSearch;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(300, 105);
            Controls.Add(labelBsn);
            Controls.Add(textBoxBsn);
            Controls.Add(buttonSearch);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormSvbzSearch";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "SBV-Z opvragen";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
