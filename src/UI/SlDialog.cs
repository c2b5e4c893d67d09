/*
 * Base dialog form that pads its client area, passes itself to ThemeManager.Apply once loaded and
 * paints a 5-pixel petrol strip across the top.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Dalritor.Theme;

namespace Dalritor.UI
{
    public class SlDialog : Form
    {
        private static readonly Color _color = ThemeManager.Petrol;

        public SlDialog()
        {
            // The 15-pixel top padding keeps docked children clear of that strip.
            this.Padding = new Padding(10, 15, 10, 10); 
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ThemeManager.Apply(this);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (SolidBrush fillBrush = new SolidBrush(_color))
            {
                e.Graphics.FillRectangle(fillBrush, new Rectangle(0, 0, ClientSize.Width, 5));
            }
        }
    }
}
