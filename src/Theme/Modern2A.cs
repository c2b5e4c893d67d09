using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Dalritor.Theme.Controls;
using Dalritor.UI;

namespace Dalritor.Theme
{
    /// <summary>
    /// Restyling helpers for the older dialogs: buttons, inputs, cards, avatar and action column.
    /// The original controls keep their handlers; replacements forward their clicks to them.
    /// </summary>
    public static class Modern2A
    {
        public class ActionRow
        {
            public Control Source;
            public string Glyph;
            public string Label;
        }

        static readonly Dictionary<string, string> glyphs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "plus", "+" }, { "edit", "\u270E" }, { "print", "\u25A4" }, { "financial", "\u20AC" },
            { "agenda", "\u27F3" }, { "calendar", "\u25A6" }, { "user", "\u263A" }, { "mail", "\u2709" },
            { "email", "\u2709" }, { "sms", "\u260E" }, { "reminder", "\u25F7" }, { "label", "\u25AD" },
            { "prescription", "\u211E" },
        };

        /// <returns>The glyph (a symbol character) for a glyph name; unknown names give a dot.</returns>
        public static string GlyphFor(string name)
        {
            string glyph;
            if (string.IsNullOrEmpty(name)) return null;
            return glyphs.TryGetValue(name, out glyph) ? glyph : "\u2022";
        }

        internal static void DrawGlyph(Graphics g, string glyph, Rectangle r, Color color)
        {
            if (string.IsNullOrEmpty(glyph)) return;
            using (var font = new Font(ThemeManager.BaseFont.FontFamily, Math.Max(6f, r.Height * 0.6f), FontStyle.Regular, GraphicsUnit.Pixel))
                TextRenderer.DrawText(g, glyph, font, r, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }

        internal static Bitmap GlyphImage(string glyph, Color color, int size)
        {
            var bmp = new Bitmap(size, size);
            using (var g = Graphics.FromImage(bmp))
            {
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                DrawGlyph(g, glyph, new Rectangle(0, 0, size, size), color);
            }
            return bmp;
        }

        /// <summary>Clicks a (possibly hidden) original button.</summary>
        internal static void Fire(Control source)
        {
            var button = source as IButtonControl;
            if (button == null) return;
            // PerformClick ignores a hidden button, so it is shown just for the call.
            bool wasVisible = source.Visible;
            source.Visible = true;
            try { button.PerformClick(); }
            finally { source.Visible = wasVisible; }
        }

        public static void SweepDialog(Form form)
        {
            if (form == null) return;
            ThemeManager.Apply(form);
            Sweep(form, form);
        }

        static void Sweep(Form form, Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                bool primary = form.AcceptButton == c;
                if (c is Button b && !(c is PillButton) && !(c is IconButton))
                {
                    if (primary) ThemeManager.PrimaryButton(b);
                    else ThemeManager.SecondaryButton(b);
                }
                else if (c is SlButton sl)
                {
                    if (primary) sl.Style = SlButtonStyle.Primary;
                }
                else if (c is TextBoxBase || c is ComboBox)
                {
                    SkinInput(c);
                }
                if (c.HasChildren) Sweep(form, c);
            }
        }

        /// <summary>
        /// Puts a round avatar in the place of the photo box; the avatar shows the box's photo,
        /// or the initials of the name while there is none.
        /// </summary>
        public static AvatarControl AvatarFromPhoto(PictureBox photo, string name)
        {
            if (photo == null || photo.Parent == null) return null;
            var avatar = new AvatarControl
            {
                Bounds = photo.Bounds,
                Anchor = photo.Anchor,
                NameSource = name,
                RingColor = ThemeManager.Petrol,
                PhotoSource = photo
            };
            photo.Parent.Controls.Add(avatar);
            avatar.BringToFront();
            photo.Visible = false;
            return avatar;
        }

        public static void SkinInput(params Control[] inputs)
        {
            foreach (Control c in inputs)
            {
                if (c == null) continue;
                c.Font = ThemeManager.BaseFont;
                c.ForeColor = ThemeManager.Ink;
                if (c is TextBox t) t.BorderStyle = BorderStyle.FixedSingle;
                if (c is ComboBox cb) cb.FlatStyle = FlatStyle.Flat;
            }
        }

        /// <summary>
        /// Replaces a GroupBox by a card with the section title; its children move into the card,
        /// pushed down by <paramref name="shift"/> pixels to clear the title. The GroupBox is hidden.
        /// </summary>
        public static CardPanel CardFromGroup(GroupBox group, string section, int shift)
        {
            if (group == null || group.Parent == null) return null;
            var card = new CardPanel
            {
                Bounds = group.Bounds,
                Anchor = group.Anchor,
                Section = section ?? group.Text
            };
            var children = new Control[group.Controls.Count];
            group.Controls.CopyTo(children, 0);
            foreach (Control child in children)
            {
                group.Controls.Remove(child);
                child.Top += shift;
                card.Controls.Add(child);
            }
            card.Height += shift;
            group.Parent.Controls.Add(card);
            card.BringToFront();
            group.Visible = false;
            return card;
        }

        /// <summary>
        /// A card at <paramref name="bounds"/> (in the parent of the first source button) with one
        /// full-width pill per row; each pill clicks its hidden source button.
        /// </summary>
        public static CardPanel ActionColumn(Form form, Rectangle bounds, string title, List<ActionRow> rows)
        {
            Control host = rows.Count > 0 && rows[0].Source != null && rows[0].Source.Parent != null ? rows[0].Source.Parent : form;
            var card = new CardPanel { Bounds = bounds, Section = title };
            int y = 38;
            foreach (ActionRow row in rows)
            {
                var pill = new PillButton
                {
                    Text = row.Label,
                    Glyph = row.Glyph,
                    Bounds = new Rectangle(12, y, bounds.Width - 24, 34),
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
                };
                Control source = row.Source;
                if (source != null)
                {
                    pill.Enabled = source.Enabled;
                    source.EnabledChanged += (s, e) => pill.Enabled = source.Enabled;
                    pill.Click += (s, e) => Fire(source);
                    source.Visible = false;
                }
                card.Controls.Add(pill);
                y += 40;
            }
            host.Controls.Add(card);
            card.BringToFront();
            return card;
        }

        public static void PrimaryPill(Control button, string text) { Pill(button, text, true); }

        public static void SecondaryPill(Control button, string text) { Pill(button, text, false); }

        static void Pill(Control button, string text, bool primary)
        {
            if (button == null) return;
            if (text != null) button.Text = text;
            if (button is SlButton sl) DialogChrome.Pillify(sl, primary);
            else if (button is Button b) DialogChrome.Pillify(b, primary);
        }
    }
}
