using System.Drawing;
using System.Windows.Forms;
using Dalritor.Theme.Controls;

namespace Dalritor.Theme
{
    /// <summary>
    /// Stacks settings in cards down a page: Section starts a card, AddRow adds a caption with a
    /// control beside it, AddFull a control across the card.
    /// </summary>
    public class SettingsLayout
    {
        const int Margin = 12, Inset = 16, CaptionWidth = 170, Gap = 6;

        readonly Control host;
        CardPanel card;
        int rowTop, nextTop = Margin;

        public SettingsLayout(Control host)
        {
            this.host = host;
            if (host is ScrollableControl scroll) scroll.AutoScroll = true;
        }

        public CardPanel Section(string title)
        {
            card = new CardPanel
            {
                Section = title,
                Location = new Point(Margin, nextTop),
                Size = new Size(host.ClientSize.Width - 2 * Margin, 40),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
            };
            host.Controls.Add(card);
            rowTop = 36;
            Grow(0);
            return card;
        }

        public void AddRow(string caption, Control control, int height)
        {
            if (card == null) Section(null);
            var label = new Label
            {
                Text = caption,
                AutoSize = false,
                AutoEllipsis = true,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = ThemeManager.InkSoft,
                Location = new Point(Inset, rowTop),
                Size = new Size(CaptionWidth, height)
            };
            card.Controls.Add(label);
            control.Location = new Point(Inset + CaptionWidth, rowTop + System.Math.Max(0, (height - control.Height) / 2));
            control.Width = card.Width - 2 * Inset - CaptionWidth;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            card.Controls.Add(control);
            Grow(height);
        }

        /// <param name="stretch">True: the control spans the card and takes the height.</param>
        public void AddFull(Control control, bool stretch, int height)
        {
            if (card == null) Section(null);
            control.Location = new Point(Inset, rowTop);
            if (stretch)
            {
                control.Size = new Size(card.Width - 2 * Inset, height);
                control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            }
            card.Controls.Add(control);
            Grow(height);
        }

        void Grow(int height)
        {
            if (height > 0) rowTop += height + Gap;
            card.Height = rowTop + 10;
            nextTop = card.Bottom + Margin;
        }
    }
}
