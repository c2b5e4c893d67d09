/*
 * Checks the local licence file at startup and either lets the app run or shows the activation
 * dialog until a licence is imported, the trial is continued or the user closes. Licence files and
 * hub status tokens share one format, base64(payload).base64(signature), verified with the
 * embedded RSA public key using SHA-256 and PKCS#1 padding. A valid licence fills LicenseFeatures
 * and CurrentLid, and EnsureLicensed then starts the hub calls and checks the revocation file
 * those calls maintain. The trial is tracked in a separately hashed first-run stamp.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace Dalritor
{
    /// <summary>
    /// Verifies the licence file the buyer received. The licence is a JSON
    /// payload signed with the vendor's RSA private key. Only the PUBLIC key
    /// is compiled in, so a copied, edited or forged licence fails
    /// verification. The payload is read only AFTER verification.
    /// </summary>
    public static class LicenseManager
    {
        /// <summary>
        /// RSA public key in .NET XML form, used by both Validate and VerifySignedToken.
        /// </summary>
        const string PublicKeyXml = "<RSAKeyValue><Modulus>rLJmLLJH8THSFm9mB1L9z4VC1NFg1FSOW6s6695hP+B5JwogIE0WPQxFaFNLRRy53H0zr6WSAj3TLKlpzeumOW4eu19YWcDZ6LT/7EkOOexWuVZPzpEc6Z4AC1NpFxkGEsltLqWmuQka4la3LLGMoHhs64skgZ2NyJKwx6iEJg6nFcf+l6HCJv/u1FkkKQQH7xzsmuEf/ait+fQB+32G0bj8CP3AtBRYQV+2C2kDN23LT81RKnrNcYdBNZMBpa42JOgAJkgBQTYce6ZEXwXjG1+Pll2SxWE6HeTx1lwZ2zvGLqVCdW3ER0hg6DqiCrAzYQvp7A2kIM072Av0wlm1JQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// A verified licence must carry exactly this value in its product field.
        /// </summary>
        const string Product = "TelteTia";

        /// <summary>Public buy page; shown in the activation / trial dialogs.</summary>
        public const string PurchaseUrl = "https://shop.example/pricing";

        /// <summary>Trial length in days from first run; 0 disables the trial.</summary>
        public const int TrialDays = 0;

        /// <summary>
        /// Appended to the trial timestamp before hashing, so the stored hash cannot be recomputed
        /// from the timestamp alone.
        /// </summary>
        const string TrialPepper = "TRIAL_PEPPER_PLACEHOLDER";

        static string AppDataDir
        {
            // Single source of truth — see Dalritor.Edition.
            get { return Edition.DataDir; }
        }

        static string LicensePath
        {
            get { return Path.Combine(AppDataDir, "license.lic"); }
        }

        static string TrialPath
        {
            get { return Path.Combine(AppDataDir, "trial.dat"); }
        }

        /// <summary>Last signed revocation status (hub heartbeat), if the licence is revoked.</summary>
        static string RevocationPath
        {
            get { return Path.Combine(AppDataDir, "revocation.lic"); }
        }

        /// <summary>
        /// Set by Validate and sometimes extended or replaced by EnsureLicensed; shown in the
        /// activation dialog.
        /// </summary>
        public static string LicenseInfoText { get; private set; } = "";

        /// <summary>Licence id of the last successfully validated licence (empty when unvalidated/missing).</summary>
        public static string CurrentLid { get; private set; } = "";

        public static Status Validate()
        {
            try
            {
                if (!File.Exists(LicensePath)) return Status.Missing;

                string content = File.ReadAllText(LicensePath).Trim();
                int dot = content.IndexOf('.');
                // No dot, or a dot at index 0, means the content is not in the payload.signature
                // form.
                if (dot <= 0) return Status.Tampered;

                byte[] payloadBytes = Convert.FromBase64String(content.Substring(0, dot));
                byte[] signature = Convert.FromBase64String(content.Substring(dot + 1));

                using (var rsa = RSA.Create())
                {
                    rsa.FromXmlString(PublicKeyXml);
                    // Verification runs on the raw payload bytes; nothing is parsed before it
                    // succeeds.
                    if (!rsa.VerifyData(payloadBytes, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
                        return Status.Tampered;
                }

                // Signature verified — now trust the payload.
                JObject license = JObject.Parse(Encoding.UTF8.GetString(payloadBytes));

                if ((string)license["product"] != Product) return Status.WrongProduct;
                // The licence id and features are set before the expiry check, so they are already
                // in place when Expired is returned.
                CurrentLid = (string)license["lid"] ?? "";
                // Signed feature list; licences without one enable no features.
                Dalritor.LicenseFeatures.Set(license["features"]?.ToObject<string[]>());

                string licensee = (string)license["licensee"] ?? "";
                string edition = (string)license["edition"] ?? "Practice";

                string expires = (string)license["expires"];
                if (!string.IsNullOrWhiteSpace(expires))
                {
                    // An unparsable expiry counts as expired. The date is compared against today's
                    // UTC date, so a licence expiring today is still valid.
                    if (!DateTime.TryParse(expires, out DateTime expiry) || expiry.Date < DateTime.UtcNow.Date)
                    {
                        LicenseInfoText = licensee + " — expired on " + expires;
                        return Status.Expired;
                    }

                    LicenseInfoText = licensee + " (" + edition + ") — valid until " + expiry.ToString("dd-MM-yyyy");
                }
                else
                {
                    LicenseInfoText = licensee + " (" + edition + ") — perpetual";
                }

                return Status.Valid;
            }
            catch
            {
                // Any I/O, base64 or JSON error reports the licence as Tampered.
                return Status.Tampered;
            }
        }

        /// <summary>Days left in the trial (stamps first run). 0 = expired.</summary>
        public static int TrialDaysRemaining()
        {
            // Any failure, including an unreadable or altered stamp, reports 0 days.
            try
            {
                if (!Directory.Exists(AppDataDir)) Directory.CreateDirectory(AppDataDir);

                DateTime firstRun;

                if (File.Exists(TrialPath))
                {
                    // The stamp is base64(UTF-8 tick count) "." base64(SHA-256 of ticks plus
                    // pepper); a stamp with any other number of parts counts as expired.
                    string[] parts = File.ReadAllText(TrialPath).Trim().Split('.');
                    if (parts.Length != 2) return 0;

                    string value = Encoding.UTF8.GetString(Convert.FromBase64String(parts[0]));
                    if (Convert.ToBase64String(TrialHash(value)) != parts[1]) return 0;

                    if (!long.TryParse(value, out long ticks)) return 0;
                    firstRun = new DateTime(ticks, DateTimeKind.Utc);
                }
                else
                {
                    // With no stamp yet, the current UTC time becomes the first run and is written
                    // once.
                    firstRun = DateTime.UtcNow;

                    string value = firstRun.Ticks.ToString();
                    File.WriteAllText(TrialPath,
                        Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) + "." +
                        Convert.ToBase64String(TrialHash(value)));
                }

                // Counts whole UTC calendar days, so with a 14-day trial and a first run three
                // days ago, 11 is returned. With TrialDays at 0, the result is always 0.
                int elapsed = (int)(DateTime.UtcNow.Date - firstRun.Date).TotalDays;
                int left = TrialDays - elapsed;
                return left > 0 ? left : 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// A plain SHA-256 of payload plus pepper; TrialDaysRemaining compares its base64 form with
        /// the stored one.
        /// </summary>
        static byte[] TrialHash(string payload)
        {
            using (var hmac = SHA256.Create())
                return hmac.ComputeHash(Encoding.UTF8.GetBytes(payload + TrialPepper));
        }

        /// <summary>
        /// At startup: continue when there is a valid licence, the trial is
        /// still running, OR the buyer just imported a licence. Loops
        /// back to validation after an import. True = run the app.
        /// </summary>
        public static bool EnsureLicensed()
        {
            // Loops only after a licence import, so each new file goes through Validate again.
            for (;;)
            {
                Status status = Validate();

                if (status == Status.Valid)
                {
                    string machine = MachineFingerprint.Current();
                    MachineBindingStore.RecordIfAbsent(machine);

                    // A different machine only adds a note to the info text; it does not stop the
                    // app.
                    if (MachineBinding.Evaluate(MachineBindingStore.Read(), machine) == MachineBinding.Decision.RunWrongMachine)
                        LicenseInfoText += "  —  note: this licence was first activated on another computer.";

                    LicenseHub.RefreshInBackground(CurrentLid, machine, UpdateChecker.CurrentVersion);
                    LicenseHub.ActivateInBackground(CurrentLid, machine, UpdateChecker.CurrentVersion);

                    // The heartbeat just started runs asynchronously, so this reads the revocation
                    // file left by an earlier run's heartbeat.
                    if (IsRevokedCached(CurrentLid)) status = Status.Revoked;
                    else return true;

                    LicenseInfoText = "License suspended by the issuer. Renew your subscription or contact support.";
                }

                // Only a missing licence offers trial days; Tampered, Expired, WrongProduct and
                // Revoked get 0.
                int trialLeft = status == Status.Missing ? TrialDaysRemaining() : 0;

                using (var form = new ActivationForm(status, LicenseInfoText, trialLeft))
                {
                    form.ShowDialog();

                    // Continuing the trial lets the app run; any other result ends it.
                    switch (form.Result)
                    {
                        case ActivationForm.ActivationResult.LicenseImported:
                            continue; // re-validate the freshly imported licence
                        case ActivationForm.ActivationResult.ContinueTrial:
                            return true;
                        default:
                            return false; // Close — exit
                    }
                }
            }
        }

        /// <summary>File dialog → copies the chosen licence to the canonical location.</summary>
        public static bool ImportLicense(IWin32Window owner)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Title = "Select your TelteTia license file";
                dialog.Filter = "TelteTia license (*.lic)|*.lic|All files (*.*)|*.*";

                if (dialog.ShowDialog(owner) != DialogResult.OK) return false;

                try
                {
                    if (!Directory.Exists(AppDataDir)) Directory.CreateDirectory(AppDataDir);
                    // Overwrites any existing licence without verifying it; EnsureLicensed
                    // validates the copy on its next loop.
                    File.Copy(dialog.FileName, LicensePath, true);
                    return true;
                }
                catch (Exception x)
                {
                    MessageBox.Show(owner, x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
        }

        /// <summary>Verifies a "base64(payload).base64(sig)" token with the same public key.</summary>
        public static bool VerifySignedToken(string token, out JObject payload)
        {
            payload = null;
            try
            {
                if (string.IsNullOrWhiteSpace(token)) return false;
                int dot = token.IndexOf('.');
                // Same format check as Validate: the dot must exist and not be the first
                // character.
                if (dot <= 0) return false;
                byte[] body = Convert.FromBase64String(token.Substring(0, dot));
                byte[] sig = Convert.FromBase64String(token.Substring(dot + 1));
                using (var rsa = RSA.Create())
                {
                    rsa.FromXmlString(PublicKeyXml);
                    if (!rsa.VerifyData(body, sig, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)) return false;
                }
                payload = JObject.Parse(Encoding.UTF8.GetString(body));
                return true;
            }
            catch { payload = null; return false; }
        }

        /// <summary>Apply a signed hub status (active/revoked) to the local revocation cache file.</summary>
        public static void ApplySignedStatus(string token)
        {
            try
            {
                // Unverified tokens change nothing. Statuses other than "revoked" and "active" are
                // ignored, as is a token without a lid.
                if (!VerifySignedToken(token, out JObject p)) return;
                string lid = (string)p["lid"] ?? "";
                string status = (string)p["status"] ?? "";
                if (string.IsNullOrEmpty(lid)) return;
                if (!Directory.Exists(AppDataDir)) Directory.CreateDirectory(AppDataDir);
                // The whole signed token is stored, so IsRevokedCached can verify it again rather
                // than trust the file's content.
                if (status == "revoked") File.WriteAllText(RevocationPath, token);
                else if (status == "active" && File.Exists(RevocationPath)) File.Delete(RevocationPath);
            }
            catch { /* offline-safe */ }
        }

        /// <summary>True when a previously received signed status says this licence is revoked.</summary>
        public static bool IsRevokedCached(string lid)
        {
            try
            {
                if (string.IsNullOrEmpty(lid) || !File.Exists(RevocationPath)) return false;
                if (!VerifySignedToken(File.ReadAllText(RevocationPath).Trim(), out JObject p)) return false;
                // A cached revocation applies only when its lid matches the licence being checked.
                return (string)p["lid"] == lid && (string)p["status"] == "revoked";
            }
            catch { return false; }
        }

        public enum Status
        {
            Valid,
            /// <summary>
            /// No licence file exists; only this status lets EnsureLicensed offer trial days.
            /// </summary>
            Missing,
            /// <summary>
            /// Also returned for any exception inside Validate, not only for a failed signature.
            /// </summary>
            Tampered,
            Expired,
            WrongProduct,
            /// <summary>
            /// Never produced by Validate; EnsureLicensed sets it from the cached hub status.
            /// </summary>
            Revoked
        }
    }
}
