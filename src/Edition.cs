/*
 * Holds fixed edition settings as constants, a table of subscription plans, a helper that rewrites
 * user-visible strings, and the per-user data directory path. Nothing here keeps state beyond the
 * static plan array. DataDir joins the local application data folder with DataDirName on each read
 * and does not create that folder.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Dalritor
{
    internal static class Edition
    {
        public const bool International = true;

        public const string ProductName      = "TelteTia";
        public const string Tagline          = "Hospital & policlinic management — all specialities";
        public const string LicenseProduct   = "TelteTia";
        public const string DataDirName      = "TelteTia";       // %LocalAppData%\EuroMedSoft
        public const string PurchaseUrl      = "https://shop.example/pricing";
        public const string UpdateFeedUrl    = "https://shop.example/updates.json";
        public const string UpdateProductKey = "teltetia";
        public const bool   HasNlPlugins     = false;
        public const string BrandUpper       = "TELTETIA"; // caption rebrand token
        public const string SupportEmail     = "support@shop.example";
        public const int    TrialDays        = 0;

        /// <summary>
        /// Immutable record for one plan, and each of its four fields is set once in the
        /// constructor.
        /// </summary>
        public readonly struct Plan
        {
            public readonly string Name, Price, Blurb, Url;
            public Plan(string name, string price, string blurb, string url)
            { Name = name; Price = price; Blurb = blurb; Url = url; }
        }
        /// <summary>
        /// Three plans in display order, and all of them carry the same Url value.
        /// </summary>
        public static readonly Plan[] Plans = new[]
        {
            new Plan("Practice",   "€29 / month", "Single practitioner, any speciality",
                     "https://shop.example/pricing"),
            new Plan("Clinic",     "€89 / month", "Multi-practitioner clinic",
                     "https://shop.example/pricing"),
            new Plan("Enterprise", "€199 / month", "Groups & chains",
                     "https://shop.example/pricing"),
        };

        /// <summary>Rebrand user-visible strings for this edition
        /// (IMEDISOFT→TELTETIA and the dental/dentist→medical vocabulary).</summary>
        public static string Brand(string s)
        {
            // Null or empty input is returned unchanged, so callers can pass unset captions
            // without checking first.
            if (string.IsNullOrEmpty(s)) return s;
            // The all-caps token is replaced before the mixed-case one, and both matches are
            // case-sensitive, so other casings are left as they are.
            s = s.Replace("IMEDISOFT", BrandUpper).Replace("Imedisoft", ProductName);
            // Replacements are ordinal and case-sensitive, so "Dental chart" becomes "Medical
            // chart" and "dentists" becomes "doctors", while "DENTAL" stays unchanged.
            s = s.Replace("Dental", "Medical").Replace("dental", "medical")
                 .Replace("Dentist", "Doctor").Replace("dentist", "doctor");
            return s;
        }

        /// <summary>Edition-isolated data dir.</summary>
        public static string DataDir =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DataDirName);
    }
}
