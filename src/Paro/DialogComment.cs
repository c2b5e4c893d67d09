using Dalritor.Theme;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor.Paro
{
    /// <summary>
    /// Popup next to a tooth's comment cell, like DialogGingiva: the text typed here becomes the
    /// comment when the popup closes, which it does on Escape, Ctrl+Enter or when it loses focus.
    /// </summary>
    public class DialogComment : DialogBase
    {
        private readonly TextBox txtComment;

        public string Comment { get { return txtComment.Text.Trim(); } }

        public DialogComment(string comment)
        {
            txtComment = new TextBox()
            {
                Multiline = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Text = comment ?? ""
            };
            txtComment.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Escape || e.KeyData == (Keys.Control | Keys.Return))
                    Close();
            };
            Controls.Add(txtComment);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(240, 120);
            BackColor = ThemeManager.Paper;
            Padding = new Padding(6);
            Deactivate += (sender, e) => Close();
        }
    }
}
