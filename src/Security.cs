using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace Dalritor
{
    /// <summary>
    /// A right that a user group can be given; plugins declare them through "get_permissions".
    /// </summary>
    public class Permission
    {
        public string Key { get; }
        public string Name { get; }
        public string Description { get; }

        public Permission(string key, string name, string description)
        {
            Key = key;
            Name = name;
            Description = description;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Answers permission checks for the signed-in user from the permissions of the user's group.
    /// Administrators may do everything.
    /// </summary>
    public static class Security
    {
        private static User user;
        private static readonly HashSet<string> permissions = new HashSet<string>();

        public static void Initialize(User user)
        {
            Security.user = user;
            permissions.Clear();

            using (MySqlConnection connection = Data.Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText =
                    "SELECT p.`permission` FROM `user_group_permissions` p " +
                    "JOIN `users` u ON u.`user_group_id` = p.`user_group_id` WHERE u.`id` = ?userId";
                command.Parameters.Add("?userId", MySqlDbType.Int32).Value = user.Id;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        permissions.Add(reader.GetString(0));
                }
            }
        }

        public static bool HasPermission(string key)
        {
            if (user == null) return false;
            return user.Administrator || permissions.Contains(key);
        }
    }
}
