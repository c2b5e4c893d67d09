using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor.Theme.Controls
{
    /// <summary>
    /// A white card with a thin border, an optional section title at the top and an optional
    /// drop shadow along the right and bottom edges.
    /// </summary>
    public class CardPanel : Panel
    {
        string section;
        bool drawShadow;

        public CardPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = ThemeManager.PaperHigh;
            ForeColor = ThemeManager.Ink;
            Font = ThemeManager.BaseFont;
        }

        [DefaultValue(null)]
        public string Section
        {
            get { return section; }
            set { section = value; Invalidate(); }
        }

        [DefaultValue(false)]
        public bool DrawShadow
        {
            get { return drawShadow; }
            set { drawShadow = value; Invalidate(); }
        }

        /// <summary>Pixels taken by the shadow at the right and bottom edges.</summary>
        public int ShadowDepth => drawShadow ? 4 : 0;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Color outside = Parent != null ? Parent.BackColor : ThemeManager.Paper;
            e.Graphics.Clear(ShadowDepth > 0 ? outside : BackColor);
            var face = new Rectangle(0, 0, Width - 1 - ShadowDepth, Height - 1 - ShadowDepth);
            if (ShadowDepth > 0)
            {
                using (var shadow = new SolidBrush(ThemeManager.Line))
                    e.Graphics.FillRectangle(shadow, face.X + ShadowDepth, face.Y + ShadowDepth, face.Width + 1, face.Height + 1);
                using (var back = new SolidBrush(BackColor))
                    e.Graphics.FillRectangle(back, face);
            }
            using (var pen = new Pen(ThemeManager.Line))
                e.Graphics.DrawRectangle(pen, face);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(section)) return;
            using (var font = new Font(ThemeManager.BaseFont, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, section, font, new Rectangle(16, 8, Width - 32 - ShadowDepth, 22),
                    ThemeManager.Petrol, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
