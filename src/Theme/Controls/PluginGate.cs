using System.Windows.Forms;

namespace Dalritor.Theme.Controls
{
    /// <summary>
    /// Lets a licensed feature run only when the licence holds it; otherwise tells the user why
    /// not and where the feature can be bought.
    /// </summary>
    public static class PluginGate
    {
        public static bool Ensure(Form owner, string featureKey, string title)
        {
            if (LicenseFeatures.Has(featureKey)) return true;
            MessageBox.Show(owner,
                title + " is not part of your licence.\n\nThe feature \"" + featureKey + "\" can be added at " + Edition.PurchaseUrl + ".",
                title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }
    }
}
