/*
 * Serves as the process entry point and holds app-wide session state: the signed-in user, the
 * active patient id and the main window. Main first scans the command line for headless probe
 * switches, which do their work and exit before any UI setup. Otherwise it installs the exception
 * shield, enables TLS 1.2 and 1.1, ensures the per-user data folder exists, applies the saved UI
 * culture and registers plugins. It starts the message loop with the main form only after the
 * licence gate passes. Assigning User initializes Security and assigning Patient notifies plugins,
 * so these setters have side effects.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Dalritor.Theme;
using Dalritor.Properties;

namespace Dalritor
{
    public static class Program
    {
        private static User user;
        private static int patientId;

        public static User User
        {
            get { return user; }
            set
            {
                user = value;
                // Clearing the user with null does not call Security.Initialize.
                if (user != null)
                    Security.Initialize(user);
            }
        }

        public static int Patient
        {
            get { return patientId; }
            set
            {
                // The plugin hook fires only when the id actually changes, so setting the same
                // patient again sends no patient_activated event.
                if (patientId != value)
                {
                    patientId = value;
                    Plugin.DoAction("patient_activated", patientId);
                }
            }
        }

        public static FormMain Form;

        public static void DisplayTreatment(int patientId)
        {
            // This call does nothing until Main has assigned Form, which happens only once the
            // licence check has passed.
            if (Form != null)
                Form.DisplayTreatment(patientId);
        }

        [STAThread]
        static void Main()
        {
            // Headless probes (no UI): self-test the auto-update channel and write the
            // result to a file, so the layered download/verify path can be exercised
            // from the command line without launching the app. Usage:
            //   TelteTia.exe --check-update [manifest-url] [outfile]
            {
                string[] argv = Environment.GetCommandLineArgs();
                // Only the first probe switch found is acted on, and each one returns from Main,
                // so no UI or plugin setup runs.
                for (int ai = 1; ai < argv.Length; ai++)
                {
                    if (argv[ai] == "--check-update")
                    {
                        // The next one or two arguments are positional: the manifest URL and the
                        // output file, each with a default when absent.
                        string probeUrl = ai + 1 < argv.Length ? argv[ai + 1] : UpdateChecker.PublicManifestUrl;
                        string probeOut = ai + 2 < argv.Length ? argv[ai + 2] : "update-check.txt";
                        // Probe errors are swallowed, so the process just exits, possibly with no
                        // output file written.
                        try { UpdateChecker.RunProbe(probeUrl, probeOut); } catch { }
                        return;
                    }
                    if (argv[ai] == "--show-update")
                    {
                        string m = ai + 1 < argv.Length ? argv[ai + 1]
                            : UpdateChecker.EffectiveManifestUrl();
                        try { UpdateChecker.ShowCheckDialog(m); } catch { }
                        return;
                    }
                    if (argv[ai] == "--check-license")   // verify a key and exit (headless probe)
                    {
                        string lout = ai + 1 < argv.Length ? argv[ai + 1] : "license-check.txt";
                        try
                        {
                            LicenseManager.Status st = LicenseManager.Validate();
                            System.IO.File.WriteAllText(lout,
                                "edition=TelteTia" + Environment.NewLine
                                + "product=TelteTia" + Environment.NewLine
                                + "status=" + st.ToString() + Environment.NewLine
                                + "info=" + LicenseManager.LicenseInfoText + Environment.NewLine);
                        }
                        catch { }
                        return;
                    }
                }
            }

            // This is installed only after the probe switches, so probes run without it.
            ExceptionShield.Install();

            // .NET Framework 4.x (4.5+) does NOT negotiate TLS 1.2 by default, which
            // makes HttpWebRequest to HTTPS endpoints throw and app-update HTTPS checks fail.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;

            try
            {
                string dir = Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData), "TelteTia");
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
            }
            catch (Exception ex)
            {
                // The app cannot run without its LocalApplicationData folder, so a failure to
                // create it ends startup after showing the message.
                MessageBox.Show(ex.Message, "Fout", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // An invalid or empty culture name in settings throws here and leaves the OS
                // culture in place.
                CultureInfo culture = new CultureInfo(Properties.Settings.Default.Culture);
                CultureInfo.DefaultThreadCurrentUICulture = culture;
                Thread.CurrentThread.CurrentUICulture     = culture;
            }
            catch
            {
                // Fall back to the OS culture.
            }

            // Register the built-in packages, then load the plugins in ./Plugins.
            Plugin.Register(typeof(CorePlugin));
            Plugin.Register(typeof(TreatmentsPlugin));
            // Built-in plugins are registered before the plugins directory is loaded, and all of
            // them before the licence gate and the main form.
            Plugin.LoadFromDirectory(Path.Combine(Application.StartupPath, "Plugins"));

            Application.SetCompatibleTextRenderingDefault(false);
            // Both calls must run before any window is created, which is why they come ahead of
            // the licence dialog.
            Application.EnableVisualStyles();

            // Licence gate: nobody reaches the main window without a valid key.
            if (!LicenseManager.EnsureLicensed())
                return;

            // On every idle tick the theme is applied again to each open form, which also covers
            // forms opened since the last tick.
            Application.Idle += delegate
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                    ThemeManager.Apply(Application.OpenForms[i]);
            };

            // Form is assigned before Run starts the loop, so DisplayTreatment can reach the main
            // window as soon as it exists.
            Application.Run(Form = new FormMain());
        }
    }
}
