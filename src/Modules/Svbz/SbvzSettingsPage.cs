/*
 * Loads an enabled flag and two web service addresses from Preferences into the page's controls,
 * and writes the edited values back. Initialize replaces whatever the controls hold with the
 * stored values, and OnSave stores the current control values and then calls Preferences.Save.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalritor.Modules.Svbz
{
    /// <summary>
    /// Settings page for SBV-Z configuration.
    /// </summary>
    [ToolboxItem(false)]
    public partial class SbvzSettingsPage : SettingsPage
    {
        public SbvzSettingsPage()
        {
            InitializeComponent();
            SetTitle("SBV-Z");
        }

        public override void Initialize()
        {
            checkBoxEnabled.Checked = Preferences.GetBool("svbz.enabled", false);
            // When no value is stored, these fallback addresses match the designer's initial text,
            // so the page shows the same addresses either way.
            textBoxServiceUrlForLookup.Text = Preferences.GetString(
                "svbz.services.lookup",
                "https://webservice.sbv-z.nl/cibg.sbv.interface.xis.webservice.dec14/opvragenpersoonsgegevens.asmx");
            textBoxServiceUrlForVerification.Text = Preferences.GetString(
                "svbz.services.verification",
                "https://webservice.sbv-z.nl/cibg.sbv.interface.xis.webservice.dec14/opvragenverifieren.asmx");
        }

        protected override void OnSave()
        {
            Preferences.Set("svbz.enabled", checkBoxEnabled.Checked);
            Preferences.Set("svbz.services.lookup", textBoxServiceUrlForLookup.Text);
            Preferences.Set("svbz.services.verification", textBoxServiceUrlForVerification.Text);
            Preferences.Save();
        }
    }
}
