/*
 * Produces the patient verifier hashes the sync sends: HMAC-SHA256 keyed with the secret over a
 * normalised patient number and birth date, returned as lowercase hex.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Dalritor.OnlineBooking
{
    public static class VerifierHash
    {
        /// <summary>HMAC‑SHA256 over "PATIENTNR|yyyy-MM-dd" with the shared secret.</summary>
        public static string Compute(string secret, string patientNumber, DateTime dateOfBirth)
        {
            // Trimming and upper-casing make " sl000042" and "SL000042" hash alike.
            string key = (patientNumber ?? "").Trim().ToUpperInvariant() + "|" + dateOfBirth.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret ?? "")))
                return ToLowerHex(hmac.ComputeHash(Encoding.UTF8.GetBytes(key)));
        }

        public static string ToLowerHex(byte[] bytes)
        {
            // Two hex digits per byte, so a 32-byte hash gives 64 characters.
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("x2", CultureInfo.InvariantCulture));
            return sb.ToString();
        }
    }
}
