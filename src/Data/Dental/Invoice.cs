/*
 * Holds one invoice row and keeps the pending amount and paid flag in step with the amount and
 * payments. It also reads and writes the invoices table. Save inserts while the id is still 0 and
 * updates otherwise. GetByID and GetByPatient load rows joined with patients, so the display name
 * fills PatientName.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;

namespace Dalritor.Data.Dental
{
    public class Invoice
    {
        /// <summary>
        /// Zero marks an invoice that is not yet stored. Save replaces it with the generated key.
        /// </summary>
        private int id = 0;
        private int patientId = 0;
        private string patientName = "";
        private string description = "";
        private DateTime date;
        private decimal amount = 0;
        private decimal amountPaid = 0;
        private decimal amountPending = 0;
        private bool paid = false;

        public int ID { get { return id; } }
        public int PatientID { set { patientId = value; } get { return patientId; } }
        public string PatientName { set { patientName = value ?? ""; } get { return patientName; } }
        /// <summary>
        /// Pads the id to six digits, so id 42 gives F-000042. PadLeft never truncates, so id
        /// 1234567 gives F-1234567.
        /// </summary>
        public string Number { get { return "F-" + id.ToString().PadLeft(6, '0'); } }
        public string Description { set { description = value ?? ""; } get { return description; } }
        public DateTime Date { set { date = value; } get { return date; } }
        public decimal Amount { 
            // Both setters recompute the derived fields. An amount of 100 with 40 paid leaves 60
            // pending and Paid false. Paying 120 leaves -20 pending and Paid true.
            set 
            {
                amount = value;
                amountPending = amount - amountPaid;
                paid = (amountPaid >= amount);
            } 
            get { 
                return amount; 
            } 
        }
        public decimal AmountPaid
        {
            set
            {
                amountPaid = value;
                amountPending = amount - amountPaid;
                paid = (amountPaid >= amount);
            }
            get
            {
                return amountPaid;
            }
        }
        public decimal AmountPending { get { return amountPending; } }
        public bool Paid { get { return paid; } }

        /// <summary>
        /// A new invoice is dated today, and every other field keeps its default until it is set.
        /// </summary>
        public Invoice()
        {
            date = DateTime.Today;
        }

        /// <summary>
        /// The paid amount is derived as amount minus amount_pending rather than read from a
        /// column. The paid flag is taken as stored, not recomputed.
        /// </summary>
        internal Invoice(MySqlDataReader reader)
        {
            id = (int) reader["id"];
            patientId = (int) reader["patient_id"];
            patientName = (string) reader["patient_name"];
            description = (string) reader["description"];
            date = (DateTime) reader["date"];
            amount = (decimal) reader["amount"];
            amountPending = (decimal)reader["amount_pending"];
            amountPaid = amount - amountPending;
            paid = (bool) reader["paid"];
        }

        /// <summary>
        /// All shared parameters are bound before the statement is chosen. The patient name is not
        /// written, since it is only read through the join.
        /// </summary>
        public void Save()
        {
            using MySqlConnection conn = Database.Connection;
            using MySqlCommand cmd = conn.CreateCommand();

            cmd.Parameters.Add("?patient_id", MySqlDbType.Int32).Value = patientId;
            cmd.Parameters.Add("?description", MySqlDbType.VarChar, 255).Value = description;
            cmd.Parameters.Add("?date", MySqlDbType.Date).Value = date;
            cmd.Parameters.Add("?amount", MySqlDbType.Decimal).Value = amount;
            cmd.Parameters.Add("?amount_pending", MySqlDbType.Decimal).Value = amountPending;
            cmd.Parameters.Add("?amount_paid", MySqlDbType.Decimal).Value = amountPaid;
            cmd.Parameters.Add("?paid", MySqlDbType.Bit).Value = paid;

            if (id == 0)
            {
                cmd.CommandText = "INSERT INTO invoices (patient_id, description, date, amount, amount_pending, amount_paid, paid) VALUES (?patient_id, ?description, ?date, ?amount, ?amount_pending, ?amount_paid, ?paid)";
                cmd.ExecuteNonQuery();
                // Storing the new key makes a second Save on the same object run the UPDATE branch
                // instead of inserting again.
                id = (int)cmd.LastInsertedId;
            }
            else
            {
                cmd.CommandText = "UPDATE invoices SET patient_id = ?patient_id, description = ?description, date = ?date, amount = ?amount, amount_pending = ?amount_pending, amount_paid = ?amount_paid, paid = ?paid WHERE id = ?id";
                // Only the UPDATE statement needs ?id, so it is bound here.
                cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = id;
                cmd.ExecuteNonQuery();
            }
        }

        public static Invoice? GetByID(int id)
        {
            using MySqlConnection conn = Database.Connection;
            using MySqlCommand cmd = conn.CreateCommand();

            cmd.CommandText = "SELECT i.*, p.display_name AS patient_name FROM invoices i JOIN patients p ON p.id = i.patient_id WHERE i.id = ?id";
            cmd.Parameters.Add("?id", MySqlDbType.Int32).Value = id;

            using MySqlDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
                return new Invoice(reader);
            // Null is returned when no invoice has that id, or when the invoice's patient row is
            // missing because of the join.
            return null;
        }

        public static List<Invoice> GetByPatient(int patientId)
        {
            List<Invoice> invoices = new List<Invoice>();

            using MySqlConnection conn = Database.Connection;
            using MySqlCommand cmd = conn.CreateCommand();

            cmd.CommandText = "SELECT i.*, p.display_name AS patient_name FROM invoices i JOIN patients p ON p.id = i.patient_id WHERE i.patient_id = ?patient_id";
            cmd.Parameters.Add("?patient_id", MySqlDbType.Int32).Value = patientId;

            using MySqlDataReader reader = cmd.ExecuteReader();
            // An empty list is returned when the patient has no invoices, and the query sets no
            // order.
            while (reader.Read())
                invoices.Add(new Invoice(reader));

            return invoices;
        }
    }
}
