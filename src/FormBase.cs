/*
 * Base form that sets fixed padding and font, applies ThemeManager styling when the form loads and
 * FitPolicy once it is first shown, and paints a 5-pixel Petrol strip along the top edge. It also
 * gives derived forms message-box helpers.
 */
using Dalritor.Theme;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    public class FormBase : Form
    {
        public FormBase()
        {
            // A top padding of 15 keeps controls below the 5-pixel strip painted in OnPaint.
            Padding = new Padding(10, 15, 10, 10);

            this.Font = new Font("Segoe UI", 9F);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ThemeManager.Apply(this);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            FitPolicy.Apply(this);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (Brush b = new SolidBrush(ThemeManager.Petrol))
                e.Graphics.FillRectangle(b, new Rectangle(0, 0, ClientSize.Width, 5));
        }

        protected virtual void Error(string message, Control control = null)
        {
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Focus moves to the given control after the dialog closes; a null control is skipped.
            control?.Focus();
        }

        protected void Info(string message)
        {
            MessageBox.Show(message, "TelteTia", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
