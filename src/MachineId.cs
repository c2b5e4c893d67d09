/*
 * Hashes two machine identifiers into a 24-character lowercase hex string, or returns "" when both
 * are blank.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Dalritor
{
    public static class MachineId
    {
        private const string Pepper = "zalvoro.machine.v1";

        public static string Compute(string primaryId, string secondaryId)
        {
            // Trimming and lowercasing make " ABC " and "abc" give the same result.
            string a = (primaryId ?? "").Trim().ToLowerInvariant();
            string b = (secondaryId ?? "").Trim().ToLowerInvariant();
            if (a.Length == 0 && b.Length == 0) return "";

            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Pepper + "|" + a + "|" + b));
                // The 24 hex characters keep the first 12 of the 32 digest bytes.
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant().Substring(0, 24);
            }
        }
    }
}
