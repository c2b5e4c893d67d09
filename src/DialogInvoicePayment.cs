/*
 * Asks for the amount and description of a payment on one invoice. Setting InvoiceId loads the
 * invoice's pending amount from the database into the amount box and fills in a default
 * description. The dialog closes with OK only for an amount above zero, and the caller then reads
 * Amount and Description.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Theme;

namespace Dalritor
{
    /// <summary>
    /// Asks the amount and description of a payment on an invoice. The amount starts at what is
    /// still pending; more than that becomes patient credit in InvoiceHelper.ProcessPayment.
    /// </summary>
    public class DialogInvoicePayment : FormBase
    {
        /// <summary>
        /// The default Minimum of 0 keeps Amount from going negative. Two decimals allow cents, up
        /// to 9999999.
        /// </summary>
        private readonly NumericUpDown amountNumericUpDown = new NumericUpDown { DecimalPlaces = 2, Maximum = 9999999, Location = new Point(120, 20), Width = 140, TextAlign = HorizontalAlignment.Right };
        private readonly TextBox descriptionTextBox = new TextBox { Location = new Point(120, 56), Width = 260 };
        private readonly Button acceptButton = new Button { Text = "&OK", Location = new Point(200, 100), Size = new Size(85, 30) };
        private readonly Button cancelButton = new Button { Text = "&Cancel", Location = new Point(295, 100), Size = new Size(85, 30), DialogResult = DialogResult.Cancel };

        public DialogInvoicePayment()
        {
            Text = Strings.payment;
            ClientSize = new Size(400, 145);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = Strings.amount, Location = new Point(16, 23), AutoSize = true });
            Controls.Add(new Label { Text = Strings.description, Location = new Point(16, 59), AutoSize = true });
            Controls.AddRange(new Control[] { amountNumericUpDown, descriptionTextBox, acceptButton, cancelButton });
            ThemeManager.PrimaryButton(acceptButton);
            ThemeManager.SecondaryButton(cancelButton);
            AcceptButton = acceptButton;
            CancelButton = cancelButton;
            acceptButton.Click += (s, e) =>
            {
                // A zero payment is not booked, so the dialog only closes on an amount above zero.
                if (Amount > 0)
                    DialogResult = DialogResult.OK;
            };
        }

        /// <summary>
        /// The setter is write-only and queries the database each time it is set. Set it before
        /// showing the dialog, or the amount and description start empty.
        /// </summary>
        public int InvoiceId
        {
            set
            {
                using (var conn = Database.Connection)
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT `amount_pending` FROM `invoices` WHERE `id` = ?invoiceId";
                    cmd.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = value;
                    object pending = cmd.ExecuteScalar();
                    // With no invoice row, or a NULL pending amount, the amount box keeps its
                    // current value, 0 on a new dialog.
                    if (pending != null && pending != DBNull.Value)
                        amountNumericUpDown.Value = Math.Max(0, Convert.ToDecimal(pending));
                }
                // The id is zero-padded to eight digits: invoice 42 becomes "F-00000042", which is
                // put into the localized description text.
                descriptionTextBox.Text = string.Format(Strings.invoice_payment_description, $"F-{value:D8}");
            }
        }

        public decimal Amount => amountNumericUpDown.Value;

        public string Description => descriptionTextBox.Text;
    }
}
