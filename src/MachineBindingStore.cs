/*
 * Stores one machine hash in machine.dat under Edition.DataDir as base64 of the hash, a dot, and
 * base64 of a SHA-256 over the hash plus a fixed suffix. Read returns the stored hash only when
 * that check matches, and "" otherwise. RecordIfAbsent writes the file only if none exists.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Dalritor
{
    internal static class MachineBindingStore
    {
        private const string Pepper = "zalvoro.binding.v1";
        private static string FilePath
        {
            get { return Path.Combine(Edition.DataDir, "machine.dat"); }
        }

        public static string Read()
        {
            try
            {
                if (!File.Exists(FilePath)) return "";
                string[] parts = File.ReadAllText(FilePath).Trim().Split('.');
                if (parts.Length != 2) return "";
                string payload = Encoding.UTF8.GetString(Convert.FromBase64String(parts[0]));
                // An edited payload or checksum, an extra dot, or bad base64 all end here or in
                // the catch, giving "".
                if (Convert.ToBase64String(Hash(payload)) != parts[1]) return "";
                return payload;
            }
            catch { return ""; }
        }

        public static bool RecordIfAbsent(string machineHash)
        {
            try
            {
                if (string.IsNullOrEmpty(machineHash)) return false;
                // An existing file is never overwritten, so the first recorded hash stays bound,
                // and the method returns true only when this call wrote the file.
                if (File.Exists(FilePath)) return false;
                Directory.CreateDirectory(Edition.DataDir);
                File.WriteAllText(FilePath,
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(machineHash)) + "." +
                    Convert.ToBase64String(Hash(machineHash)));
                return true;
            }
            catch { return false; }
        }

        private static byte[] Hash(string payload)
        {
            using (SHA256 sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(payload + Pepper));
        }
    }
}
