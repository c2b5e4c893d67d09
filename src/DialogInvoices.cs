/*
 * Shows one patient's invoices in a grid and lets the user open, pay, credit or print the selected
 * one. Assigning PatientId loads the patient's name and birth date into the header labels and
 * fills invoicesDataTable, which the binding source filters to status 0 rows unless the show-all
 * box is ticked. The grid, buttons and context menu all act on the first selected row's
 * DataRowView. After a details or payment dialog returns OK, that one row is re-read from the
 * database in place instead of reloading the whole table. CellFormatting turns the raw columns
 * into invoice numbers, currency text, colours and strike-through.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dalritor.Data;
using Dalritor.Theme;

namespace Dalritor
{
    public partial class DialogInvoices : FormBaseEx
    {
        /// <summary>
        /// Holds the rows for the patient last loaded; it is replaced on each load and becomes the
        /// binding source's data, so edits made through the grid's DataRowViews land here.
        /// </summary>
        private DataTable invoicesDataTable;
        /// <summary>
        /// Zero until a load starts, and set back to zero by LoadInvoices when the invoice query
        /// fails.
        /// </summary>
        private int patientId;
        /// <summary>
        /// Created on first use by GetStrikeoutFont and reused for every strike-through cell after
        /// that.
        /// </summary>
        private Font strikeOutFont;

        public DialogInvoices()
        {
            // The lines below change what the designer set, so they must run after
            // InitializeComponent. The form becomes resizable with a maximize box and cannot
            // shrink below 820 by 530.
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;
            MinimumSize = new Size(820, 530);
            // Anchoring left and bottom keeps the check box in the lower-left corner when the form
            // is resized.
            showAllCheckBox.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            ModernizeUi();
        }

        /// <summary>
        /// Restyles controls created by InitializeComponent: drops the form and button icons, hides
        /// the picture box, sets the header fonts and colours, and turns both buttons into pill
        /// buttons.
        /// </summary>
        private void ModernizeUi()
        {
            Image = null;

            genderPictureBox.Visible = false;
            displayNameLabel.Font = new Font("Segoe UI Semibold", 10.5F, FontStyle.Regular);
            dateOfBirthLabel.ForeColor = ThemeManager.InkSoft;

            paymentButton.Image = null;
            closeButton.Image = null;
            DialogChrome.Pillify(paymentButton, true, "financial");
            DialogChrome.Pillify(closeButton, false);

            // Right-align the money columns and use a fixed-width bold font
            // for the invoice numbers.
            DataGridViewColumn[] money = { amountTextBoxColumn, paidTextBoxColumn, pendingTextBoxColumn };
            // The header cells get the same right alignment as the data cells so each title lines
            // up with its figures.
            foreach (DataGridViewColumn c in money)
            {
                c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                c.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            // "d" is the standard short-date format, so dates follow the current culture.
            dateTextBoxColumn.DefaultCellStyle.Format = "d";
            invoiceTextBoxColumn.DefaultCellStyle.Font = new Font("Consolas", 9F, FontStyle.Bold);

            // Hooked up here rather than in the designer; it draws after the grid has painted
            // itself.
            invoicesDataGridView.Paint += invoicesDataGridView_PaintEmptyState;
        }

        /// <summary>
        /// Rows.Count covers only rows that pass the filter. If every invoice is paid or credited
        /// and show-all is off, the grid shows this text even though the table has rows.
        /// </summary>
        private void invoicesDataGridView_PaintEmptyState(object sender, PaintEventArgs e)
        {
            if (invoicesDataGridView.Rows.Count == 0)
            {
                TextRenderer.DrawText(e.Graphics, "No invoices to display.",
                    invoicesDataGridView.Font, invoicesDataGridView.ClientRectangle,
                    ThemeManager.InkSoft,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        /// <summary>
        /// The getter returns the field that LoadInvoices set. The setter does not store the value
        /// itself; it only calls LoadInvoices when the id differs.
        /// </summary>
        public int PatientId
        {
            get
            {
                return patientId;
            }
            set
            {
                if (value != patientId)
                {
                    LoadInvoices(value);
                }
            }
        }

        /// <summary>
        /// Clears both labels first, so a patient that is not found, or any exception caught by the
        /// caller, leaves them blank rather than showing the previous patient.
        /// </summary>
        private void LoadPatientDetails(int patientId)
        {
            displayNameLabel.Text = "";
            dateOfBirthLabel.Text = "";
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = @"SELECT 
	                `display_name`, 
	                `date_of_birth`,
	                `gender` 
                FROM `patients` 
                WHERE `id` = ?patientId";

                command.Parameters.Add("?patientId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = patientId;

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        displayNameLabel.Text = (string)reader["display_name"];

                // Skips a NULL birth date, which the reader returns as DBNull rather than a
                // DateTime, and leaves the label empty.
                if (reader["date_of_birth"] is DateTime)
                {
                    DateTime date = (DateTime)reader["date_of_birth"];
                    dateOfBirthLabel.Text = date.ToShortDateString();
                }

                    }
                }
            }
        }

        private void LoadInvoices(int patientId)
        {
            // The field is set before the query runs and is reset to 0 if the invoice query fails,
            // so assigning the same id again retries. The field starts at 0,
            // so assigning 0 to a new dialog loads nothing.
            if (this.patientId == patientId)
            {
                return;
            }

            this.patientId = patientId;

            // Header details are optional. Any error here, including a failed cast of
            // display_name, is swallowed so the invoice list still loads.
            try
            {
                LoadPatientDetails(patientId);
            }
            catch (Exception)
            {
            }

            invoicesDataTable = new DataTable();

            // The columns are declared with fixed types before Load runs. DataTable.Load fills
            // them by name, and the casts in the handlers below, such as (int) on status and
            // (decimal) on the amounts, rely on these types.
            invoicesDataTable.Columns.Add("id", typeof(int));
            invoicesDataTable.Columns.Add("description", typeof(string));
            invoicesDataTable.Columns.Add("date", typeof(DateTime));
            invoicesDataTable.Columns.Add("due_date", typeof(DateTime));
            invoicesDataTable.Columns.Add("amount", typeof(decimal));
            invoicesDataTable.Columns.Add("amount_pending", typeof(decimal));
            invoicesDataTable.Columns.Add("amount_paid", typeof(decimal));
            invoicesDataTable.Columns.Add("paid", typeof(bool));
            invoicesDataTable.Columns.Add("status", typeof(int));

            // Turns off notifications, index upkeep and constraint checks while Load fills the
            // table. EndLoadData below turns them back on.
            invoicesDataTable.BeginLoadData();

            try
            {
                using (var connection = Database.Connection)
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = @"SELECT 
                        `id`,
                        `description`,
                        `date`,
                        `due_date`,
                        `amount`,
                        `amount_pending`,
                        `amount_paid`,
                        `paid`,
                        `status`
                    FROM `invoices`
                    WHERE `patient_id` = ?patientId";

                    command.Parameters.Add("?patientId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = patientId;

                    using (var reader = command.ExecuteReader())
                    {
                        invoicesDataTable.Load(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                this.patientId = 0;
                // Reports the failure with the dialog's own title as the caption.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // This runs even when the query failed, because the catch above handles the error.
            // The grid then binds to an empty table and shows the empty-state text.
            invoicesDataTable.EndLoadData();

            // Setting DataSource rebinds the grid, and the binding source keeps its current
            // filter, so the show-all box setting carries over to the new table.
            invoicesBindingSource.DataSource = invoicesDataTable;
        }

        /// <summary>
        /// A right-click on a row header or cell first selects the row under the pointer, unless it
        /// is already selected. The menu actions read SelectedRows[0], so this makes them act on
        /// the clicked row; clicks on the column header (RowIndex -1) are ignored.
        /// </summary>
        private void invoicesDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 && e.Button == MouseButtons.Right)
            {
                if (!invoicesDataGridView.Rows[e.RowIndex].Selected)
                {
                    invoicesDataGridView.ClearSelection();
                    invoicesDataGridView.Rows[e.RowIndex].Selected = true;
                }

                invoiceContextMenuStrip.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Same selection step as the right-click handler, then opens the details for that row. The
        /// DataGridViewCellMouseEventArgs is passed on as plain EventArgs.
        /// </summary>
        private void invoicesDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 && e.Button == MouseButtons.Left)
            {
                if (!invoicesDataGridView.Rows[e.RowIndex].Selected)
                {
                    invoicesDataGridView.ClearSelection();
                    invoicesDataGridView.Rows[e.RowIndex].Selected = true;
                }

                detailsToolStripMenuItem_Click(sender, e);
            }
        }

        /// <summary>
        /// Re-reads one invoice and copies every column except id into the bound row. If no row
        /// comes back, the row stays as it was.
        /// </summary>
        private void UpdateInvoiceDetails(int invoiceId, DataRowView dataRowView)
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = @"SELECT 
	                `description`, 
	                `date`,
                    `due_date`,
                    `amount`,
                    `amount_pending`,
                    `amount_paid`,
                    `paid`,
                    `status`
                FROM `invoices` 
                WHERE `id` = ?invoiceId";

                command.Parameters.Add("?invoiceId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = invoiceId;

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // BeginEdit and EndEdit commit all eight values as one change. On commit
                        // the filtered view re-evaluates "status = 0", so a row that has become
                        // paid or credited drops out of the grid unless show-all is on.
                        dataRowView.BeginEdit();
                        dataRowView["description"] = reader["description"];
                        dataRowView["date"] = reader["date"];
                        dataRowView["due_date"] = reader["due_date"];
                        dataRowView["amount"] = reader["amount"];
                        dataRowView["amount_pending"] = reader["amount_pending"];
                        dataRowView["amount_paid"] = reader["amount_paid"];
                        dataRowView["paid"] = reader["paid"];
                        dataRowView["status"] = reader["status"];
                        dataRowView.EndEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the invoice dialog for the selected row. The row is refreshed only when that
        /// dialog returns OK, and the refresh uses the same DataRowView that was captured before it
        /// opened.
        /// </summary>
        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (invoicesDataGridView.SelectedRows.Count > 0)
            {
                DataRowView dataRowView = invoicesDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

                if (dataRowView != null)
                {
                    int invoiceId = (int)dataRowView["id"];

                    using (DialogInvoice dialogInvoice = new DialogInvoice(invoiceId))
                    {
                        if (dialogInvoice.ShowDialog(this) == DialogResult.OK)
                        {
                            UpdateInvoiceDetails(invoiceId, dataRowView);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The button is disabled first and turned back on only when a bound row with status 0 is
        /// selected, so an empty selection leaves it off.
        /// </summary>
        private void invoicesDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            paymentButton.Enabled = false;

            if (invoicesDataGridView.SelectedRows.Count > 0)
            {
                DataRowView dataRowView = invoicesDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

                if (dataRowView != null)
                {
                    if ((int)dataRowView["status"] == 0)
                    {
                        paymentButton.Enabled = true;
                    }
                }
            }
        }

        private void paymentButton_Click(object sender, EventArgs e)
        {
            if (invoicesDataGridView.SelectedRows.Count > 0)
            {
                DataRowView dataRowView = invoicesDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

                if (dataRowView != null)
                {

                    int invoiceId = (int)dataRowView["id"];

                    // Rows with id 0 are skipped before the payment dialog is opened.
                    if (invoiceId == 0)
                    {
                        return;
                    }

                    using (DialogInvoicePayment dialogInvoicePayment = new DialogInvoicePayment())
                    {
                        dialogInvoicePayment.InvoiceId = invoiceId;

                        if (dialogInvoicePayment.ShowDialog(this) == DialogResult.OK)
                        {
                            // The payment is recorded with the dialog's amount and description for
                            // the current PatientId. The row is then re-read so its paid, pending
                            // and status columns show the new figures.
                            InvoiceHelper.ProcessPayment(PatientId, invoiceId, dialogInvoicePayment.Amount, dialogInvoicePayment.Description);

                            UpdateInvoiceDetails(invoiceId, dataRowView);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Unticked shows only status 0 rows, which matches the filter the designer sets at
        /// startup; ticked removes the filter and shows every invoice.
        /// </summary>
        private void showAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (showAllCheckBox.Checked)
            {
                invoicesBindingSource.RemoveFilter();
            }
            else
            {
                invoicesBindingSource.Filter = "status = 0";
            }
        }

        /// <summary>
        /// Only changes the displayed value and style; the bound data stays numeric. For example,
        /// id 42 becomes "F-00000042", because D8 pads the number to eight digits.
        /// </summary>
        private void invoicesDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }

            DataRowView dataRowView = invoicesDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;

            if (dataRowView == null)
            {
                return;
            }

            if (e.ColumnIndex == invoiceTextBoxColumn.Index)
            {
                // invoice number
                e.Value = "F-" + ((int)dataRowView["id"]).ToString("D8");
            }
            else if (e.ColumnIndex == amountTextBoxColumn.Index)
            {
                // amount
                e.Value = Currency.ToString((decimal)dataRowView["amount"]);
            }
            else if (e.ColumnIndex == paidTextBoxColumn.Index)
            {
                // paid amount
                decimal amount_paid = (decimal)dataRowView["amount_paid"];

                e.Value = Currency.ToString(amount_paid);

                // A paid amount of zero is never struck through, even on a credited invoice.
                if (amount_paid > 0)
                {
                    if ((int)dataRowView["status"] == 2)
                    {
                        // strikeout when credited
                        e.CellStyle.Font = GetStrikeoutFont(e.CellStyle.Font);
                    }
                }
            }
            else if (e.ColumnIndex == pendingTextBoxColumn.Index)
            {
                // pending amount
                e.Value = Currency.ToString((decimal)dataRowView["amount_pending"]);

                // Status 2 takes priority: a credited invoice's pending amount is struck through
                // in the normal colour and is not shown in Ember.
                if ((int)dataRowView["status"] == 2)
                {
                    // strikeout when credited
                    e.CellStyle.Font = GetStrikeoutFont(e.CellStyle.Font);
                }
                else if ((decimal)dataRowView["amount_pending"] > 0)
                {
                    e.CellStyle.ForeColor = ThemeManager.Ember;
                }
            }
            else if (e.ColumnIndex == statusTextBoxColumn.Index)
            {
                // status
                int color = (int)dataRowView["status"];

                // Status 0 shows as partially paid when any amount has been paid, otherwise as not
                // paid; both use Ember. Status 1 is paid (Petrol) and 2 is credited (InkSoft). Any
                // other value keeps its raw number and default colour.
                switch (color)
                {
                    case 0:
                        if ((decimal)dataRowView["amount_paid"] > 0)
                        {
                            e.Value = Strings.invoice_status_partially_paid;
                        }
                        else
                        {
                            e.Value = Strings.invoice_status_not_paid;
                        }
                        e.CellStyle.ForeColor = ThemeManager.Ember;
                        break;
                    case 1:
                        e.Value = Strings.invoice_status_paid;
                        e.CellStyle.ForeColor = ThemeManager.Petrol;
                        break;
                    case 2:
                        e.Value = Strings.invoice_status_credited;
                        e.CellStyle.ForeColor = ThemeManager.InkSoft;
                        break;
                }
            }
        }

        /// <summary>
        /// Built from the first base font passed in. Later calls return that same font whatever
        /// base they pass, so every struck-through cell uses the first cell's family and size.
        /// </summary>
        private Font GetStrikeoutFont(Font baseFont)
        {
            if (strikeOutFont == null)
            {
                strikeOutFont = new Font(baseFont, FontStyle.Strikeout);
            }
            return strikeOutFont;
        }

        /// <summary>
        /// Printing only needs the invoice id; the grid's row is left as it is.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (invoicesDataGridView.SelectedRows.Count > 0)
            {
                DataRowView dataRowView = invoicesDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

                if (dataRowView != null)
                {
                    int invoiceId = (int)dataRowView["id"];

                    if (invoiceId != 0)
                    {
                        PrintHelper.PrintInvoice(invoiceId);
                    }
                }
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void paymentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shares the button's path, including its id 0 check and the row refresh afterwards.
            paymentButton_Click(sender, e);
        }

        private void creditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (invoicesDataGridView.SelectedRows.Count > 0)
            {
                DataRowView dataRowView = invoicesDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

                if (dataRowView != null)
                {
                    int invoiceId = (int)dataRowView["id"];

                    if (invoiceId != 0)
                    {
                        // Only the status in the local row changes, to 2; the amount columns are
                        // not re-read. With the default filter the row then leaves the grid.
                        if (InvoiceHelper.Credit(invoiceId))
                        {
                            dataRowView.BeginEdit();
                            dataRowView["status"] = 2;
                            dataRowView.EndEdit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Credit and payment are offered only for status 0 invoices. The right-click handler
        /// selects the row before showing the menu, so this check reads the row that was clicked.
        /// </summary>
        private void invoiceContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (invoicesDataGridView.SelectedRows.Count > 0)
            {
                DataRowView dataRowView = invoicesDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

                if (dataRowView != null)
                {
                    int invoiceStatus = (int)dataRowView["status"];
                    creditToolStripMenuItem.Enabled = (invoiceStatus == 0);
                    paymentToolStripMenuItem.Enabled = (invoiceStatus == 0);
                }
            }
        }
    }
}
