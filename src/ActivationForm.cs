/*
 * Builds the licence dialog in code and reports the user's choice through Result once it closes.
 * The caller passes the status, an explanatory text and the remaining trial days. The form lists
 * the plans from Edition with the machine fingerprint and support address. It offers a purchase
 * link, an import button, a close button and, while days remain, a trial button. The import and
 * trial buttons set Result before calling Close; any other way of closing leaves it at Closed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// The licence dialog shown at start when no valid licence is present: it says why, offers to
    /// import a licence file, shows where to buy one, and offers to go on only while trial days remain.
    /// </summary>
    public class ActivationForm : Form
    {
        /// <summary>
        /// What the caller should do next; read it from Result after ShowDialog returns.
        /// </summary>
        public enum ActivationResult
        {
            Closed,
            LicenseImported,
            ContinueTrial
        }

        /// <summary>
        /// Starts as Closed, so the Close button, Esc and the title-bar close all report Closed
        /// without setting it.
        /// </summary>
        public ActivationResult Result { get; private set; } = ActivationResult.Closed;

        public ActivationForm(LicenseManager.Status status, string info, int trialDaysLeft)
        {
            Text = Edition.ProductName + " - " + Strings.activation;
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(520, 330);

            var statusLabel = new Label
            {
                Location = new Point(20, 20),
                Size = new Size(480, 24),
                Font = new Font(Font, FontStyle.Bold),
                Text = "License status: " + status
            };
            var infoLabel = new Label
            {
                Location = new Point(20, 48),
                Size = new Size(480, 60),
                Text = info
            };
            // UseMnemonic is off so an ampersand in a plan name or price shows as itself instead
            // of underlining the next letter.
            var plansLabel = new Label
            {
                Location = new Point(20, 112),
                Size = new Size(480, 90),
                UseMnemonic = false
            };
            // One line per plan as name, price and blurb, built by appending to the label's text.
            foreach (Edition.Plan plan in Edition.Plans)
                plansLabel.Text += plan.Name + "  " + plan.Price + "  -  " + plan.Blurb + Environment.NewLine;
            plansLabel.Text += Environment.NewLine + "Machine: " + MachineFingerprint.Current() +
                Environment.NewLine + "Support: " + Edition.SupportEmail;

            var purchaseLink = new LinkLabel
            {
                Location = new Point(20, 210),
                Size = new Size(480, 20),
                Text = Edition.PurchaseUrl
            };
            // Any failure to open the purchase address is shown in an error box instead of
            // propagating.
            purchaseLink.LinkClicked += (sender, e) =>
            {
                try { Process.Start(Edition.PurchaseUrl); }
                catch (Exception error) { MessageBox.Show(this, error.Message, Strings.error, MessageBoxButtons.OK, MessageBoxIcon.Error); }
            };

            var importButton = new Button { Text = "Import license...", Location = new Point(20, 280), Size = new Size(140, 30) };
            importButton.Click += (sender, e) =>
            {
                // A failed or cancelled import returns false and leaves the dialog open with
                // Result unchanged.
                if (!LicenseManager.ImportLicense(this)) return;
                Result = ActivationResult.LicenseImported;
                Close();
            };

            var closeButton = new Button { Text = "Close", Location = new Point(400, 280), Size = new Size(100, 30) };
            closeButton.Click += (sender, e) => Close();
            // Esc triggers this button.
            CancelButton = closeButton;

            Controls.AddRange(new Control[] { statusLabel, infoLabel, plansLabel, purchaseLink, importButton, closeButton });

            // Going on without a licence is offered only while trial days remain.
            if (trialDaysLeft > 0)
            {
                // Sits between the import and close buttons, from x 170 to 390.
                var trialButton = new Button
                {
                    Text = "Continue trial (" + trialDaysLeft + " days left)",
                    Location = new Point(170, 280),
                    Size = new Size(220, 30)
                };
                trialButton.Click += (sender, e) =>
                {
                    Result = ActivationResult.ContinueTrial;
                    Close();
                };
                Controls.Add(trialButton);
            }
        }
    }
}
