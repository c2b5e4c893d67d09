/*
 * Remembers the full-screen setting by whether a flag file exists in the shared data directory.
 * Persist creates or deletes the file, and IsPersisted checks for it. Any file-system error reads
 * as "off" or is ignored.
 */
using System.IO;

namespace Dalritor
{
    /// <summary>
    /// Persists whether full-screen mode is on across restarts.
    /// </summary>
    static class FullScreen
    {
        static string FlagPath { get { return Path.Combine(Edition.DataDir, "fullscreen.flag"); } }

        public static bool IsPersisted()
        {
            try { return File.Exists(FlagPath); }
            catch { return false; }
        }

        public static void Persist(bool on)
        {
            try
            {
                Directory.CreateDirectory(Edition.DataDir);
                // The file's content is never read, so only its existence matters.
                if (on) File.WriteAllText(FlagPath, "1");
                else if (File.Exists(FlagPath)) File.Delete(FlagPath);
            }
            catch { /* persistence is best-effort */ }
        }
    }
}
