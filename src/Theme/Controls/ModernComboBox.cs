using System.Windows.Forms;

namespace Dalritor.Theme.Controls
{
    /// <summary>
    /// A flat combo box in the theme's font and colours.
    /// </summary>
    public class ModernComboBox : ComboBox
    {
        public ModernComboBox()
        {
            FlatStyle = FlatStyle.Flat;
            DropDownStyle = ComboBoxStyle.DropDownList;
            Font = ThemeManager.BaseFont;
            BackColor = ThemeManager.PaperHigh;
            ForeColor = ThemeManager.Ink;
        }
    }
}
