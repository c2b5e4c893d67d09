/*
 * Inserts one communication record for a patient under the signed-in user's id and returns the new
 * row's id.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor
{
	public static class CommunicationFactory
	{
		public static int Create(int patientId, string type, string description, string content)
		{
			// The description is cut to 255 characters before the insert. A null description
			// throws here.
			description = description.Length > 255
				? description.Substring(0, 255)
				: description;

			using (var connection = Database.Connection)
			using (var command = connection.CreateCommand())
			{
				// The meta column is written as an empty string, and date_added takes the database
				// server's clock, not the client's.
				command.CommandText =
					"INSERT INTO `communication` (`user_id`, `patient_id`, `type`, `description`, `content`, " +
					"`meta`, `date_added`) VALUES (?userId, ?patientId, ?type, ?description, ?content, " +
					"'', NOW())";

				command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
				command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
				command.Parameters.Add("?type", MySqlDbType.VarChar).Value = type;
				command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
				command.Parameters.Add("?content", MySqlDbType.LongText).Value = content;

				command.ExecuteNonQuery();

				// LastInsertedId is the auto-increment key produced by this insert on this
				// connection.
				return System.Convert.ToInt32(command.LastInsertedId);
			}
		}
	}
}
