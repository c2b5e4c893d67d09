/*
 * Shows invoices in a read-only grid, with a strip of total billed, paid and outstanding amounts,
 * a status filter and a provider filter. The constructor builds the designer widgets and then
 * rearranges them into three docked bands. On Load and on refresh, the invoices are queried off
 * the UI thread into a typed DataTable, and then the providers list is rebuilt. Both combo boxes
 * rebuild one BindingSource filter, and the totals follow the filtered view through ListChanged.
 * Double-clicking a row or recording a payment re-reads only that invoice's row from the database.
 */
using MySql.Data.MySqlClient;
using Dalritor.Theme.Controls;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dalritor.Theme;
using Dalritor.Data;

namespace Dalritor
{
    /// <summary>
    /// The fields listed after Dispose are the designer widgets. ModernizeUi moves them and creates
    /// the three KPI labels, so those labels exist only after the constructor has run it.
    /// </summary>
    [ToolboxItem(false)]
    public class FinancialPageInvoices : UserControl
    {
        /// <summary>
        /// Replaced by a new table on each LoadInvoices. RefreshRow edits its rows in place through
        /// the binding source's view.
        /// </summary>
        private DataTable invoicesTable;
        // KPI labels, updated whenever the view's rows change
        private Label kpiBilledValue;
        private Label kpiPaidValue;
        private Label kpiOutstandingValue;

        public FinancialPageInvoices()
        {
            InitializeComponent();
            ModernizeUi();
            AutoScroll = true;
            // Selecting the first status runs statusComboBox_SelectedIndexChanged, so the page
            // starts with the filter "status = 0", before any table is bound.
            statusComboBox.SelectedIndex = 0;
        }

        /// <summary>Rearranges the page into a KPI strip, a filter bar and
        /// a card-framed grid, reusing the designer widgets.</summary>
        private void ModernizeUi()
        {
            BackColor = ThemeManager.Paper;
            Padding = new Padding(12, 10, 12, 12);
            // Clear detaches the designer-placed controls without disposing them, so the same
            // instances can be placed again below.
            Controls.Clear();

            // KPI band: three holding-figure cards
            var kpiBand = new Panel { Dock = DockStyle.Top, Height = 96, BackColor = ThemeManager.Paper };
            kpiBilledValue = new Label();
            kpiPaidValue = new Label();
            kpiOutstandingValue = new Label();
            CardPanel cBilled = BuildKpi("Billed", kpiBilledValue, ThemeManager.Ink);
            CardPanel cPaid = BuildKpi("Paid", kpiPaidValue, ThemeManager.Petrol);
            CardPanel cOut = BuildKpi("Outstanding", kpiOutstandingValue, ThemeManager.Ember);
            // The cards use absolute locations inside the band rather than docking, so they are
            // positioned now and again on every resize.
            LayoutKpis(kpiBand, cBilled, cPaid, cOut);
            kpiBand.Resize += (s, e) => LayoutKpis(kpiBand, cBilled, cPaid, cOut);

            // Filter bar (the two original labels are parked in HostHidden)
            var bar = new Panel { Dock = DockStyle.Top, Height = 54, BackColor = ThemeManager.Paper, Padding = new Padding(0, 9, 0, 9) };
            statusComboBox.Width = 200;
            providerComboBox.Width = 230;
            Label lblStatus = MakeCap(statusLabel.Text);
            Label lblProvider = MakeCap(providerLabel.Text);
            var left = new FlowLayoutPanel { Dock = DockStyle.Left, AutoSize = true, WrapContents = false, BackColor = ThemeManager.Paper };
            left.Controls.Add(Pad(lblStatus, 0, 10));
            left.Controls.Add(Pad(statusComboBox, 4, 2));
            left.Controls.Add(Pad(lblProvider, 18, 10));
            left.Controls.Add(Pad(providerComboBox, 4, 2));
            var right = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, BackColor = ThemeManager.Paper };
            // Flow order puts refresh, print and payment from left to right.
            right.Controls.Add(refreshButton);
            right.Controls.Add(printButton);
            right.Controls.Add(paymentButton);
            bar.Controls.Add(left);
            bar.Controls.Add(right);

            // The only grid, on its own card surface
            var card = new CardPanel { Dock = DockStyle.Fill, DrawShadow = true };
            StyleGrid();
            invoicesDataGridView.Dock = DockStyle.Fill;
            card.Controls.Add(invoicesDataGridView);

            // Docking handles the last-added control first, so kpiBand takes the top, bar goes
            // under it and card fills the rest. Changing this add order changes the stacking.
            Controls.Add(card);
            Controls.Add(bar);
            Controls.Add(kpiBand);
            // The designer labels only lend their localized text to the new captions; they stay in
            // the control tree but are never shown.
            HostHidden(statusLabel, providerLabel);

            // A reset, a filter change or an edited row in the binding source re-totals the KPIs,
            // alongside the explicit UpdateKpis calls.
            invoicesBindingSource.ListChanged += (s, e) => UpdateKpis();
        }

        /// <summary>
        /// Flattens the grid to horizontal rules on the theme surface. The three money columns get
        /// a monospace font and are right-aligned, headers included, so their digits line up across
        /// rows.
        /// </summary>
        private void StyleGrid()
        {
            invoicesDataGridView.BorderStyle = BorderStyle.None;
            invoicesDataGridView.BackgroundColor = ThemeManager.PaperHigh;
            invoicesDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            // Monetary figures in tabular monospace, right-aligned
            var monoFont = new Font("Consolas", 9.75F);
            var monoAmounts = new[] { amountTextBoxColumn, totalPaidTextBoxColumn, amountPendingTextBoxColumn };
            foreach (DataGridViewColumn col in monoAmounts)
            {
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                col.DefaultCellStyle.Font = monoFont;
            }
        }

        /// <summary>KPIs sum the rows of the CURRENTLY filtered view only.</summary>
        private void UpdateKpis()
        {
            decimal billed = 0, paid = 0, pending = 0;
            // Until LoadInvoices binds the table, the list is not a DataView and all three totals
            // stay 0. Enumerating the view yields only rows that pass the current Filter, so with
            // status 1 selected only paid rows are summed.
            if (invoicesBindingSource.List is DataView view)
            {
                foreach (DataRowView row in view)
                {
                    billed += SafeDec(row["amount"]);
                    paid += SafeDec(row["amount_paid"]);
                    pending += SafeDec(row["amount_pending"]);
                }
            }
            // Skips the label update if the labels have not been created yet.
            if (kpiBilledValue != null)
            {
                kpiBilledValue.Text = Currency.ToString(billed);
                kpiPaidValue.Text = Currency.ToString(paid);
                kpiOutstandingValue.Text = Currency.ToString(pending);
            }
        }

        /// <summary>
        /// Any non-decimal cell, such as DBNull, counts as 0, so a missing amount does not throw
        /// while summing.
        /// </summary>
        private static decimal SafeDec(object o) => o is decimal d ? d : 0M;

        // ----- layout helpers -----

        private CardPanel BuildKpi(string caption, Label valueLabel, Color accent)
        {
            // Builds a fixed 220x80 card around a caption and the given value label, which the
            // caller keeps to update later. The value starts as zero in currency format.
            var card = new CardPanel { Width = 220, Height = 80, DrawShadow = true, Padding = new Padding(16, 12, 22, 22) };
            valueLabel.AutoSize = false;
            valueLabel.Dock = DockStyle.Fill;
            valueLabel.ForeColor = accent;
            valueLabel.Font = new Font("Segoe UI Semibold", 17F);
            valueLabel.TextAlign = ContentAlignment.MiddleLeft;
            valueLabel.Text = Currency.ToString(0M);
            var cap = new Label
            {
                Text = caption,
                AutoSize = false,
                Dock = DockStyle.Top,
                Height = 18,
                ForeColor = ThemeManager.InkSoft,
                Font = new Font("Segoe UI", 9F),
                TextAlign = ContentAlignment.MiddleLeft
            };
            // Fill is added before Top on purpose: docking handles the last-added control first,
            // so cap claims the top 18 pixels and the value label fills the rest.
            card.Controls.Add(valueLabel);
            card.Controls.Add(cap);
            return card;
        }

        /// <summary>
        /// Splits the band width into equal columns with 12-pixel gaps. At a client width of 700
        /// with three cards, w = (700 - 24) / 3 = 225, giving x = 0, 237 and 474. Before the band
        /// has any width, w is (0 - 24) / 3 = -8 and each card falls back to 140 wide.
        /// </summary>
        private static void LayoutKpis(Panel band, params CardPanel[] cards)
        {
            const int gap = 12;
            int n = cards.Length;
            int w = (band.ClientSize.Width - gap * (n - 1)) / n;
            int x = 0;
            foreach (var c in cards)
            {
                // Cards are added to the band on the first call only; later calls just reposition
                // them.
                if (c.Parent == null) band.Controls.Add(c);
                c.Location = new Point(x, 6);
                c.Width = Math.Max(140, w);
                c.Height = 80;
                x += w + gap;
            }
        }

        /// <summary>
        /// Caption for the filter bar in the theme's soft ink, sized to its text.
        /// </summary>
        private static Label MakeCap(string text) => new Label
        {
            Text = text,
            AutoSize = true,
            ForeColor = ThemeManager.InkSoft,
            Font = new Font("Segoe UI", 9F),
            Margin = new Padding(0)
        };

        /// <summary>
        /// Sets the left and top margins inside the flow panel and returns the control so it can be
        /// added inline. Labels get a larger top offset than the combo boxes.
        /// </summary>
        private static Control Pad(Control c, int left, int top)
        {
            c.Margin = new Padding(left, top, 0, 0);
            return c;
        }

        private void HostHidden(params Control[] controls)
        {
            // Parked in a hidden holder so the controls stay alive but out of view.
            var keep = new Panel { Visible = false, Width = 0, Height = 0 };
            foreach (var c in controls) keep.Controls.Add(c);
            Controls.Add(keep);
        }

        // ----- data loading -----

        private class User
        {
            /// <summary>
            /// Provider entry in providerComboBox. Id feeds the user_id filter term, and Invoices
            /// is the count shown in its text.
            /// </summary>
            public int Id { get; }
            public string Name { get; }
            public int Invoices { get; }

            public User(int id, string name, int invoices)
            {
                Id = id;
                Name = name;
                Invoices = invoices;
            }

            /// <summary>
            /// A user named X with 3 invoices appears as "X (3)".
            /// </summary>
            public override string ToString() => $"{Name} ({Invoices})";
        }

        /// <summary>
        /// Rebuilds the provider list while keeping the current choice. The selected user's Id is
        /// saved, the list is reset to the single all entry, and after the query the user with that
        /// Id is selected again if still listed. Selecting index 0, and later the restored user,
        /// each run the filter handler.
        /// </summary>
        private async Task LoadProviders()
        {
            int userId = 0;
            if (providerComboBox.SelectedItem is User user)
                userId = user.Id;
            providerComboBox.Items.Clear();
            providerComboBox.Items.Add(Strings.all);
            providerComboBox.SelectedIndex = 0;

            var users = new System.Collections.Generic.List<User>();
            // The query runs on a pool thread. The items are added after the await, back on the
            // calling UI thread.
            await Task.Run(() =>
            {
                using (var connection = Database.Connection)
                using (var sqlCommand = connection.CreateCommand())
                {
                    // The inner select groups procedures by invoice_id, so each invoice counts for
                    // one user only. COUNT over the left join gives 0 for users without invoices,
                    // and HAVING drops them.
                    sqlCommand.CommandText = "SELECT u.`id`, u.`name`, COUNT(i.`invoice_id`) AS `invoices` FROM `users` u LEFT JOIN " +
                                "(SELECT `user_id`, `invoice_id` FROM `patient_procedures` WHERE `invoice_id` " +
                                "IS NOT NULL GROUP BY `invoice_id`) AS i ON i.`user_id` = u.`id` GROUP BY u.`id` " +
                                "HAVING `invoices` > 0";
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // MySQL returns COUNT as a 64-bit value, so it is converted rather
                            // than cast to int.
                            users.Add(new User((int)reader["id"], (string)reader["name"], Convert.ToInt32(reader["invoices"])));
                        }
                    }
                }
            });

            foreach (var provider in users)
            {
                providerComboBox.Items.Add(provider);
                if (provider.Id == userId)
                    providerComboBox.SelectedItem = provider;
            }
        }


        /// <summary>
        /// Builds a fresh typed table, fills it from the database off the UI thread, then binds it.
        /// The column types fixed here are what the (int) and (decimal) casts in CellFormatting,
        /// RefreshRow and the click handlers rely on.
        /// </summary>
        private async Task LoadInvoices()
        {
            refreshButton.Enabled = false;
            invoicesTable = new DataTable();
            invoicesTable.Columns.Add("id", typeof(int));
            invoicesTable.Columns.Add("date", typeof(DateTime));
            invoicesTable.Columns.Add("patient_id", typeof(int));
            invoicesTable.Columns.Add("patient_name", typeof(string));
            invoicesTable.Columns.Add("user_id", typeof(int));
            invoicesTable.Columns.Add("user", typeof(string));
            invoicesTable.Columns.Add("status", typeof(int));
            invoicesTable.Columns.Add("amount", typeof(decimal));
            invoicesTable.Columns.Add("amount_paid", typeof(decimal));
            invoicesTable.Columns.Add("amount_pending", typeof(decimal));
            // The button comes back in the finally block, also when the query fails.
            try
            {
                await Task.Run(() =>
                {
                    // Notifications, index upkeep and constraint checks are suspended while the
                    // reader fills the table, and resumed by EndLoadData.
                    invoicesTable.BeginLoadData();
                    using (var connection = Database.Connection)
                    using (var command = connection.CreateCommand())
                    {
                        // Inner joins keep only invoices that have a patient and at least one
                        // procedure. Grouping procedures by invoice_id yields one user per
                        // invoice, so each invoice appears once, sorted by date.
                        command.CommandText = "SELECT i.`id`, i.`date`, `patient_id`, p.`display_name` AS `patient_name`, pp.`user_id`, pp.`name` AS `user`, i.`status`, i.`amount`, i.`amount_paid`, i.`amount_pending` FROM `invoices` i " +
                                            "JOIN `patients` p ON p.`id` = i.`patient_id` " +
                                            "JOIN (SELECT `user_id`, u.`name`, `invoice_id` FROM `patient_procedures` " +
                                            "JOIN `users` u ON u.`id` = `user_id` GROUP BY `invoice_id`) pp ON " +
                                            "pp.`invoice_id` = i.`id` ORDER BY `date`";
                        using (var reader = command.ExecuteReader())
                        {
                            invoicesTable.Load(reader);
                        }
                    }
                    invoicesTable.EndLoadData();
                });
                // Bound on the UI thread after the await; the reset raises ListChanged, which
                // updates the KPIs.
                invoicesBindingSource.DataSource = invoicesTable;
                // Mono's DataGridView maps its columns only when its own DataSource is set, so it is set
                // again once the binding source holds the loaded table.
                invoicesDataGridView.DataSource = null;
                invoicesDataGridView.DataSource = invoicesBindingSource;
            }
            finally
            {
                refreshButton.Enabled = true;
            }
            // Reached only when loading succeeded; an exception skips it once the finally block
            // has run.
            UpdateKpis();
        }

        /// <summary>
        /// Re-reads the amounts and status of one invoice and writes them into its existing row,
        /// instead of reloading the whole table. If the invoice is no longer found, the row is left
        /// unchanged. The query runs synchronously on the UI thread.
        /// </summary>
        private void RefreshRow(int rowIndex, DataRowView dataRowView, int invoiceId)
        {
            using (var connection = Database.Connection)
            using (var sqlCommand = connection.CreateCommand())
            {
                sqlCommand.CommandText = "SELECT `amount`, `amount_paid`, `amount_pending`, `status` FROM `invoices` " +
                                            "WHERE `id` = ?invoiceId";
                sqlCommand.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;
                using (var reader = sqlCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // BeginEdit and EndEdit commit the four values as one edit, after which
                        // the view re-checks the row against the filter.
                        dataRowView.BeginEdit();
                        dataRowView["amount"] = reader["amount"];
                        dataRowView["amount_paid"] = reader["amount_paid"];
                        dataRowView["amount_pending"] = reader["amount_pending"];
                        dataRowView["status"] = reader["status"];
                        dataRowView.EndEdit();
                        // A row whose new status no longer passes the filter has left the grid.
                        if (rowIndex < invoicesDataGridView.RowCount)
                            invoicesDataGridView.InvalidateRow(rowIndex);
                        UpdateKpis();
                    }
                }
            }
        }

        /// <summary>
        /// Double-clicking a data row opens that invoice's dialog. Header clicks (row -1), unbound
        /// rows and ids that are not positive are ignored, and the row is refreshed only when the
        /// dialog returns OK.
        /// </summary>
        private void dgvInvoices_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 || !(invoicesDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView rowView)) return;
            var invoiceId = (int)rowView["id"];
            if (invoiceId <= 0) return;
            using (var dialog = new DialogInvoice(invoiceId))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    RefreshRow(e.RowIndex, rowView, invoiceId);
                }
            }
        }

        /// <summary>
        /// Supplies each cell's display text from the bound row rather than from the raw cell
        /// value.
        /// </summary>
        private void invoicesDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == -1 || !(invoicesDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView rowView)) return;

            if(e.ColumnIndex == numberTextBoxColumn.Index)
            {
                // The number column has no data property, so its text is built from the id,
                // zero-padded to eight digits: id 42 shows as F-00000042.
                e.Value = $"F-{(int)rowView["id"]:D8}";
            }
            else if (e.ColumnIndex == statusTextBoxColumn.Index)
            {
                switch ((int)rowView["status"])
                {
                    // Status 0 splits by payment: any amount_paid above 0 shows as partially paid,
                    // otherwise as not paid. A status other than 0, 1 or 2 keeps its raw value.
                    case 0:
                        if ((decimal)rowView["amount_paid"] > 0)
                            e.Value = Strings.invoice_status_partially_paid;
                        else
                            e.Value = Strings.invoice_status_not_paid;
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
            else if(e.ColumnIndex == amountTextBoxColumn.Index)
            {
                e.Value = Currency.ToString((decimal)rowView["amount"]);
            }
            else if (e.ColumnIndex == totalPaidTextBoxColumn.Index)
            {
                e.Value = Currency.ToString((decimal)rowView["amount_paid"]);
            }
            else if (e.ColumnIndex == amountPendingTextBoxColumn.Index)
            {
                var pending = (decimal)rowView["amount_pending"];
                e.Value = Currency.ToString(pending);
                // Only amounts still owed are highlighted; zero keeps the default colour.
                if (pending > 0)
                    e.CellStyle.ForeColor = ThemeManager.Ember;
            }           
        }

        private void invoicesDataGridVIew_SelectionChanged(object sender, EventArgs e)
        {
            // MultiSelect is off and selection covers whole rows, so the count is 0 or 1. Both
            // actions need a selected row.
            paymentButton.Enabled = printButton.Enabled = invoicesDataGridView.SelectedRows.Count > 0;            
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            // Acts on the single selected row and prints only for a positive invoice id.
            if (invoicesDataGridView.SelectedRows.Count > 0 && invoicesDataGridView.SelectedRows[0].DataBoundItem is DataRowView dataRowView)
            {
                var invoiceId = (int)dataRowView["id"];
                if(invoiceId > 0)
                    PrintHelper.PrintInvoice(invoiceId);
            }
        }

        private void paymentButton_Click(object sender, EventArgs e)
        {
            // The patient id is read from the invoices table rather than from the row. If the
            // invoice no longer exists, the payment dialog is not opened.
            if (invoicesDataGridView.SelectedRows.Count > 0 && invoicesDataGridView.SelectedRows[0].DataBoundItem is DataRowView dataRowView)
            {
                var invoiceId = (int)dataRowView["id"];
                if (invoiceId <= 0) return;
                int patientId;
                using (var connection = Database.Connection)
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `patient_id` FROM `invoices` WHERE `id` = ?invoiceId";
                    command.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;
                    using (var reader = command.ExecuteReader())
                    {
                        if (!reader.Read()) return;
                        patientId = (int)reader["patient_id"];
                    }
                }
                using (var form = new DialogInvoicePayment())
                {
                    form.InvoiceId = invoiceId;
                    // The payment is recorded only when the dialog returns OK. The row is then
                    // re-read so its amounts and status reflect the payment.
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        InvoiceHelper.ProcessPayment(patientId, invoiceId, form.Amount, form.Description);
                        // Index of the still-selected row, which RefreshRow repaints if the row
                        // stays in the filtered view.
                        var selectedRow = invoicesDataGridView.SelectedRows[0].Index;
                        RefreshRow(selectedRow, dataRowView, invoiceId);
                    }
                }
            }
        }

        private async void refreshButton_Click(object sender, EventArgs e)
        {
            // Invoices load before providers, and the refresh button stays disabled while
            // LoadInvoices runs. As this is an async void handler, an exception from either load
            // is not caught here.
            await LoadInvoices();
            await LoadProviders();
        }

        private void statusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the filter from both combo boxes. SelectedIndex -1 filters by provider
            // only, or clears the filter. Any other index is used as the status code, so the items
            // must stay in the order 0, 1, 2 that CellFormatting uses. Index 1 with a provider
            // whose Id is 7 gives "status = 1 AND user_id = 7". The all entry is not a User, so it
            // adds no provider term.
            if (statusComboBox.SelectedIndex == -1)
            {
                // all invoices
                if (providerComboBox.SelectedItem is User provider)
                    invoicesBindingSource.Filter = $"user_id = {provider.Id}";
                else
                    invoicesBindingSource.RemoveFilter();

                UpdateKpis();
                return;
            }
            invoicesBindingSource.Filter = $"status = {statusComboBox.SelectedIndex.ToString()}";

            if (providerComboBox.SelectedItem is User user)
                invoicesBindingSource.Filter += $" AND user_id = {user.Id}";
            UpdateKpis();
        }

        private async void FinancialPageInvoices_Load(object sender, EventArgs e)
        {
            // Same load order as the refresh button, run when the control loads.
            await LoadInvoices();
            await LoadProviders();
        }

        private void providerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Provider changes reuse the status handler, so both filter terms are always rebuilt
            // together.
            statusComboBox_SelectedIndexChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // The container disposes the components registered with it, such as
            // invoicesBindingSource; the controls are disposed by the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer container that owns invoicesBindingSource and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private DataGridView invoicesDataGridView;
        private IconButton printButton;
        private ModernComboBox statusComboBox;
        private IconButton paymentButton;
        private IconButton refreshButton;
        private Label statusLabel;
        private BindingSource invoicesBindingSource;
        private ModernComboBox providerComboBox;
        private Label providerLabel;
        private DataGridViewTextBoxColumn numberTextBoxColumn;
        private DataGridViewTextBoxColumn dateTextBoxColumn;
        private DataGridViewTextBoxColumn patientTextBoxColumn;
        private DataGridViewTextBoxColumn userTextBoxColumn;
        private DataGridViewTextBoxColumn statusTextBoxColumn;
        private DataGridViewTextBoxColumn amountTextBoxColumn;
        private DataGridViewTextBoxColumn totalPaidTextBoxColumn;
        private DataGridViewTextBoxColumn amountPendingTextBoxColumn;

        /// <summary>
        /// Designer setup. The grid shows only the eight declared columns because
        /// AutoGenerateColumns is off, and it is read-only with single, whole-row selection; its
        /// handlers are wired here. LoadProviders replaces the provider items loaded from
        /// resources. ModernizeUi and StyleGrid later override several of the visual settings made
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FinancialPageInvoices));
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle numberCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle statusCellStyle = new DataGridViewCellStyle();
            this.invoicesDataGridView = new DataGridView();
            this.numberTextBoxColumn = new DataGridViewTextBoxColumn();
            this.dateTextBoxColumn = new DataGridViewTextBoxColumn();
            this.patientTextBoxColumn = new DataGridViewTextBoxColumn();
            this.userTextBoxColumn = new DataGridViewTextBoxColumn();
            this.statusTextBoxColumn = new DataGridViewTextBoxColumn();
            this.amountTextBoxColumn = new DataGridViewTextBoxColumn();
            this.totalPaidTextBoxColumn = new DataGridViewTextBoxColumn();
            this.amountPendingTextBoxColumn = new DataGridViewTextBoxColumn();
            this.invoicesBindingSource = new BindingSource(this.components);
            this.printButton = new IconButton();
            this.statusComboBox = new ModernComboBox();
            this.paymentButton = new IconButton();
            this.refreshButton = new IconButton();
            this.statusLabel = new Label();
            this.providerComboBox = new ModernComboBox();
            this.providerLabel = new Label();
            ((ISupportInitialize)this.invoicesDataGridView).BeginInit();
            ((ISupportInitialize)this.invoicesBindingSource).BeginInit();
            this.SuspendLayout();
            // 
            // invoicesDataGridView
            // 
            resources.ApplyResources(this.invoicesDataGridView, "invoicesDataGridView");
            this.invoicesDataGridView.AllowUserToAddRows = false;
            this.invoicesDataGridView.AllowUserToDeleteRows = false;
            this.invoicesDataGridView.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = Color.FromArgb(240, 240, 240);
            this.invoicesDataGridView.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this.invoicesDataGridView.AutoGenerateColumns = false;
            this.invoicesDataGridView.BorderStyle = BorderStyle.Fixed3D;
            this.invoicesDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.invoicesDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.invoicesDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.numberTextBoxColumn,
            this.dateTextBoxColumn,
            this.patientTextBoxColumn,
            this.userTextBoxColumn,
            this.statusTextBoxColumn,
            this.amountTextBoxColumn,
            this.totalPaidTextBoxColumn,
            this.amountPendingTextBoxColumn});
            this.invoicesDataGridView.DataSource = this.invoicesBindingSource;
            this.invoicesDataGridView.EnableHeadersVisualStyles = false;
            this.invoicesDataGridView.MultiSelect = false;
            this.invoicesDataGridView.Name = "invoicesDataGridView";
            this.invoicesDataGridView.ReadOnly = true;
            this.invoicesDataGridView.RowHeadersVisible = false;
            this.invoicesDataGridView.RowTemplate.Height = 26;
            this.invoicesDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.invoicesDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.invoicesDataGridView_CellFormatting);
            this.invoicesDataGridView.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dgvInvoices_CellMouseDoubleClick);
            this.invoicesDataGridView.SelectionChanged += new EventHandler(this.invoicesDataGridVIew_SelectionChanged);
            // 
            // numberTextBoxColumn
            // 
            numberCellStyle.Font = new Font("Consolas", 9F, FontStyle.Bold);
            this.numberTextBoxColumn.DefaultCellStyle = numberCellStyle;
            resources.ApplyResources(this.numberTextBoxColumn, "numberTextBoxColumn");
            this.numberTextBoxColumn.Name = "numberTextBoxColumn";
            this.numberTextBoxColumn.ReadOnly = true;
            // 
            // dateTextBoxColumn
            // 
            this.dateTextBoxColumn.DataPropertyName = "Date";
            resources.ApplyResources(this.dateTextBoxColumn, "dateTextBoxColumn");
            this.dateTextBoxColumn.Name = "dateTextBoxColumn";
            this.dateTextBoxColumn.ReadOnly = true;
            // 
            // patientTextBoxColumn
            // 
            this.patientTextBoxColumn.DataPropertyName = "patient_name";
            resources.ApplyResources(this.patientTextBoxColumn, "patientTextBoxColumn");
            this.patientTextBoxColumn.Name = "patientTextBoxColumn";
            this.patientTextBoxColumn.ReadOnly = true;
            // 
            // userTextBoxColumn
            // 
            this.userTextBoxColumn.DataPropertyName = "user";
            resources.ApplyResources(this.userTextBoxColumn, "userTextBoxColumn");
            this.userTextBoxColumn.Name = "userTextBoxColumn";
            this.userTextBoxColumn.ReadOnly = true;
            // 
            // statusTextBoxColumn
            // 
            this.statusTextBoxColumn.DataPropertyName = "status";
            statusCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.statusTextBoxColumn.DefaultCellStyle = statusCellStyle;
            resources.ApplyResources(this.statusTextBoxColumn, "statusTextBoxColumn");
            this.statusTextBoxColumn.Name = "statusTextBoxColumn";
            this.statusTextBoxColumn.ReadOnly = true;
            // 
            // amountTextBoxColumn
            // 
            this.amountTextBoxColumn.DataPropertyName = "amount";
            resources.ApplyResources(this.amountTextBoxColumn, "amountTextBoxColumn");
            this.amountTextBoxColumn.Name = "amountTextBoxColumn";
            this.amountTextBoxColumn.ReadOnly = true;
            // 
            // totalPaidTextBoxColumn
            // 
            this.totalPaidTextBoxColumn.DataPropertyName = "amount_paid";
            resources.ApplyResources(this.totalPaidTextBoxColumn, "totalPaidTextBoxColumn");
            this.totalPaidTextBoxColumn.Name = "totalPaidTextBoxColumn";
            this.totalPaidTextBoxColumn.ReadOnly = true;
            // 
            // amountPendingTextBoxColumn
            // 
            this.amountPendingTextBoxColumn.DataPropertyName = "amount_pending";
            resources.ApplyResources(this.amountPendingTextBoxColumn, "amountPendingTextBoxColumn");
            this.amountPendingTextBoxColumn.Name = "amountPendingTextBoxColumn";
            this.amountPendingTextBoxColumn.ReadOnly = true;
            // 
            // printButton
            // 
            this.printButton.GlyphName = "print";
            this.printButton.Name = "printButton";
            this.printButton.Size = new Size(38, 38);
            this.printButton.Click += new EventHandler(this.printButton_Click);
            // 
            // statusComboBox
            // 
            this.statusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.statusComboBox.FormattingEnabled = true;
            this.statusComboBox.Items.AddRange(new object[] {
            resources.GetString("statusComboBox.Items"),
            resources.GetString("statusComboBox.Items1"),
            resources.GetString("statusComboBox.Items2")});
            this.statusComboBox.Name = "statusComboBox";
            this.statusComboBox.SelectedIndexChanged += new EventHandler(this.statusComboBox_SelectedIndexChanged);
            // 
            // paymentButton
            // 
            this.paymentButton.GlyphName = "financial";
            this.paymentButton.Name = "paymentButton";
            this.paymentButton.Size = new Size(38, 38);
            this.paymentButton.Click += new EventHandler(this.paymentButton_Click);
            // 
            // refreshButton
            // 
            this.refreshButton.GlyphName = "agenda";
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new Size(38, 38);
            this.refreshButton.Click += new EventHandler(this.refreshButton_Click);
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // providerComboBox
            // 
            this.providerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.providerComboBox.FormattingEnabled = true;
            this.providerComboBox.Items.AddRange(new object[] {
            resources.GetString("providerComboBox.Items"),
            resources.GetString("providerComboBox.Items1"),
            resources.GetString("providerComboBox.Items2")});
            this.providerComboBox.Name = "providerComboBox";
            this.providerComboBox.SelectedIndexChanged += new EventHandler(this.providerComboBox_SelectedIndexChanged);
            // 
            // providerLabel
            // 
            resources.ApplyResources(this.providerLabel, "providerLabel");
            this.providerLabel.Name = "providerLabel";
            // 
            // FinancialPageInvoices
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add(this.providerLabel);
            this.Controls.Add(this.providerComboBox);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.paymentButton);
            this.Controls.Add(this.statusComboBox);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.invoicesDataGridView);
            this.Name = "FinancialPageInvoices";
            this.Load += new EventHandler(this.FinancialPageInvoices_Load);
            ((ISupportInitialize)this.invoicesDataGridView).EndInit();
            ((ISupportInitialize)this.invoicesBindingSource).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
