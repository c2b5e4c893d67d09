/*
 * Lets the user type a free-text prescription, prints it on OK, and gives the caller a one-line
 * Description plus the trimmed Content to store. An empty text is refused with an error on the
 * text box. The dialog returns OK only after printing.
 */
using Dalritor.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// Writes a prescription and prints it; the caller logs it as
    /// communication with Description (its first line) and Content.
    /// </summary>
    public class DialogPrescription : FormBase
    {
        private readonly TextBox contentTextBox = new TextBox() { Multiline = true, ScrollBars = ScrollBars.Vertical, Font = new Font("Consolas", 10F), Bounds = new Rectangle(12, 20, 536, 320) };

        public string Description { get; private set; }
        /// <summary>
        /// Read live from the box and trimmed, so the empty check and the print use the same text.
        /// </summary>
        public string Content { get { return contentTextBox.Text.Trim(); } }

        public DialogPrescription()
        {
            Text = Strings.prescription;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 394);
            SlButton acceptButton = new SlButton() { Text = Strings.print, Style = SlButtonStyle.Primary, Bounds = new Rectangle(342, 350, 100, 32) };
            SlButton cancelButton = new SlButton() { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(448, 350, 100, 32) };
            acceptButton.Click += acceptButton_Click;
            Controls.AddRange(new Control[] { contentTextBox, acceptButton, cancelButton });
            CancelButton = cancelButton;
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            if (Content.Length == 0)
            {
                Error(Strings.prescription_empty, contentTextBox);
                return;
            }
            // Splitting on '\n' and then trimming also drops a trailing '\r'. For example,
            // "Amoxicillin 500 mg\r\n3x daily" gives the prescription caption, a colon and
            // "Amoxicillin 500 mg".
            Description = Strings.prescription + ": " + Content.Split('\n')[0].Trim();
            PrintHelper.PrintPatientDocument("", Content);
            DialogResult = DialogResult.OK;
        }
    }
}
