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
        public static void Pillify(Button button, bool primary = false, string icon = null)
        {
            if (button == null) return;
            if (primary) ThemeManager.PrimaryButton(button);
            else ThemeManager.SecondaryButton(button);
            if (icon != null)
            {
                button.Image = Modern2A.GlyphImage(Modern2A.GlyphFor(icon), primary ? Color.White : ThemeManager.Petrol, 16);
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
    }
}
