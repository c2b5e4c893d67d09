using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// The messages of the update check: a newer build to install, the manifest that could not be
    /// read, and an installation that is already up to date.
    /// </summary>
    public static class DialogUpdate
    {
        /// <summary>
        /// Returns true when the user chooses to download and install the new build. A mandatory
        /// update offers no "later".
        /// </summary>
        public static bool OfferUpdate(string currentVersion, string latestVersion, string notes, bool mandatory)
        {
            string text = Strings.new_update_available + "\n\n" +
                "Installed: " + currentVersion + "\nAvailable: " + latestVersion +
                (string.IsNullOrWhiteSpace(notes) ? "" : "\n\n" + notes) +
                "\n\nDownload and install now?";
            if (mandatory)
            {
                MessageBox.Show(text.Replace("Download and install now?", "This update is required and will be installed now."),
                    Edition.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return MessageBox.Show(text, Edition.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public static void ShowUnreachable(string url, string error)
        {
            MessageBox.Show("The update information could not be read from\n" + url + "\n\n" + error,
                Edition.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowUpToDate(string currentVersion, string latestVersion)
        {
            MessageBox.Show("You are using the newest version (" + currentVersion + ")." +
                (string.IsNullOrEmpty(latestVersion) ? "" : "\nNewest published: " + latestVersion),
                Edition.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
