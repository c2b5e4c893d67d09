/*
 * Stateless drawing and colour helpers used by owner-drawn lists and themed painting. It builds a
 * path with rounded top corners and paints plain list rows with an optional icon. It paints
 * patient rows with a gender icon, the name and the birth date. It also brightens or darkens
 * colours and picks black or white text for a background by perceived brightness. Callers own and
 * dispose the returned GraphicsPath.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Dalritor
{
    internal static class Renderer
    {
        /// <summary>
        /// The path runs from the bottom-left corner up, over a 14 px top-left arc, across the top
        /// and round a top-right arc, then down to the bottom-right. The bottom edge is never
        /// added.
        /// </summary>
        public static GraphicsPath GetRoundedRectangle(Rectangle bounds)
        {
            Rectangle arc = new Rectangle(bounds.X, bounds.Y, 14, 14);
            GraphicsPath path = new GraphicsPath();
            path.AddLine(new Point(bounds.Left, bounds.Bottom), new Point(bounds.Left, bounds.Top + 10));
            path.AddArc(arc, 180, 90);
            path.AddLine(new Point(bounds.Left + 10, bounds.Top), new Point(bounds.Right - 10, bounds.Top));
            // Moves the same 14 × 14 arc box to the right edge for the second corner.
            arc.X = bounds.Right - 14;
            path.AddArc(arc, 270, 90);
            path.AddLine(new Point(bounds.Right, bounds.Top + 10), new Point(bounds.Right, bounds.Bottom));
            return path;
        }

        public static int PerceivedBrightness(Color c)
        {
            // Weighted root of squared channels, ranging from 0 to 255. White gives 255, and pure
            // red gives sqrt(65025 × 0.299) ≈ 139.
            return (int)Math.Sqrt(c.R * c.R * .299 + c.G * c.G * .587 + c.B * c.B * .114);
        }

        public static void DrawListItem(DrawItemEventArgs e, String text, Image icon)
        {
            e.DrawBackground();
            Color textColor = SystemColors.ControlText;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                textColor = SystemColors.HighlightText;
            }
            if (icon != null)
                e.Graphics.DrawImage(icon, new Point(e.Bounds.X + 1, e.Bounds.Y + e.Bounds.Height / 2 - 8));
            using (Font f = new Font("Segoe UI", 9))
            {
                Rectangle offset = Rectangle.FromLTRB(e.Bounds.Left + 18, e.Bounds.Top, e.Bounds.Right, e.Bounds.Bottom - 2);
                TextRenderer.DrawText(e.Graphics, text, f, offset, textColor, TextFormatFlags.VerticalCenter);
            }
        }

        public static void DrawPatientListItem(DrawItemEventArgs e, Data.Dental.Patient patient)
        {
            e.DrawBackground();
            // Only Male and Female draw an icon; any other value leaves the icon area blank.
            switch (patient.Gender)
            {
                case Data.Dental.PatientGender.Male:
                    e.Graphics.DrawImage(Resources.gender_male, new Point(e.Bounds.X + 6, e.Bounds.Y + e.Bounds.Height / 2 - 8));
                    break;
                case Data.Dental.PatientGender.Female:
                    e.Graphics.DrawImage(Resources.gender_female, new Point(e.Bounds.X + 6, e.Bounds.Y + e.Bounds.Height / 2 - 8));
                    break;
            }
            Color textColor = SystemColors.ControlText;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                textColor = SystemColors.HighlightText;
            }
            using (Font nameFont = new Font("Segoe UI", 9))
            {
                // The name fills the upper part (bottom − 16), and the birth date below starts at
                // top + 14 in a smaller font.
                Rectangle offset = Rectangle.FromLTRB(e.Bounds.Left + 28, e.Bounds.Top, e.Bounds.Right, e.Bounds.Bottom - 16);
                TextRenderer.DrawText(e.Graphics, patient.DisplayName, nameFont, offset, textColor, TextFormatFlags.VerticalCenter);
            }
            // Disposed in finally so a drawing failure does not leak the font.
            Font birthFont = new Font("Segoe UI", 7);
            try
            {
                textColor = SystemColors.ControlDarkDark;
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    textColor = SystemColors.HighlightText;
                }
                Rectangle offset = Rectangle.FromLTRB(e.Bounds.Left + 28, e.Bounds.Top + 14, e.Bounds.Right, e.Bounds.Bottom);
                TextRenderer.DrawText(e.Graphics, patient.BirthDate.ToShortDateString(), birthFont, offset, textColor, TextFormatFlags.VerticalCenter);
            }
            finally
            {
                if (birthFont != null) { birthFont.Dispose(); }
            }
        }

        public static Color ColorShift(Color color, int shift)
        {
            // The same shift is applied to every channel and clamped to 0–255; for example, (250,
            // 10, 100) shifted by 20 gives (255, 30, 120). The result is always fully opaque.
            int r = Math.Max(Math.Min(color.R + shift, 255), 0);
            int g = Math.Max(Math.Min(color.G + shift, 255), 0);
            int b = Math.Max(Math.Min(color.B + shift, 255), 0);
            return Color.FromArgb(r, g, b);
        }

        public static Color BlackOrWhite(Color color)
        {
            // Uses the PerceivedBrightness formula with a threshold of 130: pure red (139) gets
            // black text and pure blue (≈ 86) gets white.
            return ((int)Math.Sqrt(color.R*color.R*.299 + color.G*color.G*.587 + color.B*color.B*.114) > 130) ? Color.Black : Color.White;
        }
    }
}
