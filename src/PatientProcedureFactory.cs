/*
 * Static helpers for booking. ResolveProcedureId turns a price-list code into a procedure id.
 * CreatePatientProcedure inserts a patient_procedures row for the signed-in user and derives its
 * status, dates and totals from its arguments. Each call opens its own connection, and no
 * transaction joins them.
 */
using System;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor
{
	/// <summary>
	/// Books catalogue procedures on a patient: looks a code up in a price list and writes the
	/// patient_procedures row with its totals.
	/// </summary>
	public static class PatientProcedureFactory
	{
		/// <summary>
		/// Returns the id of the active procedure with this code in the price list, or 0.
		/// </summary>
		public static int ResolveProcedureId(int procedureListId, string code)
		{
			using (MySqlConnection connection = Database.Connection)
			using (MySqlCommand command = connection.CreateCommand())
			{
				// ORDER BY id LIMIT 1 picks the lowest id when a code appears more than once among
				// the list's active procedures.
				command.CommandText = "SELECT `id` FROM `procedures` WHERE `procedure_list_id` = ?procedureListId AND `code` = ?code AND `active` = 1 ORDER BY `id` LIMIT 1";
				command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;
				command.Parameters.Add("?code", MySqlDbType.VarChar).Value = code;
				object id = command.ExecuteScalar();
				// ExecuteScalar gives null when no row matches, and DBNull is checked as well;
				// both map to 0, so 0 means not found.
				return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
			}
		}

		/// <summary>
		/// Books the procedure on the signed-in user. Outside a treatment plan it is booked as
		/// performed today; inside one it stays open (planned). Historical entries are flagged
		/// as history. Returns the new patient_procedures id.
		/// </summary>
		public static int CreatePatientProcedure(int patientId, int? planId, bool historical, int procedureId, string code, string description, int? element, int elementFlags, string elementColors, string elementOverrides, decimal price, int quantity, int? materialId, int? anesthesiaId, string color, int carpules, string surfaces, int jaw)
		{
			// A plan id decides status and performed date: with a plan the row gets status 0 and
			// no performed date, without one it gets status 1 and today.
			bool planned = planId != null;
			using (MySqlConnection connection = Database.Connection)
			using (MySqlCommand command = connection.CreateCommand())
			{
				// price is bound to both price and price_total, and total_price is computed in SQL
				// as price * quantity; for example price 45.50 and quantity 2 store 45.50, 45.50
				// and 91.00.
				command.CommandText = "INSERT INTO `patient_procedures` (`patient_id`, `user_id`, `patient_treatment_plan_id`, `procedure_id`, `material_id`, `anesthesia_id`, `element`, `jaw`, `surfaces`, `description`, `color`, `price`, `price_total`, `quantity`, `total_price`, `status`, `date_added`, `date_performed`, `element_colors`, `element_flags`, `element_overrides`, `history`) " +
					"VALUES (?patientId, ?userId, ?planId, ?procedureId, ?materialId, ?anesthesiaId, ?element, ?jaw, ?surfaces, ?description, ?color, ?price, ?price, ?quantity, ?price * ?quantity, ?status, ?dateAdded, ?datePerformed, ?elementColors, ?elementFlags, ?elementOverrides, ?history)";
				command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
				// The booking user is always Program.User; it is not a parameter.
				command.Parameters.Add("?userId", MySqlDbType.Int32).Value = Program.User.Id;
				command.Parameters.Add("?planId", MySqlDbType.Int32).Value = planId != null ? (object)planId : DBNull.Value;
				command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = procedureId;
				command.Parameters.Add("?materialId", MySqlDbType.Int32).Value = materialId != null ? (object)materialId : DBNull.Value;
				command.Parameters.Add("?anesthesiaId", MySqlDbType.Int32).Value = anesthesiaId != null ? (object)anesthesiaId : DBNull.Value;
				// A null, zero or negative element is stored as NULL; for example element 0 writes
				// NULL and element 11 writes 11.
				command.Parameters.Add("?element", MySqlDbType.Int32).Value = element != null && element > 0 ? (object)element : DBNull.Value;
				command.Parameters.Add("?jaw", MySqlDbType.Int32).Value = jaw;
				// Null surfaces, color and element strings are stored as empty strings, but
				// description is passed as given.
				command.Parameters.Add("?surfaces", MySqlDbType.VarChar).Value = surfaces ?? "";
				command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
				command.Parameters.Add("?color", MySqlDbType.VarChar).Value = color ?? "";
				command.Parameters.Add("?price", MySqlDbType.Decimal).Value = price;
				command.Parameters.Add("?quantity", MySqlDbType.Int32).Value = quantity;
				command.Parameters.Add("?status", MySqlDbType.Int32).Value = planned ? 0 : 1;
				// Both dates use DateTime.Today, the local date without time.
				command.Parameters.Add("?dateAdded", MySqlDbType.Date).Value = DateTime.Today;
				command.Parameters.Add("?datePerformed", MySqlDbType.Date).Value = planned ? (object)DBNull.Value : DateTime.Today;
				command.Parameters.Add("?elementColors", MySqlDbType.VarChar).Value = elementColors ?? "";
				command.Parameters.Add("?elementFlags", MySqlDbType.Int32).Value = elementFlags;
				command.Parameters.Add("?elementOverrides", MySqlDbType.VarChar).Value = elementOverrides ?? "";
				// historical only sets the history flag; it changes neither status nor dates, so a
				// historical entry outside a plan is still dated today.
				command.Parameters.Add("?history", MySqlDbType.Bit).Value = historical;
				command.ExecuteNonQuery();
				// LastInsertedId is the auto-increment id of this insert, read from the same
				// command before the connection is disposed.
				return (int)command.LastInsertedId;
			}
		}
	}
}
