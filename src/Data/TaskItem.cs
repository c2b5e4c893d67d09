/*
 * Represents a task tied to a patient and assigned to a user, a user group or neither, and maps it
 * to the tasks table. Save picks Insert or Update depending on whether Id is zero, and both bind
 * nullable fields through DbValue so that missing values become SQL NULL. Search builds a WHERE
 * clause from optional filters, joins in patient, assignee and appointment-category details, and
 * streams the rows lazily through FromReader. Delete and Close work directly on a task id, and
 * Close sets status to 1.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace Dalritor.Data
{
    public class TaskItem
    {
        public int Id;
        public int? UserId;
        public int? UserGroupId;
        public int PatientId;
        public string Description;
        public int Status;
        public DateTime DateAdded;
        public string PatientDisplayName;
        public int? PatientGender;
        public DateTime? PatientDateOfBirth;
        public string AssignedTo;
        public int? AppointmentCategoryId;
        public int? Duration;
        public string AppointmentCategory;

        /// <summary>
        /// Used on Search rows, which carry the joined columns. Nullable values use 'as', so NULL
        /// gives null, while id, patient_id, description and date_added are cast directly and must
        /// be present; status goes through Convert.ToInt32, so any numeric column type is accepted.
        /// </summary>
        static TaskItem FromReader(MySqlDataReader dataReader)
        {
            return new TaskItem
            {
                Id = (int)dataReader["id"],
                UserId = dataReader["user_id"] as int?,
                UserGroupId = dataReader["user_group_id"] as int?,
                PatientId = (int)dataReader["patient_id"],
                Description = (string)dataReader["description"],
                Status = System.Convert.ToInt32(dataReader["status"]),
                DateAdded = (DateTime)dataReader["date_added"],
                PatientDisplayName = dataReader["display_name"] as string,
                PatientGender = dataReader["gender"] as int?,
                PatientDateOfBirth = dataReader["date_of_birth"] as DateTime?,
                AssignedTo = dataReader["assigned_to"] as string,
                AppointmentCategoryId = dataReader["appointment_category_id"] as int?,
                Duration = dataReader["duration"] as int?,
                AppointmentCategory = dataReader["appointment_category_description"] as string
            };
        }

        public static int Insert(TaskItem taskItem)
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "INSERT INTO tasks (user_id, user_group_id, patient_id, description, status, appointment_category_id, duration) VALUES (?user_id, ?user_group_id, ?patient_id, ?description, ?status, ?appointment_category_id, ?duration)";
                command.Parameters.AddWithValue("user_id", DbValue(taskItem.UserId));
                command.Parameters.AddWithValue("user_group_id", DbValue(taskItem.UserGroupId));
                command.Parameters.AddWithValue("patient_id", taskItem.PatientId);
                // A null Description is stored as an empty string, in Update as well.
                command.Parameters.AddWithValue("description", taskItem.Description ?? "");
                command.Parameters.AddWithValue("status", taskItem.Status);
                command.Parameters.AddWithValue("appointment_category_id", DbValue(taskItem.AppointmentCategoryId));
                command.Parameters.AddWithValue("duration", DbValue(taskItem.Duration));
                command.ExecuteNonQuery();
                // Writes the generated key back into the object that was passed in, so a later
                // Save on it updates the row instead of inserting a second one.
                taskItem.Id = (int)command.LastInsertedId;
            }

            return taskItem.Id;
        }

        /// <summary>
        /// Turns an empty nullable into DBNull.Value so the column is written as SQL NULL; a null
        /// Duration binds NULL, while a Duration of 30 binds 30.
        /// </summary>
        static object DbValue<T>(T? value) where T : struct
        {
            return value.HasValue ? (object)value.Value : System.DBNull.Value;
        }

        public static void Update(TaskItem taskItem)
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                // Every listed column is overwritten from the object, so a field left unset there
                // replaces the stored value; date_added is not part of the update.
                command.CommandText = "UPDATE tasks SET user_id = ?user_id, user_group_id = ?user_group_id, patient_id = ?patient_id, description = ?description, status = ?status, appointment_category_id = ?appointment_category_id, duration = ?duration  WHERE id = ?id";
                command.Parameters.AddWithValue("user_id", DbValue(taskItem.UserId));
                command.Parameters.AddWithValue("user_group_id", DbValue(taskItem.UserGroupId));
                command.Parameters.AddWithValue("patient_id", taskItem.PatientId);
                command.Parameters.AddWithValue("description", taskItem.Description ?? "");
                command.Parameters.AddWithValue("status", taskItem.Status);
                command.Parameters.AddWithValue("id", taskItem.Id);
                command.Parameters.AddWithValue("appointment_category_id", DbValue(taskItem.AppointmentCategoryId));
                command.Parameters.AddWithValue("duration", DbValue(taskItem.Duration));
                command.ExecuteNonQuery();
            }
        }

        public void Save()
        {
            if (Id == 0)
            {
                Insert(this);
            }
            else
            {
                Update(this);
            }
        }

        /// <summary>
        /// Gets all tasks for the specified search criteria
        /// </summary>
        public static IEnumerable<TaskItem> Search(List<long> userIds, List<long> userGroupIds, string description, List<int> statusCodes)
        {
            // Each active filter adds one condition, and the conditions are joined with AND below.
            List<string> restrictions = new List<string>();

            // A null or empty id list adds no filter at all. The ids go into the SQL as number
            // text via string.Join, so [3, 7] gives t.user_id IN (3, 7).
            if (userIds != null && userIds.Count > 0)
            {
                restrictions.Add("t.user_id IN (" + string.Join(", ", userIds) + ")");
            }

            if (userGroupIds != null && userGroupIds.Count > 0)
            {
                restrictions.Add("t.user_group_id IN (" + string.Join(", ", userGroupIds) + ")");
            }

            // Trim is called on description, so it must not be null; text that is empty or only
            // whitespace adds no text filter.
            description = description.Trim();
            if (description.Length > 0)
            {
                restrictions.Add("t.description LIKE ?description");
            }

            // The status condition is always added, so statusCodes must be non-null and non-empty
            // for the IN list to be valid SQL; [0] gives status IN (0).
            restrictions.Add("status IN (" + string.Join(", ", statusCodes) + ")");

            // Left joins keep tasks whose patient, user, group or category row is missing, and
            // assigned_to falls back from the user name to the group description and then to an
            // empty string.
            string query = "SELECT t.*, " +
                        "pat.display_name, pat.gender, pat.date_of_birth, " +
                        "COALESCE(u.name, ug.description, '') AS assigned_to, ac.description AS appointment_category_description, t.duration " +
                        "FROM tasks t " +
                        "LEFT JOIN patients pat ON t.patient_id = pat.id " +
                        "LEFT JOIN users u ON t.user_id = u.id " +
                        "LEFT JOIN user_groups ug ON t.user_group_id = ug.id " +
                        "LEFT JOIN appointment_categories ac ON t.appointment_category_id = ac.id " +
                        "WHERE " + string.Join(" AND ", restrictions) + " " +
                        "ORDER BY date_added";
            
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = query;

                if (description.Length > 0)
                {
                    // The trimmed text is wrapped in % wildcards so it matches anywhere in the
                    // description; "xray" becomes "%xray%".
                    command.Parameters.AddWithValue("description", "%" + description + "%");
                }

                // Because Search is an iterator, the query runs only when enumeration starts, and
                // the connection stays open until enumeration ends or the enumerator is disposed.
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                        yield return FromReader(dataReader);
                }
            }
        }

        public static void Delete(long taskId)
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM tasks WHERE id = " + taskId;
                command.ExecuteNonQuery();
            }
        }

        public static void Close(long taskId)
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                // Only the status column changes; the other columns of the task are left as they
                // are.
                command.CommandText = "UPDATE tasks SET status = 1 WHERE id = " + taskId;
                command.ExecuteNonQuery();
            }
        }
    }

}
