using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Dalritor.Theme
{
    /// <summary>
    /// The program's palette, base font and button styles. Apply runs on every idle tick for
    /// every open form, so each form is themed once and then skipped.
    /// </summary>
    public static class ThemeManager
    {
        public static readonly Color Petrol = Color.FromArgb(15, 110, 122);
        public static readonly Color PetrolDark = Color.FromArgb(10, 81, 90);
        public static readonly Color PetrolTint = Color.FromArgb(220, 239, 241);
        public static readonly Color Paper = Color.FromArgb(244, 246, 247);
        public static readonly Color PaperHigh = Color.White;
        public static readonly Color Ink = Color.FromArgb(30, 42, 48);
        public static readonly Color InkSoft = Color.FromArgb(91, 107, 115);
        public static readonly Color Line = Color.FromArgb(213, 220, 223);
        public static readonly Color Ember = Color.FromArgb(217, 98, 59);
        public static readonly Color HeaderBand = Color.FromArgb(230, 240, 242);
        public static readonly Color Field = Color.FromArgb(233, 238, 240);
        public static readonly Color Aurora2 = Color.FromArgb(63, 182, 168);

        public static readonly Font BaseFont = new Font("Segoe UI", 9f);
        public static readonly Size ButtonSize = new Size(100, 32);

        static readonly ConditionalWeakTable<Form, object> applied = new ConditionalWeakTable<Form, object>();

        public static void Apply(Form form)
        {
            if (form == null || form.IsDisposed) return;
            object done;
            if (applied.TryGetValue(form, out done)) return;
            applied.Add(form, form.Name);

            // Only forms still on the system defaults are recoloured; explicit colours stay.
            if (form.BackColor == SystemColors.Control) form.BackColor = Paper;
            if (form.ForeColor == SystemColors.ControlText) form.ForeColor = Ink;
            // Captions: the language's caption map and the edition's brand pass.
            Localizer.Apply(form);
        }

        public static void PrimaryButton(Button button)
        {
            Style(button, Petrol, Color.White, Petrol, PetrolDark);
        }

        public static void SecondaryButton(Button button)
        {
            Style(button, PaperHigh, Ink, Line, PetrolTint);
        }

        static void Style(Button button, Color back, Color fore, Color border, Color hover)
        {
            if (button == null) return;
            button.FlatStyle = FlatStyle.Flat;
            button.UseVisualStyleBackColor = false;
            button.BackColor = back;
            button.ForeColor = fore;
            button.FlatAppearance.BorderColor = border;
            button.FlatAppearance.BorderSize = 1;
            button.FlatAppearance.MouseOverBackColor = hover;
        }

        public static void Section(Label label)
        {
            if (label == null) return;
            label.Font = new Font(BaseFont.FontFamily, 10f, FontStyle.Bold);
            label.ForeColor = Petrol;
        }

        /// <summary>
        /// Draws the product name; phase (0..1) moves a light sheen across it, 1 is at rest.
        /// </summary>
        public static Image RenderWordmark(int w, int h, float phase = 1f)
        {
            var bmp = new Bitmap(Math.Max(1, w), Math.Max(1, h));
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font(BaseFont.FontFamily, Math.Max(6f, h * 0.4f), FontStyle.Bold, GraphicsUnit.Pixel))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (var path = new GraphicsPath())
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.Transparent);
                path.AddString(Edition.ProductName, font.FontFamily, (int)FontStyle.Bold, font.Size, new RectangleF(0, 0, w, h), format);
                using (var brush = new SolidBrush(Petrol)) g.FillPath(brush, path);
                if (phase > 0f && phase < 1f)
                {
                    int band = Math.Max(8, w / 5);
                    float x = -band + phase * (w + band);
                    g.SetClip(path);
                    using (var sheen = new LinearGradientBrush(new RectangleF(x, 0, band, h), Color.FromArgb(0, Aurora2), Aurora2, LinearGradientMode.Horizontal))
                    {
                        var blend = new ColorBlend { Positions = new[] { 0f, 0.5f, 1f }, Colors = new[] { Color.FromArgb(0, Aurora2), Aurora2, Color.FromArgb(0, Aurora2) } };
                        sheen.InterpolationColors = blend;
                        g.FillRectangle(sheen, x, 0, band, h);
                    }
                }
            }
            return bmp;
        }
    }
}
