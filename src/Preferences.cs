using System;
using System.Collections.Generic;
using System.Globalization;
using MySql.Data.MySqlClient;

namespace Dalritor
{
    /// <summary>
    /// Practice-wide settings kept as key/value rows in the `settings` table. Set keeps a value
    /// pending (and visible to the getters) until Save writes all pending values.
    /// </summary>
    public static class Preferences
    {
        /// <summary>
        /// Pending values live only in this process; other workstations see them after Save.
        /// </summary>
        private static readonly Dictionary<string, string> pending = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "")
        {
            // A pending value wins over the stored one, even before Save.
            if (pending.TryGetValue(key, out string value)) return value;

            using (MySqlConnection connection = Data.Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `value` FROM `settings` WHERE `key` = ?key";
                command.Parameters.Add("?key", MySqlDbType.VarChar).Value = key;
                object result = command.ExecuteScalar();
                // A missing key and a NULL value both give the default.
                return result == null || result is DBNull ? defaultValue : (string)result;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            // Passing null as default makes a missing key fail the parse and fall to defaultValue;
            // invariant culture matches Set.
            return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value)
                ? value : defaultValue;
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            string value = GetString(key, null);
            // Accepts "True"/"false" in any case, as Set(key, true) stores "True", and also "1"
            // and "0".
            if (bool.TryParse(value, out bool result)) return result;
            if (value == "1") return true;
            if (value == "0") return false;
            return defaultValue;
        }

        public static void Set(string key, object value)
        {
            // Invariant culture keeps stored numbers readable whatever the locale; a null value is
            // stored as "".
            pending[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static void Save()
        {
            if (pending.Count == 0) return;

            using (MySqlConnection connection = Data.Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // Insert or overwrite per key, relying on key being unique in settings.
                command.CommandText =
                    "INSERT INTO `settings` (`key`, `value`) VALUES (?key, ?value) ON DUPLICATE KEY UPDATE `value` = ?value";
                command.Parameters.Add("?key", MySqlDbType.VarChar);
                command.Parameters.Add("?value", MySqlDbType.Text);
                foreach (KeyValuePair<string, string> entry in pending)
                {
                    command.Parameters["?key"].Value = entry.Key;
                    command.Parameters["?value"].Value = entry.Value;
                    command.ExecuteNonQuery();
                }
            }
            // Cleared only after every write; if one throws, all stay pending and the next Save
            // rewrites them, which the upsert allows.
            pending.Clear();
        }
    }
}
