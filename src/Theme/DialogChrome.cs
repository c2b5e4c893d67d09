using System.Drawing;
using System.Windows.Forms;
using Dalritor.UI;

namespace Dalritor.Theme
{
    /// <summary>
    /// Restyles dialog buttons as primary or secondary pills, optionally with a glyph.
    /// </summary>
    public static class DialogChrome
    {
        public static void Pillify(Button button, bool primary = false, string iconKey = null)
        {
            if (button == null) return;
            if (primary) ThemeManager.PrimaryButton(button);
            else ThemeManager.SecondaryButton(button);
            if (iconKey != null)
            {
                button.Image = Modern2A.GlyphImage(Modern2A.GlyphFor(iconKey), primary ? Color.White : ThemeManager.Petrol, 16);
                button.ImageAlign = ContentAlignment.MiddleLeft;
                button.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }

        /// <summary>SlButton paints itself: the style picks its colours.</summary>
        public static void Pillify(SlButton button, bool primary = false, string icon = null)
        {
            if (button == null) return;
            button.Style = primary ? SlButtonStyle.Primary : SlButtonStyle.Default;
        }

        /// <summary>The same, for callers that name the parameters isPrimary and glyph.</summary>
        public static void Pillify(Control button, bool isPrimary = false, string glyph = null)
        {
            if (button is SlButton slButton) Pillify(slButton, isPrimary, glyph);
        }
    }
}
