using System;
using System.Security.Cryptography;

namespace Dalritor
{
    /// <summary>
    /// Salted PBKDF2 password hashes for the users table, stored as
    /// "pbkdf2$iterations$salt$hash" (salt and hash in base64).
    /// </summary>
    public static class PasswordHasher
    {
        private const string Prefix = "pbkdf2$";
        private const int Iterations = 10000;
        private const int SaltSize = 16;
        private const int HashSize = 32;

        public static string Hash(string plain)
        {
            byte[] salt = new byte[SaltSize];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            return Prefix + Iterations + "$" + Convert.ToBase64String(salt) + "$" +
                Convert.ToBase64String(Derive(plain, salt, Iterations));
        }

        /// <summary>
        /// Returns a stored value unchanged when it is already a hash, otherwise hashes it.
        /// </summary>
        public static string EnsureHashed(string password)
        {
            return IsHash(password) ? password : Hash(password ?? "");
        }

        /// <summary>
        /// Checks a password against the stored value, which may still be a plain-text password
        /// of an older database. needsRehash is set when the stored value is not a current hash.
        /// </summary>
        public static bool Verify(string plain, string stored, out bool needsRehash)
        {
            needsRehash = false;
            if (plain == null || string.IsNullOrEmpty(stored))
                return false;
            if (!IsHash(stored))
            {
                needsRehash = true;
                return plain == stored;
            }

            string[] parts = stored.Split('$');
            int iterations = int.Parse(parts[1]);
            byte[] expected = Convert.FromBase64String(parts[3]);
            byte[] actual = Derive(plain, Convert.FromBase64String(parts[2]), iterations);
            int diff = expected.Length ^ actual.Length;
            for (int i = 0; i < Math.Min(expected.Length, actual.Length); i++)
                diff |= expected[i] ^ actual[i];
            needsRehash = diff == 0 && iterations < Iterations;
            return diff == 0;
        }

        private static bool IsHash(string value)
        {
            return value != null && value.StartsWith(Prefix, StringComparison.Ordinal) && value.Split('$').Length == 4;
        }

        private static byte[] Derive(string plain, byte[] salt, int iterations)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(plain, salt, iterations, HashAlgorithmName.SHA256))
                return pbkdf2.GetBytes(HashSize);
        }
    }
}
