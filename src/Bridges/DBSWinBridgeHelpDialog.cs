/*
 * Shows the help dialog from its designer layout, then applies theme colours to the scrolling help
 * panel.
 */
using Dalritor.Theme;
using Dalritor.UI;

namespace Dalritor.Bridges
{
    public partial class DBSWinBridgeHelpDialog : FormBase
    {
        public DBSWinBridgeHelpDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            // Runs after InitializeComponent so these values replace the designer's Window colour
            // and Fixed3D border.
            this.helpPanel.BackColor = ThemeManager.PaperHigh;
            this.helpPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }
    }
}
