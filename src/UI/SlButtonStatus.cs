/*
 * Adds a colored square marker on the left side of the themed button, painted over the normal
 * button face and image.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Dalritor.UI
{
    public class SlButtonStatus : SlButton
    {
        Color color_ = Color.Red;
        public Color Color
        {
            get
            {
                return color_;
            }
            set
            {
                // Setting the color repaints the control right away.
                color_ = value;
                Invalidate();
            }
        }

        Color ColorShift(Color c, Int32 shift)
        {
            return Color.FromArgb(Math.Min(Math.Max(c.R + shift, 0), 255), Math.Min(Math.Max(c.G + shift, 0), 255), Math.Min(Math.Max(c.B + shift, 0), 255));
                                  
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            Rectangle r;
            base.OnPaint(p);
            // The square is 12x12 at x=12, placed 7 pixels above the vertical center. For example,
            // a 30-pixel-high button puts it on rows 8 to 19.
            r = new Rectangle(12, ClientSize.Height / 2 - 7, 12, 12);
            p.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            using (var brush = new SolidBrush(color_))
                p.Graphics.FillRectangle(brush, r);
        }
    }
}
