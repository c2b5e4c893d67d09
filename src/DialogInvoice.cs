/*
 * Shows one invoice in a resizable dialog: a header with number, patient, description and status,
 * the totals, and two grids listing the invoice's procedures and payment transactions. The
 * constructor builds the designer controls, applies theme colors, then loads the header, the
 * procedures and the transactions from MySQL in that order, each filtered by the stored invoice
 * id. UpdateStatus turns amount, amount paid and a status code into the totals text, the colors
 * and whether payments are allowed. Both the initial load and a new payment go through it, and the
 * status it stores also drives the strikeout in the procedures grid.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Theme;

namespace Dalritor
{
    /// <summary>
    /// Invoice viewer form; the only input is the invoice id passed to the constructor, and all
    /// data is read from the database after that.
    /// </summary>
    public class DialogInvoice : FormBase
    {
        private int invoiceId;
        /// <summary>
        /// Status code from the invoices row. Code 2 is shown as credited and blocks payments;
        /// codes 0 and 1 allow them.
        /// </summary>
        private int status;
        /// <summary>
        /// Backing table for the procedures grid, filled by LoadPatientProcedures and bound through
        /// patientProceduresBindingSource.
        /// </summary>
        private DataTable patientProceduresTable;
        /// <summary>
        /// Backing table for the transactions grid; paymentButton_Click appends to it directly so a
        /// new payment shows without a reload.
        /// </summary>
        private DataTable transactionsTable;
        private IContainer components;
        private Label totalPaidLabel;
        private Label statusLabel;
        private Label statusCaptionLabel;
        private Label totalPaidCaptionLabel;
        private Label numberCaptionLabel;
        private Label numberLabel;
        private Label descriptionLabel;
        private Label descriptionCaptionLabel;
        private DataGridView transactionsDataGridView;
        private Dalritor.UI.SlButton printButton;
        private Dalritor.UI.SlButton paymentButton;
        private Dalritor.UI.SlButton acceptButton;
        private Label totalPendingLabel;
        private Label totalPendingCaptionLabel;
        private Label totalLabel;
        private Label totalCaptionLabel;
        private TabControl tabControl1;
        private TabPage proceduresTabPage;
        private TabPage transactionsTabPage;
        private Label patientLabel;
        private Label patientCaptionLabel;
        private DataGridView patientProceduresDataGridView;
        private BindingSource patientProceduresBindingSource;
        private BindingSource transactionsBindingSource;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn operatorTextBoxColumn;
        private DataGridViewTextBoxColumn codeTextBoxColumn;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dateGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn descriptionTextBoxColumn;
        private DataGridViewTextBoxColumn amountTextBoxColumn;

        /// <summary>
        /// The order matters: InitializeComponent creates every control the later lines touch, and
        /// its FixedDialog border is then overridden here. ModernizeUi runs before the loaders, so
        /// the colors UpdateStatus sets from the real amounts win over the theme defaults.
        /// </summary>
        public DialogInvoice(int invoiceId)
        {
            this.InitializeComponent();

            // Make this a normal resizable dialog.
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimumSize = new Size(720, 560);

            // Captions are single-line and sit in a fixed-width colored box; AutoEllipsis keeps an
            // oversized localized caption from wrapping into a second line and overlapping below.
            this.numberCaptionLabel.AutoEllipsis = true;
            this.numberLabel.AutoEllipsis = true;
            this.patientCaptionLabel.AutoEllipsis = true;
            this.patientLabel.AutoEllipsis = true;
            this.descriptionCaptionLabel.AutoEllipsis = true;
            this.descriptionLabel.AutoEllipsis = true;
            this.statusCaptionLabel.AutoEllipsis = true;
            this.statusLabel.AutoEllipsis = true;
            this.totalPaidCaptionLabel.AutoEllipsis = true;
            this.totalPaidLabel.AutoEllipsis = true;
            this.totalPendingCaptionLabel.AutoEllipsis = true;
            this.totalPendingLabel.AutoEllipsis = true;
            this.totalCaptionLabel.AutoEllipsis = true;
            this.totalLabel.AutoEllipsis = true;

            this.ModernizeUi();

            // Must be set before the loaders run, since every query binds this value as its
            // parameter.
            this.invoiceId = invoiceId;

            // The loaders run in this order. If one throws, the rest are skipped, the error is
            // shown, payments are disabled and the dialog opens with whatever was filled in.
            try
            {
                // LoadInvoice first sets the title and number label from the id alone, so these
                // show even if its query then fails.
                this.LoadInvoice();
                this.LoadPatientProcedures();
                this.LoadTransactions();
            }
            catch (Exception ex)
            {
                this.paymentButton.Enabled = false;
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Modern paper/petrol refresh, theme-driven so themes cannot conflict: keep the original grid
        // column styling (consistency with the other document grids) while using paper/petrol palette
        // tokens for the totals, accents and the caption boxes.
        private void ModernizeUi()
        {
            // Grid column headers follow the same alignment as the cells rendering them.
            this.dataGridViewTextBoxColumn3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // The two amount columns have no DataPropertyName; their text comes from the
            // CellFormatting handlers, and right alignment keeps the decimal amounts lined up.
            this.dataGridViewTextBoxColumn3.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.amountTextBoxColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.amountTextBoxColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

            this.totalLabel.Font = new Font("Segoe UI Semibold", 12.5f, FontStyle.Regular);
            this.totalLabel.ForeColor = ThemeManager.Ink;
            // Provisional color only; UpdateStatus replaces it with Ember or Petrol once the paid
            // amount is known.
            this.totalPaidLabel.ForeColor = ThemeManager.Petrol;
            this.totalPendingLabel.ForeColor = ThemeManager.Ember;
            this.totalCaptionLabel.ForeColor = ThemeManager.InkSoft;
            this.totalPaidCaptionLabel.ForeColor = ThemeManager.InkSoft;
            this.totalPendingCaptionLabel.ForeColor = ThemeManager.InkSoft;

            this.numberCaptionLabel.ForeColor = ThemeManager.InkSoft;
            this.patientCaptionLabel.ForeColor = ThemeManager.InkSoft;
            this.descriptionCaptionLabel.ForeColor = ThemeManager.InkSoft;
            this.statusCaptionLabel.ForeColor = ThemeManager.InkSoft;

            this.numberCaptionLabel.BackColor = ThemeManager.PaperHigh;
            this.numberLabel.BackColor = ThemeManager.PaperHigh;
            this.patientCaptionLabel.BackColor = ThemeManager.PaperHigh;
            this.patientLabel.BackColor = ThemeManager.PaperHigh;
            this.descriptionCaptionLabel.BackColor = ThemeManager.PaperHigh;
            this.descriptionLabel.BackColor = ThemeManager.PaperHigh;
            this.statusCaptionLabel.BackColor = ThemeManager.PaperHigh;
            this.statusLabel.BackColor = ThemeManager.PaperHigh;
        }

        /// <summary>
        /// Loads the invoice data from the database.
        /// </summary>
        private void LoadInvoice()
        {
            // D8 pads to eight digits, so id 42 becomes "F-00000042" in both the title and the
            // number label.
            this.Text = String.Format(Strings.invoice_id, "F-" + this.invoiceId.ToString("D8"));
            this.numberLabel.Text = "F-" + this.invoiceId.ToString("D8");

            // Each loader opens and disposes its own connection through Database.Connection; none
            // is kept on the form.
            using (var conn = Database.Connection)
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT p.`display_name` AS `patient_name`, i.`description`, i.`status`, i.`amount`, i.`amount_paid` FROM `invoices` i JOIN `patients` p ON p.`id` = i.`patient_id` WHERE i.`id` = ?invoiceId";
                    cmd.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = this.invoiceId;

                    using (var reader = cmd.ExecuteReader())
                    {
                        // If no invoice matches, the labels keep their designer text, UpdateStatus
                        // is not called and the payment button keeps its designer state.
                        if (reader.Read())
                        {
                            // A NULL in either text column makes this cast throw, and the
                            // constructor's catch reports it.
                            this.patientLabel.Text = (string)reader["patient_name"];
                            this.descriptionLabel.Text = (string)reader["description"];

                            // An empty description is replaced by a grey dash so the caption box
                            // is never blank.
                            if (this.descriptionLabel.Text.Length == 0)
                            {
                                this.descriptionLabel.Text = "-";
                                this.descriptionLabel.ForeColor = Color.Gray;
                            }

                            UpdateStatus((decimal)reader["amount"], (decimal)reader["amount_paid"], (int)reader["status"]);
                        }
                    }
                }
            }
        }

        private void LoadPatientProcedures()
        {
            // Columns are declared with explicit types before loading; DataTable.Load then fills
            // them by matching the query's column aliases (date, user_name, amount), so those
            // aliases must stay in step with these names.
            this.patientProceduresTable = new DataTable();
            this.patientProceduresTable.Columns.Add("id", typeof(int));
            this.patientProceduresTable.Columns.Add("date", typeof(DateTime));
            this.patientProceduresTable.Columns.Add("user_id", typeof(int));
            this.patientProceduresTable.Columns.Add("user_name", typeof(string));
            this.patientProceduresTable.Columns.Add("code", typeof(string));
            this.patientProceduresTable.Columns.Add("description", typeof(string));
            this.patientProceduresTable.Columns.Add("amount", typeof(decimal));
            // BeginLoadData suspends notifications and constraint checks while rows are loaded;
            // EndLoadData below restores them.
            this.patientProceduresTable.BeginLoadData();

            using (var conn = Database.Connection)
            {
                using (var cmd = conn.CreateCommand())
                {
                    // The inner join to users drops procedures whose user row is gone, while the
                    // left join to procedures lets code be NULL for items not tied to a catalogue
                    // procedure.
                    cmd.CommandText = "SELECT pp.`id`, pp.`date_performed` AS `date`, pp.`user_id`, u.`name` AS `user_name`, p.`code`, pp.`description`, pp.`total_price` AS `amount` FROM `patient_procedures` pp JOIN `users` u ON u.`id` = pp.`user_id` LEFT JOIN `procedures` p ON p.`id` = pp.`procedure_id` WHERE pp.`invoice_id` = ?invoiceId";
                    cmd.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = this.invoiceId;

                    using (var reader = cmd.ExecuteReader())
                    {
                        this.patientProceduresTable.Load(reader);
                    }
                }
            }

            this.patientProceduresTable.EndLoadData();
            // Binding happens only after EndLoadData, so the grid sees the fully loaded table at
            // once.
            this.patientProceduresBindingSource.DataSource = this.patientProceduresTable;
        }

        private void LoadTransactions()
        {
            // Same pattern as LoadPatientProcedures: typed columns first, then Load maps the
            // query's id, date, description and amount by name.
            this.transactionsTable = new DataTable();
            this.transactionsTable.Columns.Add("id", typeof(int));
            this.transactionsTable.Columns.Add("date", typeof(DateTime));
            this.transactionsTable.Columns.Add("description", typeof(string));
            this.transactionsTable.Columns.Add("amount", typeof(decimal));
            this.transactionsTable.BeginLoadData();

            using (var conn = Database.Connection)
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT `id`, `date`, `description`, `amount` FROM `transactions` WHERE `invoice_id` = ?invoiceId";
                    cmd.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = this.invoiceId;

                    using (var reader = cmd.ExecuteReader())
                    {
                        this.transactionsTable.Load(reader);
                    }
                }
            }

            this.transactionsTable.EndLoadData();
            this.transactionsBindingSource.DataSource = this.transactionsTable;
        }

        // Header banner + paper backing painted beneath the themed caption boxes so the invoice
        // header reads as a clean paper slab with the petrol accent rule (purely cosmetic).
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint runs first, then the band is drawn on the form surface; child
            // controls such as the caption boxes paint over it.
            base.OnPaint(e);

            using (var headerBrush = new SolidBrush(ThemeManager.PaperHigh))
                e.Graphics.FillRectangle(headerBrush, new Rectangle(0, 0, this.ClientSize.Width, 70));

            // Draws a one-pixel rule at y 70 and then a three-pixel accent from y 70 to 72, so the
            // accent covers the rule.
            using (var pen = new Pen(ThemeManager.Line))
                e.Graphics.DrawLine(pen, 0, 70, this.ClientSize.Width, 70);

            using (var accent = new SolidBrush(ThemeManager.PetrolDark))
                e.Graphics.FillRectangle(accent, new Rectangle(0, 70, this.ClientSize.Width, 3));
        }

        /// <summary>
        /// Pending is derived as amount minus amountPaid: for 100 and 40 it shows 60, and the paid
        /// total turns Ember because 40 &lt; 100. At 100 paid it turns Petrol.
        /// </summary>
        private void UpdateStatus(decimal amount, decimal amountPaid, int status)
        {
            this.status = status;
            // Payments are disabled only for status 2 or higher; a fully paid invoice with status
            // 1 still leaves the button enabled.
            this.paymentButton.Enabled = (status < 2);
            this.totalPaidLabel.Text = Currency.ToString(amountPaid);
            this.totalPendingLabel.Text = Currency.ToString(amount - amountPaid);
            this.totalLabel.Text = Currency.ToString(amount);
            this.totalPaidLabel.ForeColor = (amountPaid < amount) ? ThemeManager.Ember : ThemeManager.Petrol;

            switch (status)
            {
                case 0:
                    // Status 0 splits on the paid amount: any positive payment shows the partially
                    // paid text, and zero shows not paid, both in Ember.
                    if (amountPaid > 0m)
                    {
                        this.statusLabel.Text = Strings.invoice_status_partially_paid;
                        this.statusLabel.ForeColor = ThemeManager.Ember;
                    }
                    else
                    {
                        this.statusLabel.Text = Strings.invoice_status_not_paid;
                        this.statusLabel.ForeColor = ThemeManager.Ember;
                    }
                    break;
                case 1:
                    this.statusLabel.Text = Strings.invoice_status_paid;
                    this.statusLabel.ForeColor = ThemeManager.Petrol;
                    break;
                case 2:
                    this.statusLabel.Text = Strings.invoice_status_credited;
                    this.statusLabel.ForeColor = ThemeManager.InkSoft;
                    this.totalPendingLabel.ForeColor = ThemeManager.InkSoft;
                    // A new Font is built from the current one each time this case runs; the
                    // pending amount is struck through because a credited invoice has nothing left
                    // to collect.
                    this.totalPendingLabel.Font = new Font(this.totalPendingLabel.Font, FontStyle.Strikeout);
                    break;
            }
        }

        private void proceduresDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row, which has no bound item.
            if (e.RowIndex == -1)
                return;

            var rowView = this.patientProceduresDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;

            if (rowView == null)
                return;

            var id = (int)rowView["id"];

            // Only ids above zero open the procedure dialog.
            if (id <= 0)
                return;

            // The procedure dialog is modal, and the grid is not reloaded after it closes.
            using (var dialog = new DialogPatientProcedure())
            {
                dialog.PatientProcedureId = id;
                dialog.ShowDialog(this);
            }
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            PrintHelper.PrintInvoice(this.invoiceId);
        }

        private void paymentButton_Click(object sender, EventArgs e)
        {
            // Amounts are read fresh from the invoices row instead of the labels, so the paid
            // figure comes from stored values rather than the displayed text.
            var patientId = 0;
            var amount = 0m;
            var amountPending = 0m;

            using (var conn = Database.Connection)
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT `patient_id`, `amount`, `amount_pending` FROM `invoices` WHERE `id` = ?invoiceId";
                    cmd.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = this.invoiceId;

                    using (var reader = cmd.ExecuteReader())
                    {
                        // If the invoice row no longer exists the handler returns silently without
                        // opening the payment dialog.
                        if (!reader.Read())
                            return;

                        patientId = (int)reader["patient_id"];
                        amount = (decimal)reader["amount"];
                        amountPending = (decimal)reader["amount_pending"];
                    }
                }
            }

            using (var dialog = new DialogInvoicePayment())
            {
                dialog.InvoiceId = this.invoiceId;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // InvoiceHelper records the payment and returns an id; that id fills the id
                    // column of the row added to the local table.
                    var id = InvoiceHelper.ProcessPayment(patientId, this.invoiceId, dialog.Amount, dialog.Description);

                    // The row is added in memory with today's date so the transactions grid
                    // updates without a query.
                    this.transactionsTable.Rows.Add(id, DateTime.Today, dialog.Description, dialog.Amount);

                    // Paid so far is amount minus pending, plus the new payment. With amount 100,
                    // pending 60 and a payment of 25, that gives 40 + 25 = 65, so the dialog shows
                    // 35 pending.
                    var amountPaid = (amount - amountPending) + dialog.Amount;

                    // The stored status is passed back unchanged, so the status text is recomputed
                    // from the same code even after this payment.
                    this.UpdateStatus(amount, amountPaid, this.status);
                }
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to OK reports success to the caller that showed this dialog.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The amount column has no DataPropertyName, so its text is filled in here from the bound
        /// row's amount on every paint.
        /// </summary>
        private void patientProceduresDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            var rowView = this.patientProceduresDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;

            if (rowView != null)
            {
                if (e.ColumnIndex == this.dataGridViewTextBoxColumn3.Index)
                {
                    // On credited invoices every procedure amount is struck through, matching the
                    // pending total in UpdateStatus.
                    if (this.status == 2)
                    {
                        // Lazily created once: avoids one Font allocation per cell repaint.
                        if (this.creditedStrikeoutFont == null)
                            this.creditedStrikeoutFont = new Font(e.CellStyle.Font, FontStyle.Strikeout);

                        e.CellStyle.Font = this.creditedStrikeoutFont;
                    }

                    // The cast assumes a non-null amount; the query's total_price column supplies
                    // it.
                    e.Value = Currency.ToString((decimal)rowView["amount"]);
                }
            }
        }

        /// <summary>
        /// Same approach as the procedures grid, but transactions are never struck through.
        /// </summary>
        private void transactionsDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            var rowView = this.transactionsDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;

            if (rowView != null)
            {
                if (e.ColumnIndex == this.amountTextBoxColumn.Index)
                {
                    e.Value = Currency.ToString((decimal)rowView["amount"]);
                }
            }
        }

        /// <summary>
        /// Cached strikeout font shared by all procedure amount cells of a credited invoice; built
        /// from the first cell's font.
        /// </summary>
        private System.Drawing.Font creditedStrikeoutFont;

        private void DialogInvoice_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Components holds the two binding sources, so disposing it releases them together with
        /// the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: ApplyResources loads each control's localized text, size and position
        /// from the form's resources. The explicit colors set here are later replaced by
        /// ModernizeUi and UpdateStatus, and the FixedDialog border is replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogInvoice));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.totalPaidLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.statusCaptionLabel = new System.Windows.Forms.Label();
            this.totalPaidCaptionLabel = new System.Windows.Forms.Label();
            this.numberCaptionLabel = new System.Windows.Forms.Label();
            this.numberLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.descriptionCaptionLabel = new System.Windows.Forms.Label();
            this.transactionsDataGridView = new System.Windows.Forms.DataGridView();
            this.dateGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.amountTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.transactionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.printButton = new Dalritor.UI.SlButton();
            this.paymentButton = new Dalritor.UI.SlButton();
            this.acceptButton = new Dalritor.UI.SlButton();
            this.totalPendingLabel = new System.Windows.Forms.Label();
            this.totalPendingCaptionLabel = new System.Windows.Forms.Label();
            this.totalLabel = new System.Windows.Forms.Label();
            this.totalCaptionLabel = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.proceduresTabPage = new System.Windows.Forms.TabPage();
            this.patientProceduresDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.operatorTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codeTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.patientProceduresBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.transactionsTabPage = new System.Windows.Forms.TabPage();
            this.patientLabel = new System.Windows.Forms.Label();
            this.patientCaptionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.transactionsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionsBindingSource)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.proceduresTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.patientProceduresDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.patientProceduresBindingSource)).BeginInit();
            this.transactionsTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // totalPaidLabel
            // 
            resources.ApplyResources(this.totalPaidLabel, "totalPaidLabel");
            this.totalPaidLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.totalPaidLabel.Name = "totalPaidLabel";
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.BackColor = System.Drawing.Color.White;
            this.statusLabel.ForeColor = System.Drawing.Color.Red;
            this.statusLabel.Name = "statusLabel";
            // 
            // statusCaptionLabel
            // 
            resources.ApplyResources(this.statusCaptionLabel, "statusCaptionLabel");
            this.statusCaptionLabel.BackColor = System.Drawing.Color.White;
            this.statusCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.statusCaptionLabel.Name = "statusCaptionLabel";
            // 
            // totalPaidCaptionLabel
            // 
            resources.ApplyResources(this.totalPaidCaptionLabel, "totalPaidCaptionLabel");
            this.totalPaidCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.totalPaidCaptionLabel.Name = "totalPaidCaptionLabel";
            // 
            // numberCaptionLabel
            // 
            this.numberCaptionLabel.BackColor = System.Drawing.Color.White;
            this.numberCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.numberCaptionLabel, "numberCaptionLabel");
            this.numberCaptionLabel.Name = "numberCaptionLabel";
            // 
            // numberLabel
            // 
            this.numberLabel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.numberLabel, "numberLabel");
            this.numberLabel.Name = "numberLabel";
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // descriptionCaptionLabel
            // 
            this.descriptionCaptionLabel.BackColor = System.Drawing.Color.White;
            this.descriptionCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.descriptionCaptionLabel, "descriptionCaptionLabel");
            this.descriptionCaptionLabel.Name = "descriptionCaptionLabel";
            // 
            // transactionsDataGridView
            // 
            this.transactionsDataGridView.AllowUserToAddRows = false;
            this.transactionsDataGridView.AllowUserToDeleteRows = false;
            this.transactionsDataGridView.AllowUserToResizeColumns = false;
            this.transactionsDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.transactionsDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.transactionsDataGridView.AutoGenerateColumns = false;
            this.transactionsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.transactionsDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            resources.ApplyResources(this.transactionsDataGridView, "transactionsDataGridView");
            this.transactionsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.transactionsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dateGridViewTextBoxColumn,
            this.descriptionTextBoxColumn,
            this.amountTextBoxColumn});
            this.transactionsDataGridView.DataSource = this.transactionsBindingSource;
            this.transactionsDataGridView.EnableHeadersVisualStyles = false;
            this.transactionsDataGridView.MultiSelect = false;
            this.transactionsDataGridView.Name = "transactionsDataGridView";
            this.transactionsDataGridView.ReadOnly = true;
            this.transactionsDataGridView.RowHeadersVisible = false;
            this.transactionsDataGridView.RowTemplate.Height = 24;
            this.transactionsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.transactionsDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.transactionsDataGridView_CellFormatting);
            // 
            // dateGridViewTextBoxColumn
            // 
            this.dateGridViewTextBoxColumn.DataPropertyName = "date";
            resources.ApplyResources(this.dateGridViewTextBoxColumn, "dateGridViewTextBoxColumn");
            this.dateGridViewTextBoxColumn.Name = "dateGridViewTextBoxColumn";
            this.dateGridViewTextBoxColumn.ReadOnly = true;
            // 
            // descriptionTextBoxColumn
            // 
            this.descriptionTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.descriptionTextBoxColumn.DataPropertyName = "description";
            resources.ApplyResources(this.descriptionTextBoxColumn, "descriptionTextBoxColumn");
            this.descriptionTextBoxColumn.Name = "descriptionTextBoxColumn";
            this.descriptionTextBoxColumn.ReadOnly = true;
            // 
            // amountTextBoxColumn
            // 
            resources.ApplyResources(this.amountTextBoxColumn, "amountTextBoxColumn");
            this.amountTextBoxColumn.Name = "amountTextBoxColumn";
            this.amountTextBoxColumn.ReadOnly = true;
            // 
            // printButton
            // 
            resources.ApplyResources(this.printButton, "printButton");
            this.printButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.printButton.Image = null;
            this.printButton.Name = "printButton";
            this.printButton.Style = Dalritor.UI.SlButtonStyle.Default;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // paymentButton
            // 
            resources.ApplyResources(this.paymentButton, "paymentButton");
            this.paymentButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.paymentButton.Image = null;
            this.paymentButton.Name = "paymentButton";
            this.paymentButton.Style = Dalritor.UI.SlButtonStyle.Default;
            this.paymentButton.Click += new System.EventHandler(this.paymentButton_Click);
            // 
            // acceptButton
            // 
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.acceptButton.Image = null;
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Style = Dalritor.UI.SlButtonStyle.Primary;
            this.acceptButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // totalPendingLabel
            // 
            resources.ApplyResources(this.totalPendingLabel, "totalPendingLabel");
            this.totalPendingLabel.ForeColor = System.Drawing.Color.Red;
            this.totalPendingLabel.Name = "totalPendingLabel";
            // 
            // totalPendingCaptionLabel
            // 
            resources.ApplyResources(this.totalPendingCaptionLabel, "totalPendingCaptionLabel");
            this.totalPendingCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.totalPendingCaptionLabel.Name = "totalPendingCaptionLabel";
            // 
            // totalLabel
            // 
            resources.ApplyResources(this.totalLabel, "totalLabel");
            this.totalLabel.Name = "totalLabel";
            // 
            // totalCaptionLabel
            // 
            resources.ApplyResources(this.totalCaptionLabel, "totalCaptionLabel");
            this.totalCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.totalCaptionLabel.Name = "totalCaptionLabel";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.proceduresTabPage);
            this.tabControl1.Controls.Add(this.transactionsTabPage);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // proceduresTabPage
            // 
            this.proceduresTabPage.Controls.Add(this.patientProceduresDataGridView);
            resources.ApplyResources(this.proceduresTabPage, "proceduresTabPage");
            this.proceduresTabPage.Name = "proceduresTabPage";
            this.proceduresTabPage.UseVisualStyleBackColor = true;
            // 
            // patientProceduresDataGridView
            // 
            this.patientProceduresDataGridView.AllowUserToAddRows = false;
            this.patientProceduresDataGridView.AllowUserToDeleteRows = false;
            this.patientProceduresDataGridView.AllowUserToResizeColumns = false;
            this.patientProceduresDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.patientProceduresDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.patientProceduresDataGridView.AutoGenerateColumns = false;
            this.patientProceduresDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.patientProceduresDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            resources.ApplyResources(this.patientProceduresDataGridView, "patientProceduresDataGridView");
            this.patientProceduresDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.patientProceduresDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.operatorTextBoxColumn,
            this.codeTextBoxColumn,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            this.patientProceduresDataGridView.DataSource = this.patientProceduresBindingSource;
            this.patientProceduresDataGridView.EnableHeadersVisualStyles = false;
            this.patientProceduresDataGridView.MultiSelect = false;
            this.patientProceduresDataGridView.Name = "patientProceduresDataGridView";
            this.patientProceduresDataGridView.ReadOnly = true;
            this.patientProceduresDataGridView.RowHeadersVisible = false;
            this.patientProceduresDataGridView.RowTemplate.Height = 24;
            this.patientProceduresDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.patientProceduresDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.proceduresDataGridView_CellDoubleClick);
            this.patientProceduresDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.patientProceduresDataGridView_CellFormatting);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "date";
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // operatorTextBoxColumn
            // 
            this.operatorTextBoxColumn.DataPropertyName = "user_name";
            resources.ApplyResources(this.operatorTextBoxColumn, "operatorTextBoxColumn");
            this.operatorTextBoxColumn.Name = "operatorTextBoxColumn";
            this.operatorTextBoxColumn.ReadOnly = true;
            // 
            // codeTextBoxColumn
            // 
            this.codeTextBoxColumn.DataPropertyName = "code";
            resources.ApplyResources(this.codeTextBoxColumn, "codeTextBoxColumn");
            this.codeTextBoxColumn.Name = "codeTextBoxColumn";
            this.codeTextBoxColumn.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "description";
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // transactionsTabPage
            // 
            this.transactionsTabPage.Controls.Add(this.transactionsDataGridView);
            resources.ApplyResources(this.transactionsTabPage, "transactionsTabPage");
            this.transactionsTabPage.Name = "transactionsTabPage";
            this.transactionsTabPage.UseVisualStyleBackColor = true;
            // 
            // patientLabel
            // 
            this.patientLabel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.patientLabel, "patientLabel");
            this.patientLabel.Name = "patientLabel";
            // 
            // patientCaptionLabel
            // 
            this.patientCaptionLabel.BackColor = System.Drawing.Color.White;
            this.patientCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.patientCaptionLabel, "patientCaptionLabel");
            this.patientCaptionLabel.Name = "patientCaptionLabel";
            // 
            // DialogInvoice
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.patientLabel);
            this.Controls.Add(this.patientCaptionLabel);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.totalLabel);
            this.Controls.Add(this.totalCaptionLabel);
            this.Controls.Add(this.totalPendingLabel);
            this.Controls.Add(this.totalPendingCaptionLabel);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.paymentButton);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.descriptionCaptionLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.numberLabel);
            this.Controls.Add(this.totalPaidLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.statusCaptionLabel);
            this.Controls.Add(this.totalPaidCaptionLabel);
            this.Controls.Add(this.numberCaptionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogInvoice";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DialogInvoice_Load);
            ((System.ComponentModel.ISupportInitialize)(this.transactionsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionsBindingSource)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.proceduresTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.patientProceduresDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.patientProceduresBindingSource)).EndInit();
            this.transactionsTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
