using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor.Theme.Controls
{
    /// <summary>
    /// A square flat button showing only a glyph.
    /// </summary>
    public class IconButton : Button
    {
        public IconButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            FlatStyle = FlatStyle.Flat;
            Cursor = Cursors.Hand;
        }

        [DefaultValue(null)]
        public string GlyphName { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            bool hover = Enabled && ClientRectangle.Contains(PointToClient(MousePosition));
            g.Clear(hover ? ThemeManager.PetrolTint : ThemeManager.PaperHigh);
            using (var pen = new Pen(ThemeManager.Line))
                g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            Modern2A.DrawGlyph(g, Modern2A.GlyphFor(GlyphName), new Rectangle(4, 4, Width - 8, Height - 8),
                Enabled ? ThemeManager.Petrol : ThemeManager.InkSoft);
        }

        protected override void OnMouseEnter(System.EventArgs e) { Invalidate(); base.OnMouseEnter(e); }

        protected override void OnMouseLeave(System.EventArgs e) { Invalidate(); base.OnMouseLeave(e); }
    }
}
