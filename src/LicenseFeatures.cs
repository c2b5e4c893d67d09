/*
 * Holds the feature keys enabled by the current licence in a case-insensitive set guarded by a
 * lock. LicenseManager.Validate fills the set through Set, and callers query it with Has or
 * Locked. The constants are the keys callers pass in.
 */
using System;
using System.Collections.Generic;

namespace Dalritor
{
    public static class LicenseFeatures
    {
        public const string Mz301     = "mz301";
        public const string VecozoCov = "vecozo";
        public const string UziAuth   = "uzipass";
        public const string XRay      = "xray";

        static readonly object gate = new object();
        static readonly HashSet<string> current = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Replaces the whole set. A null list leaves it empty, and entries are trimmed while blank
        /// ones are dropped.
        /// </summary>
        internal static void Set(IEnumerable<string> features)
        {
            lock (gate)
            {
                current.Clear();
                if (features != null)
                    foreach (string f in features)
                        if (!string.IsNullOrWhiteSpace(f)) current.Add(f.Trim());
            }
        }

        public static bool Has(string feature)
        {
            lock (gate) return current.Contains(feature);
        }

        /// <summary>
        /// True exactly when Has is false.
        /// </summary>
        public static bool Locked(string feature) => !Has(feature);
    }
}
