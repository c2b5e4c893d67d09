using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dalritor;
using Dalritor.Theme;

namespace Dalritor
{
    /// <summary>
    /// Update mechanism — a portable in-place updater (no external installer):
    ///
    ///   1. Read the manifest and find the entry for this product.
    ///   2. If its version is newer than the running one, offer "Download &amp; install".
    ///   3. If the manifest URL is unreachable, say so plainly (never a silent "up to date").
    ///      The in-app "Check for updates" entry calls ShowCheckDialog.
    ///   4. Download with real progress, and launch a tiny helper that waits for this
    ///      process to exit, extracts the package to %TEMP%, copies the new files over the
    ///      install folder and relaunches.
    /// </summary>
    internal static class UpdateChecker
    {
        /// <summary>
        /// This is resolved once at type initialisation and then compared against the manifest's
        /// version string.
        /// </summary>
        public static readonly string CurrentVersion = ResolveVersion();

        public static string PublicManifestUrl
        {
            get { return "https://updates.vendor.example/updates.json"; }
        }

        public static string EffectiveManifestUrl()
        {
            try
            {
                string env = Environment.GetEnvironmentVariable("DALRITOR_MANIFEST_URL");
                // A non-blank environment variable overrides the public manifest URL. Surrounding
                // whitespace is trimmed. A blank value falls back to the public URL.
                if (!string.IsNullOrWhiteSpace(env)) return env.Trim();
            }
            catch { }
            return PublicManifestUrl;
        }

        static string ResolveVersion()
        {
            try
            {
                Version v = Assembly.GetExecutingAssembly().GetName().Version;
                if (v != null) return v.Major + "." + v.Minor + "." + v.Build;
            }
            catch { }
            return "1.0.0";
        }

        static string ProductKey { get { return "teltetia"; } }

        public static void CheckOnStartup()
        {
            // Fire-and-forget: startup never waits on the network, and every failure is swallowed.
            Task.Run(async () =>
            {
                try { await CheckAsync(); }
                catch { /* not worth surfacing to a user who just opened the app */ }
            });
        }

        /// <summary>
        /// Background check: silently gives up when the manifest cannot be read, otherwise
        /// offers the update on the UI thread when a newer build exists.
        /// </summary>
        public static async Task CheckAsync()
        {
            // The OR keeps whatever protocols are already enabled and adds TLS 1.2.
            try { ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12; }
            catch { }

            string json;
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.UserAgent] = "Dalritor-Updater";
                    json = await wc.DownloadStringTaskAsync(EffectiveManifestUrl());
                }
            }
            catch
            {
                // A background check that can't read the manifest says nothing, unlike
                // ShowCheckDialog.
                return;
            }

            Verdict v = Evaluate(json, ProductKey, CurrentVersion);
            if (!v.Applies) return;

            string url = v.Url;
            Action offer = delegate
            {
                if (DialogUpdate.OfferUpdate(CurrentVersion, v.Latest, v.Notes, v.Mandatory))
                    StartUpdate(url, v.Latest);
            };

            // The offer dialog has to run on the UI thread, so it is marshalled through the first
            // open form. With no form open it runs on the current thread.
            Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (owner != null && owner.InvokeRequired) owner.Invoke(offer);
            else offer();
        }

        /// <summary>
        /// Pure decision logic. Returns true when the manifest offers a real, newer build for
        /// this product.
        /// </summary>
        public static bool ShouldOffer(string json, string productKey, string currentVersion)
        {
            return Evaluate(json, productKey, currentVersion).Applies;
        }

        internal sealed class Verdict
        {
            public bool Applies;
            public bool Mandatory;
            public string Latest = "";
            public string Url = "";
            public string Notes = "";
        }

        // The entry object's fields, flat and simple by design.
        internal static Verdict Evaluate(string json, string productKey, string currentVersion)
        {
            Verdict v = new Verdict();
            if (string.IsNullOrEmpty(json)) return v;

            // The entry must be a flat object. The match stops at the first closing brace, so a
            // nested object cuts the block short.
            Match entry = Regex.Match(json, "\"" + Regex.Escape(productKey) + "\"\\s*:\\s*\\{([^}]*)\\}");
            if (!entry.Success) return v;

            string block = entry.Groups[1].Value;
            v.Latest = Field(block, "version");
            v.Url = Field(block, "url");
            v.Notes = Field(block, "notes");
            // Only a literal true counts, in any case. A missing key or any other value leaves the
            // update optional.
            v.Mandatory = Regex.IsMatch(block, "\"mandatory\"\\s*:\\s*true", RegexOptions.IgnoreCase);
            // Both a non-blank URL and a strictly newer version are required. An equal version, or
            // a missing entry with an empty version, never applies.
            v.Applies = !string.IsNullOrWhiteSpace(v.Url) && IsNewer(v.Latest, currentVersion);
            return v;
        }

        /// <summary>
        /// Non-interactive probe — writes a plain-text report (the parsed verdict, and the
        /// reason the manifest could not be read, if any) to <paramref name="outFile"/>.
        /// </summary>
        public static void RunProbe(string manifestUrl, string outFile)
        {
            string json = "";
            string failure = "";
            try { ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12; }
            catch { }
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.UserAgent] = "Dalritor-Updater";
                    json = wc.DownloadString(manifestUrl);
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }

            // Evaluate still runs when the download failed, and then reports empty fields
            // alongside the error line.
            Verdict v = Evaluate(json, ProductKey, CurrentVersion);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("product=" + ProductKey);
            sb.AppendLine("edition=TelteTia");
            sb.AppendLine("current=" + CurrentVersion);
            sb.AppendLine("latest=" + v.Latest);
            sb.AppendLine("applies=" + (v.Applies ? "true" : "false"));
            sb.AppendLine("mandatory=" + (v.Mandatory ? "true" : "false"));
            sb.AppendLine("url=" + v.Url);
            if (failure.Length > 0) sb.AppendLine("error=" + failure);
            File.WriteAllText(outFile, sb.ToString());
        }

        /// <summary>
        /// The "Check for updates" entry: reads the manifest and either offers the update
        /// (and installs it), says that we are already on the newest build, or says that the
        /// manifest could not be reached — showing the URL that was asked.
        /// </summary>
        public static void ShowCheckDialog(string manifestUrl)
        {
            string json = "";
            string failure = "";
            try { ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12; }
            catch { }
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.UserAgent] = "Dalritor-Updater";
                    json = wc.DownloadString(manifestUrl);
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }

            if (failure.Length > 0)
            {
                DialogUpdate.ShowUnreachable(manifestUrl, failure);
                return;
            }

            Verdict v = Evaluate(json, ProductKey, CurrentVersion);
            if (!v.Applies)
            {
                // This path is also taken when the manifest loads but has no entry for this
                // product, in which case latest is empty.
                DialogUpdate.ShowUpToDate(CurrentVersion, v.Latest);
                return;
            }
            if (DialogUpdate.OfferUpdate(CurrentVersion, v.Latest, v.Notes, v.Mandatory))
                StartUpdate(v.Url, v.Latest);
        }

        /// <summary>
        /// Downloads the new build with progress, then hands off to a helper to swap the
        /// files in. This process exits as soon as the helper is running, which is what
        /// releases the locks on the DLLs being replaced.
        /// </summary>
        public static void StartUpdate(string url, string version)
        {
            if (string.IsNullOrWhiteSpace(url)) return;

            // A misbehaving manifest must never pave the wrong thing over the install.
            if (!url.TrimEnd().EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
            {
                try { Process.Start(new ProcessStartInfo(url) { UseShellExecute = true }); }
                catch (Exception e)
                {
                    MessageBox.Show("Could not open the installer:\n" + e.Message, "TelteTia",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            string product = "TelteTia";
            // The live executable; the script checks that the package contains it.
            string exe = Path.GetFileName(
                Assembly.GetExecutingAssembly().Location);
            // The trailing backslash is removed so that %INSTALL%\%EXE% in the script has a single
            // separator.
            string installDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\');

            // Only letters, digits, '.', '_' and '-' are kept for the file name. Example: "2.1.0
            // beta" becomes "2.1.0beta". If nothing is left, the name is "TelteTia-update.zip".
            string safeVersion = string.IsNullOrEmpty(version) ? "" : Regex.Replace(version, "[^0-9A-Za-z._-]", "");
            string zipPath = Path.Combine(Path.GetTempPath(),
                product + "-" + (string.IsNullOrEmpty(safeVersion) ? "update" : safeVersion) + ".zip");

            if (!DownloadWithProgress(url, zipPath, product)) return;

            string scriptPath = Path.Combine(Path.GetTempPath(), product + "-apply-update.cmd");
            // The file is written without a BOM, because cmd would read a BOM as part of "@echo
            // off".
            try { File.WriteAllText(scriptPath, BuildApplyScript(product), new UTF8Encoding(false)); }
            catch (Exception e)
            {
                MessageBox.Show("Could not prepare the update:\n" + e.Message, product,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int pid = Process.GetCurrentProcess().Id;
            try
            {
                // cmd /c removes the outer pair of quotes, which leaves each quoted argument
                // intact even when a path contains spaces.
                ProcessStartInfo psi = new ProcessStartInfo("cmd.exe",
                    "/c \"\"" + scriptPath + "\" " + pid + " \"" + zipPath + "\" \"" + installDir + "\" \"" + exe + "\"\"");
                psi.UseShellExecute = true;
                psi.WindowStyle = ProcessWindowStyle.Minimized;
                Process.Start(psi);
            }
            catch (Exception e)
            {
                MessageBox.Show("Could not launch the updater:\n" + e.Message, product,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Exiting is what ends the script's wait loop and releases the file locks. It only
            // happens after the helper has started.
            Environment.Exit(0);
        }

        /// <summary>Shows a small progress window while the zip downloads on a worker thread.</summary>
        static bool DownloadWithProgress(string url, string destPath, string product)
        {
            bool ok = false;
            Exception failure = null;

            using (Form f = new Form())
            using (ProgressBar bar = new ProgressBar())
            using (Label lbl = new Label())
            {
                f.Text = product + " — downloading update";
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.StartPosition = FormStartPosition.CenterScreen;
                f.MinimizeBox = false;
                f.MaximizeBox = false;
                f.ClientSize = new System.Drawing.Size(480, 98);

                lbl.SetBounds(24, 24, 432, 20);
                lbl.Text = "Downloading the latest version…";

                bar.SetBounds(24, 52, 432, 22);
                bar.Minimum = 0;
                bar.Maximum = 100;
                bar.Style = ProgressBarStyle.Continuous;

                f.Controls.Add(lbl);
                f.Controls.Add(bar);
                try { ThemeManager.Apply(f); } catch { }

                WebClient wc = new WebClient();
                wc.Headers[HttpRequestHeader.UserAgent] = "Dalritor-Updater";

                wc.DownloadProgressChanged += delegate(object s, DownloadProgressChangedEventArgs e)
                {
                    try
                    {
                        // ProgressBar throws for values outside Minimum..Maximum, so the
                        // percentage is clamped to 0–100.
                        bar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
                        lbl.Text = "Downloading… " + e.ProgressPercentage + "%";
                    }
                    catch { }
                };
                wc.DownloadFileCompleted += delegate(object s, System.ComponentModel.AsyncCompletedEventArgs e)
                {
                    failure = e.Error;
                    ok = (e.Error == null && !e.Cancelled);
                    // Closing the form ends ShowDialog. FormClosing then calls CancelAsync, which
                    // matters only when the user closed the window early.
                    try { f.Close(); } catch { }
                };

                f.Shown += delegate
                {
                    try { ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12; }
                    catch { }
                    // Any earlier file at this path is removed first, so a stale package is never
                    // left in place.
                    try { File.Delete(destPath); } catch { }
                    try { wc.DownloadFileAsync(new Uri(url), destPath); }
                    catch (Exception e)
                    {
                        failure = e;
                        try { f.Close(); } catch { }
                    }
                };
                f.FormClosing += delegate { try { wc.CancelAsync(); } catch { } };

                f.ShowDialog();
                wc.Dispose();
            }

            // A failure is reported only when there is an exception to show. A user cancel simply
            // returns false.
            if (!ok && failure != null)
            {
                MessageBox.Show("The update could not be downloaded:\n" + failure.Message, product,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ok;
        }

        static string BuildApplyScript(string product)
        {
            // Wait-then-swap: wait for the running process to exit, unzip into
            // %TEMP%\..-stage, verify, then mirror the staged tree over the install folder.
            // Files are only overwritten once the package has verified complete.
            string[] lines = new string[]
            {
                "@echo off",
                "setlocal",
                "set \"PID=%~1\"",
                "set \"ZIP=%~2\"",
                "set \"INSTALL=%~3\"",
                "set \"EXE=%~4\"",
                "set \"STAGE=%TEMP%\\" + product + "-stage\"",
                "set \"BACKUP=%TEMP%\\" + product + "-backup\"",

                ":waitloop",
                "tasklist /FI \"PID eq %PID%\" 2>nul | find \"%PID%\" >nul",
                "if not errorlevel 1 ( ping -n 2 127.0.0.1 >nul & goto waitloop )",

                "rmdir /S /Q \"%STAGE%\" 2>nul",
                "powershell -NoProfile -ExecutionPolicy Bypass -Command \"try { Expand-Archive -LiteralPath '%ZIP%' -DestinationPath '%STAGE%' -Force } catch { exit 1 }\"",
                "if not exist \"%STAGE%\\%EXE%\" ( echo. & echo Update package was invalid or incomplete. Your current version is unchanged. & echo. & pause & start \"\" \"%INSTALL%\\%EXE%\" & exit /b 1 )",

                // Keep a snapshot we can put back if the swap is interrupted partway.
                "rmdir /S /Q \"%BACKUP%\" 2>nul",
                "robocopy \"%INSTALL%\" \"%BACKUP%\" /E /NFL /NDL /NJH /NJS /NC /NS >nul",

                "robocopy \"%STAGE%\" \"%INSTALL%\" /E /NFL /NDL /NJH /NJS /NC /NS >nul",
                "if errorlevel 8 ( echo Update failed - restoring previous version... & robocopy \"%BACKUP%\" \"%INSTALL%\" /E /NFL /NDL /NJH /NJS /NC /NS >nul & start \"\" \"%INSTALL%\\%EXE%\" & exit /b 1 )",

                "start \"\" \"%INSTALL%\\%EXE%\"",

                "rmdir /S /Q \"%STAGE%\" 2>nul",
                "rmdir /S /Q \"%BACKUP%\" 2>nul",
                "del \"%ZIP%\" 2>nul",
                "exit /b 0",
            };

            // Lines are joined with CRLF and the script ends with a trailing newline.
            return string.Join("\r\n", lines) + "\r\n";
        }

        /// <summary>Manual trigger for "Check for updates".</summary>
        public static void CheckNow()
        {
            ShowCheckDialog(EffectiveManifestUrl());
        }

        // --- tiny version helpers ---------------------------------------------------

        static string Field(string block, string name)
        {
            // A value ends at the next double quote, so a value containing a quote is cut off
            // there.
            Match m = Regex.Match(block, "\"" + name + "\"\\s*:\\s*\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : "";
        }

        /// <summary>True when <paramref name="a"/> is strictly newer than <paramref name="b"/>.</summary>
        static bool IsNewer(string a, string b)
        {
            int[] x = Parse(a), y = Parse(b);
            int n = Math.Max(x.Length, y.Length);
            for (int i = 0; i < n; i++)
            {
                // Missing parts count as 0. Example: "1.2" against "1.2.0" is not newer, while
                // "1.10" against "1.9.9" is newer because parts compare as numbers.
                int xi = i < x.Length ? x[i] : 0, yi = i < y.Length ? y[i] : 0;
                if (xi != yi) return xi > yi;
            }
            return false;
        }

        static int[] Parse(string v)
        {
            string[] parts = (v ?? "0").Split('.');
            int[] nums = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                // A part that fails to parse is left as 0. Example: "2.x" reads as 2.0.
                int.TryParse(parts[i].Trim(), out nums[i]);
            }
            return nums;
        }
    }
}
