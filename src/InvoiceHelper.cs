/*
 * Records patient payments, credits invoices and turns performed procedures into invoices, all
 * through direct SQL on the MySQL tables for invoices, transactions and patient_procedures. Each
 * public method opens its own connection from Database.Connection and reads the current invoice or
 * procedure rows before writing. ProcessPayment caps a payment at the invoice's open balance and
 * books any excess as a separate credit row. Credit and BillProcedures ask the user through
 * message boxes before changing anything. CreateInvoice selects and updates procedures with the
 * same filter clause, so only rows that were billable when summed get linked to the new invoice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor
{
    static class InvoiceHelper
    {
        /// <summary>
        /// Returns the id of the transaction row booked against the invoice, or 0 when the amount
        /// is zero or the invoice does not exist.
        /// </summary>
        public static int ProcessPayment(int patientId, int invoiceId, decimal amount, string description)
        {
            // A zero payment returns before any connection is opened.
            if (amount == 0) return 0;

            int id = 0;

            using (var connection = Database.Connection)
            {
                using (var transaction = connection.BeginTransaction())
                {
                    int    status      = 0;
                    decimal invoiceAmount = 0;
                    decimal amountPaid   = 0;

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT `amount`, `amount_paid`, `status` FROM invoices WHERE id = ?invoiceId";

                        command.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;

                        using (var reader = command.ExecuteReader())
                        {
                            // An unknown invoice id returns 0 before anything is written or
                            // committed.
                            if (!reader.Read()) return 0;

                            invoiceAmount = (decimal)reader["amount"];
                            amountPaid    = (decimal)reader["amount_paid"];
                            status        = (int)   reader["status"];
                        }
                    }

                    decimal credit = 0;

                    // Splits an overpayment: invoice 100, already paid 80, payment 50 gives
                    // remaining 20, credit 30, and only 20 is booked against the invoice.
                    if ((amountPaid + amount) > invoiceAmount)
                    {
                        decimal remaining = invoiceAmount - amountPaid;

                        credit = amount - remaining;
                        amount = remaining;
                    }

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText =
                            "INSERT INTO `transactions` " +
                                "(`patient_id`, `invoice_id`, `type`, `description`, `amount`, `date`) " +
                            "VALUES " +
                                "(?patientId, ?invoiceId, 'payment', ?description, ?amount, NOW())";

                        command.Parameters.Add("?patientId",   MySqlDbType.Int32).Value   = patientId;
                        command.Parameters.Add("?invoiceId",   MySqlDbType.Int32).Value   = invoiceId;
                        command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
                        command.Parameters.Add("?amount",      MySqlDbType.Decimal).Value = amount;

                        command.ExecuteNonQuery();

                        // This id, not the one from the credit row below, is what the method
                        // returns.
                        id = Convert.ToInt32(command.LastInsertedId);
                    }

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText =
                            "UPDATE `invoices` SET " +
                                "`amount_pending` = ?amountPending, " +
                                "`amount_paid`    = ?amountPaid, " +
                                "`paid`           = ?paid, " +
                                "`status`         = ?status " +
                            "WHERE `id` = ?invoiceId";

                        // After the cap above, amountPaidNew never exceeds invoiceAmount when the
                        // payment was split, so amount_pending reaches exactly 0 in that case.
                        decimal amountPaidNew = amountPaid + amount;

                        command.Parameters.Add("?amountPending", MySqlDbType.Decimal).Value = invoiceAmount - amountPaidNew;
                        command.Parameters.Add("?amountPaid",    MySqlDbType.Decimal).Value = amountPaidNew;
                        command.Parameters.Add("?paid",          MySqlDbType.Bit).Value     = invoiceAmount == amountPaidNew;
                        // A fully paid invoice gets status 1; otherwise the status read earlier is
                        // written back unchanged.
                        command.Parameters.Add("?status",        MySqlDbType.Int32).Value   = invoiceAmount == amountPaidNew ? 1 : status;
                        command.Parameters.Add("?invoiceId",     MySqlDbType.Int32).Value   = invoiceId;

                        command.ExecuteNonQuery();
                    }

                    // The excess is booked as a second payment row for the same patient with a
                    // NULL invoice_id, so it is tied to no invoice.
                    if (credit > 0)
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText =
                                "INSERT INTO `transactions` " +
                                    "(`patient_id`, `invoice_id`, `type`, `description`, `amount`, `date`) " +
                                "VALUES " +
                                    "(?patientId, ?invoiceId, 'payment', ?description, ?amount, NOW())";

                            command.Parameters.Add("?patientId",   MySqlDbType.Int32).Value        = patientId;
                            command.Parameters.Add("?invoiceId",   MySqlDbType.Int32).Value        = DBNull.Value;
                            command.Parameters.Add("?description", MySqlDbType.VarChar).Value      = description;
                            command.Parameters.Add("?amount",      MySqlDbType.Decimal).Value      = credit;

                            command.ExecuteNonQuery();
                        }
                    }

                    // Commits the payment row, the invoice update and any credit row together.
                    transaction.Commit();
                }
            }

            return id;
        }

        /// <summary>
        /// Credit-notes an invoice (status 2). When nothing has been paid yet
        /// the user confirms the credit; if payments exist the dialog offers a
        /// total or a partial credit.
        /// </summary>
        public static bool Credit(int invoiceId)
        {
            // Ends up holding the amount to credit: the full invoice amount, or that amount minus
            // what was already paid.
            decimal amount = 0;

            using (var connection = Database.Connection)
            {
                int patientId;

                using (var command = connection.CreateCommand())
                {
                    command.CommandText =
                        "SELECT `patient_id`, `amount`, `amount_paid` " +
                        "FROM `invoices` WHERE `id` = ?invoiceId";

                    command.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;

                    using (var reader = command.ExecuteReader())
                    {
                        if (!reader.Read()) return false;

                        patientId  = (int)     reader["patient_id"];
                        amount     = (decimal) reader["amount"];
                        decimal amountPaid = (decimal) reader["amount_paid"];

                        // Partially or fully paid invoices get a three-way choice: Cancel aborts,
                        // No credits only the unpaid part, and Yes keeps the full amount.
                        if (amountPaid > 0)
                        {
                            switch (MessageBox.Show(
                                Strings.invoice_credit_total_or_partial,
                                Strings.invoice,
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question))
                            {
                                case DialogResult.Cancel: return false;
                                // Example: invoice 100 with 40 paid and No chosen credits 60. With
                                // 100 paid, the credit becomes 0, and no credit row is written
                                // below.
                                case DialogResult.No: amount -= amountPaid; break;
                                // Yes → credit the full invoice amount
                            }
                        }
                        else if (MessageBox.Show(
                            Strings.confirm_credit_invoice,
                            Strings.invoice,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                }

                // The status change and the credit row share this transaction; the earlier read
                // and dialogs ran outside it.
                using (var transaction = connection.BeginTransaction())
                {
                    using (var update = connection.CreateCommand())
                    {
                        update.CommandText = "UPDATE `invoices` SET `status` = 2 WHERE `id` = ?invoiceId";
                        update.Transaction = transaction;
                        update.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;
                        update.ExecuteNonQuery();
                    }

                    // The invoice is marked status 2 even when the amount to credit is zero or
                    // less; only the transaction row is skipped then.
                    if (amount > 0)
                    {
                        using (var insert = connection.CreateCommand())
                        {
                            insert.CommandText =
                                "INSERT INTO `transactions` " +
                                    "(`patient_id`, `invoice_id`, `date`, `type`, `description`, `amount`) " +
                                "VALUES " +
                                    "(?patientId, ?invoiceId, ?date, ?type, ?description, ?amount)";

                            insert.Transaction = transaction;
                            insert.Parameters.Add("?patientId",   MySqlDbType.Int32).Value    = patientId;
                            insert.Parameters.Add("?invoiceId",   MySqlDbType.Int32).Value    = invoiceId;
                            insert.Parameters.Add("?date",        MySqlDbType.Date).Value     = DateTime.Today;
                            insert.Parameters.Add("?type",        MySqlDbType.VarChar).Value  = "credit";
                            // The reference pads the id to eight digits, so invoice 42 reads
                            // F-00000042.
                            insert.Parameters.Add("?description", MySqlDbType.VarChar).Value  =
                                $"{Strings.credit_note_for_invoice} {$"F-{invoiceId:D8}"}";
                            insert.Parameters.Add("?amount",      MySqlDbType.Decimal).Value  = amount;
                            insert.ExecuteNonQuery();
                        }
                    }

                    transaction.Commit();
                }
            }

            return true;
        }

        /// <summary>
        /// Asks to bill the marked procedures and puts them on a new invoice. Returns the invoice
        /// id, or 0 when nothing was billed.
        /// </summary>
        public static int BillProcedures(IWin32Window owner, int patientId, int[] patientProcedureIds)
        {
            // An empty id array skips the question and goes straight to the "nothing to bill"
            // message.
            if (patientProcedureIds.Length > 0)
            {
                string question = patientProcedureIds.Length == 1
                    ? Strings.invoice_bill_marked_procedures_one
                    : string.Format(Strings.invoice_bill_marked_procedures_plural, patientProcedureIds.Length);
                // Declining returns 0 without the information message.
                if (MessageBox.Show(owner, question, Strings.invoice, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return 0;

                int invoiceId = CreateInvoice(patientId, patientProcedureIds);
                if (invoiceId > 0)
                    return invoiceId;
            }

            // Also reached when CreateInvoice finds none of the marked procedures billable.
            MessageBox.Show(owner, Strings.invoice_no_procedures_to_bill, Strings.invoice, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return 0;
        }

        /// <summary>
        /// Puts the patient's given procedures on one new invoice. Only performed procedures
        /// (status 1) that are on no invoice or claim yet are billed; the invoice amount is the
        /// sum of their total_price and it is due after 14 days. Returns the invoice id, or 0 when
        /// none of them can be billed.
        /// </summary>
        public static int CreateInvoice(int patientId, int[] patientProcedureIds)
        {
            // Returning early also prevents an empty IN () list in the SQL built below.
            if (patientProcedureIds.Length == 0) return 0;

            var invoice = new Data.Dental.Invoice { PatientID = patientId };

            using (var connection = Database.Connection)
            {
                // Builds one placeholder per id (?id0, ?id1, …); AddIds binds values under these
                // same names.
                var names = new List<string>();
                for (int i = 0; i < patientProcedureIds.Length; i++)
                    names.Add("?id" + i);
                // This filter is reused verbatim in the SELECT and the UPDATE, so the update
                // touches only rows meeting the billable conditions: this patient, status 1, no
                // invoice, no claim.
                string billable = "`patient_id` = ?patientId AND `status` = 1 AND `invoice_id` IS NULL AND `claim_id` IS NULL AND `id` IN (" + string.Join(", ", names) + ")";

                using (var command = connection.CreateCommand())
                {
                    // One aggregate row: the number of billable rows, the sum of total_price, and
                    // their descriptions joined with ", " and cut to 255 characters.
                    command.CommandText = "SELECT COUNT(*) AS `count`, SUM(`total_price`) AS `amount`, LEFT(GROUP_CONCAT(`description` SEPARATOR ', '), 255) AS `description` FROM `patient_procedures` WHERE " + billable;
                    AddIds(command, patientId, patientProcedureIds);
                    using (var reader = command.ExecuteReader())
                    {
                        reader.Read();
                        // An aggregate query always yields one row, so Read is not checked; a
                        // count of 0 means nothing is billable and no invoice is created.
                        if (Convert.ToInt32(reader["count"]) == 0) return 0;
                        invoice.Amount = Convert.ToDecimal(reader["amount"]);
                        invoice.Description = reader["description"] as string;
                    }
                }

                // The invoice is saved before the transaction starts, so its ID exists for the
                // updates below.
                invoice.Save();

                using (var transaction = connection.BeginTransaction())
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        // Links each billable procedure to the new invoice and moves it to Closed,
                        // so a later call will not bill it again.
                        command.CommandText = "UPDATE `patient_procedures` SET `invoice_id` = ?invoiceId, `status` = ?billed WHERE " + billable;
                        AddIds(command, patientId, patientProcedureIds);
                        command.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoice.ID;
                        command.Parameters.Add("?billed", MySqlDbType.Int32).Value = (int)Data.Dental.PatientProcedureStatus.Closed;
                        command.ExecuteNonQuery();
                    }

                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        command.CommandText = "UPDATE `invoices` SET `status` = 0, `due_date` = ?dueDate WHERE `id` = ?invoiceId";
                        // Sets the due date 14 days after the invoice's Date and the status to 0.
                        command.Parameters.Add("?dueDate", MySqlDbType.Date).Value = invoice.Date.AddDays(14);
                        command.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoice.ID;
                        command.ExecuteNonQuery();
                    }

                    transaction.Commit();
                }
            }

            return invoice.ID;
        }

        /// <summary>
        /// Binds ?patientId and one ?id{i} per array element. The order and names must match those
        /// built in CreateInvoice, and this is called once per command.
        /// </summary>
        private static void AddIds(MySqlCommand command, int patientId, int[] patientProcedureIds)
        {
            command.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;
            for (int i = 0; i < patientProcedureIds.Length; i++)
                command.Parameters.Add("?id" + i, MySqlDbType.Int32).Value = patientProcedureIds[i];
        }
    }
}
