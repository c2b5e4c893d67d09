using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dalritor
{
    /// <summary>
    /// Catalogue of the supported languages. A language is selectable only
    /// when its satellite assembly is actually compiled into the build
    /// (<see cref="Strings.ResourceManager"/> finds <c>{culture}\EuroMedSoft.resources.dll</c>) —
    /// the dropdown then shows exactly the languages that work today and
    /// fills up as further translations land, with no code change.
    /// </summary>
    static class LanguageRegistry
    {
        public sealed class Language
        {
            public Language(string code, string nativeName)
            {
                Code       = code;
                NativeName = nativeName;
            }

            /// <summary>BCP-47 culture code — the exact name of the satellite directory.</summary>
            public string Code { get; }

            /// <summary>NativeName — What the dropdown displays.</summary>
            public string NativeName { get; }

            public override string ToString() => NativeName;
        }

        /// <summary>
        /// List order is dropdown order. Codes must equal the satellite directory names.
        /// </summary>
        static readonly (string Code, string NativeName)[] Catalogue =
        {
            ("en", "English"),
            ("bg", "Български"),   ("cs", "Čeština"),      ("da", "Dansk"),
            ("de", "Deutsch"),     ("el", "Ελληνικά"),     ("es", "Español"),
            ("et", "Eesti"),       ("fi", "Suomi"),        ("fr", "Français"),
            ("ga", "Gaeilge"),     ("hr", "Hrvatski"),     ("hu", "Magyar"),
            ("it", "Italiano"),    ("lt", "Lietuvių"),     ("lv", "Latviešu"),
            ("mt", "Malti"),       ("nl", "Nederlands"),   ("pl", "Polski"),
            ("pt", "Português"),   ("ro", "Română"),       ("sk", "Slovenčina"),
            ("sl", "Slovenščina"), ("sq", "Shqip"),        ("sv", "Svenska"),
        };

        /// <summary>All languages with a shipped satellite assembly, English first.</summary>
        public static IList<Language> Available()
        {
            var list = new List<Language>();

            foreach (var (code, nativeName) in Catalogue)
            {
                // English is listed without a satellite check.
                if (code == "en" || HasSatellite(code))
                    list.Add(new Language(code, nativeName));
            }

            return list;
        }

        static bool HasSatellite(string code)
        {
            try
            {
                var culture = CultureInfo.GetCultureInfo(code);
                // tryParents is false, so a parent or neutral culture's resources do not count.
                // Only an exact satellite makes a language available.
                return Strings.ResourceManager.GetResourceSet(culture, true, false) != null;
            }
            catch
            {
                // Unknown culture names and resource load failures both count as "not shipped".
                return false;
            }
        }

        /// <summary>
        /// Resolves a desired (possibly null or stale) code against the
        /// available list — exact match first, then two-letter language
        /// match, falling back to English.
        /// </summary>
        public static Language Resolve(IList<Language> available, string stored)
        {
            if (!string.IsNullOrWhiteSpace(stored))
            {
                // "de-AT" gives "de". A one-character code is used whole.
                string twoLetter = stored.Length >= 2 ? stored.Substring(0, 2).ToLowerInvariant() : stored.ToLowerInvariant();

                foreach (var language in available)
                {
                    // The first entry in list order that matches exactly or by two-letter code
                    // wins.
                    if (string.Equals(language.Code, stored, StringComparison.OrdinalIgnoreCase)
                        || language.Code == twoLetter)
                        return language;
                }
            }

            foreach (var language in available)
            {
                if (language.Code == "en") return language;
            }

            // With an empty list, a fresh English entry is returned, so callers never get null.
            return available.Count > 0 ? available[0] : new Language("en", "English");
        }
    }
}
