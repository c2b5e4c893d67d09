/*
 * Defines the User record, whose only settable member is IsAdminLoggedAsUser, and a per-user
 * string key/value store in user_properties. Each Write or Read opens its own connection through
 * Data.Database.Connection and disposes it before returning, so no state is shared between calls.
 */
using System;
using MySql.Data.MySqlClient;

namespace Dalritor
{
    public class User
    {
        public int Id { get; }
        public string Name { get; }
        public string Password { get; }
        public bool Active { get; }
        public bool Provider { get; }
        public bool Administrator { get; }

        public bool IsAdminLoggedAsUser { get; set; }

        public string Username { get; }

        public User(int id, string name, string password, bool active, bool provider, bool administrator, string username, bool isAdminLoggedAsUser = false)
        {
            Id = id;
            Name = name;
            Password = password;
            Active = active;
            Provider = provider;
            Administrator = administrator;
            Username = username;
            IsAdminLoggedAsUser = isAdminLoggedAsUser;
        }

        /// <summary>
        /// Returning Name means a User shows as its name wherever it is converted to a string.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    public static class UserProperties
    {
        public static void Write(int userId, string key, string value)
        {
            using (MySqlConnection connection = Data.Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                // Inserts a new row or, when the insert hits a unique or primary key, replaces
                // only value. ?value is bound once and used in both places.
                command.CommandText =
                    "INSERT INTO `user_properties` (`user_id`, `key`, `value`) VALUES (?userId, ?key, ?value) " +
                    "ON DUPLICATE KEY UPDATE `value` = ?value";
                command.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
                command.Parameters.Add("?key", MySqlDbType.VarChar).Value = key;
                command.Parameters.Add("?value", MySqlDbType.Text).Value = value;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// value is the fallback returned when no row exists or the stored value is NULL; it
        /// defaults to an empty string.
        /// </summary>
        public static string Read(int userId, string key, string value = "")
        {
            using (MySqlConnection connection = Data.Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `value` FROM `user_properties` WHERE `user_id` = ?userId AND `key` = ?key";
                command.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
                command.Parameters.Add("?key", MySqlDbType.VarChar).Value = key;

                // ExecuteScalar returns null when no row matches.
                object result = command.ExecuteScalar();
                // A stored SQL NULL comes back as DBNull, not null, so it is treated like a
                // missing row.
                if (result != null && result != DBNull.Value)
                    return (string)result;

                return value;
            }
        }
    }
}
