/*
 * Shows one claim and its lines in a modal dialog. Setting ClaimId loads the claim header from the
 * claims table into the labels, and loads the lines from claim_lines into a DataTable bound to the
 * grid. The claim's processor is looked up by its stored type name. It turns status integers into
 * text and supplies right-click actions for the selected lines. After an action runs, the affected
 * rows and the header are re-read. Double-clicking a line closes the dialog with OK and hands that
 * line's patient to the caller through RowDblClicked and PatientId.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dalritor
{
    public partial class DialogClaim : FormBase
    {
        /// <summary>
        /// Id of the loaded claim. It is 0 until a claim is loaded, and only LoadClaim writes it.
        /// </summary>
        private int claimId;
        /// <summary>
        /// Backing table for claimLinesBindingSource, replaced on each LoadClaimLines. Grid rows
        /// wrap its rows as DataRowView items.
        /// </summary>
        private DataTable claimLinesTable;
        /// <summary>
        /// Null when the stored processor name matches no known processor. Line statuses then show
        /// as unknown and no context menu appears.
        /// </summary>
        private IClaimProcessor claimProcessor;

        /// <summary>
        /// Set true only by a double-click on a line, so the caller can tell that OK came from a
        /// row and not from the accept button.
        /// </summary>
        public bool RowDblClicked { get; set; } = false;

        /// <summary>
        /// Filled from the double-clicked line's patient_id just before the dialog closes.
        /// </summary>
        public int PatientId { get; set; }

        public int ClaimId
        {
            get => claimId;
            set
            {
                // Setting a different id reloads both header and lines. Setting the same id,
                // including 0 on a fresh dialog, loads nothing.
                if (value != claimId)
                {
                    LoadClaim(value);
                    LoadClaimLines(value);
                }
            }
        }

        public DialogClaim()
        {
            InitializeComponent();
            // Turns maximizing back on after the designer disables it, and sets a minimum size so
            // the header labels and the grid keep their room.
            MaximizeBox = true;
            MinimumSize = new System.Drawing.Size(900, 540);

            // Long status, recipient and total texts are cut with an ellipsis instead of
            // overflowing their labels.
            statusCaptionLabel.AutoEllipsis = true;
            statusLabel.AutoEllipsis = true;
            recipientLabel.AutoEllipsis = true;
            totalCaptionLabel.AutoEllipsis = true;
            totalGrantedCaptionLabel.AutoEllipsis = true;
        }

        /// <summary>
        /// The id is stored before the query, so it stays set even when no claims row matches; in
        /// that case the labels keep their previous text. The number is the id padded to six digits
        /// after SL, so 42 becomes SL000042.
        /// </summary>
        private void LoadClaim(int claimId)
        {
            this.claimId = claimId;
            using(var connection = Database.Connection)
            using(var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `recipient`, `processor`, `total`, `total_granted`, `status` " +
                                      "FROM `claims` " +
                                      "WHERE `id` = ?claimId";
                command.Parameters.Add("?claimId", MySqlDbType.Int32).Value = claimId;
                using(var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        Text = string.Format(Strings.claim_id, "SL", claimId.ToString("D6"));
                        numberLabel.Text = "SL" + claimId.ToString("D6");
                        recipientLabel.Text = (string)reader["recipient"];
                        decimal total = (decimal)reader["total"];
                        decimal totalGranted = (decimal)reader["total_granted"];
                        totalLabel.Text = total.ToString("C");
                        totalGrantedLabel.Text = totalGranted.ToString("C");
                        // With a total of 100, granting 0 gives red, 60 gives orange, and 100 or
                        // more gives green. A total of 0 with 0 granted is also green, since 0 < 0
                        // is false.
                        totalGrantedLabel.ForeColor = totalGranted < total ? totalGranted == 0 ? DalritorColors.Red : DalritorColors.Orange : DalritorColors.Green;
                        // Replaced on each reload. If no processor is found, the status label
                        // keeps its previous text.
                        claimProcessor = ClaimProcessors.FindProcessorByTypeName((string)reader["processor"]);
                        if (!(claimProcessor is null))
                        {
                            int status = (int)reader["status"];
                            statusLabel.Text = claimProcessor.GetStatus(status);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Columns are declared with fixed types before loading, so the grid's DataPropertyName
        /// bindings and the int and decimal casts in the handlers line up. BeginLoadData and
        /// EndLoadData suspend notifications while the rows come in.
        /// </summary>
        private void LoadClaimLines(int claimId)
        {
            claimLinesTable = new DataTable();
            claimLinesTable.Columns.Add("id", typeof(int));
            claimLinesTable.Columns.Add("patient_id", typeof(int));
            claimLinesTable.Columns.Add("patient_name", typeof(string));
            claimLinesTable.Columns.Add("patient_procedure_id", typeof(int));
            claimLinesTable.Columns.Add("description", typeof(string));
            claimLinesTable.Columns.Add("status", typeof(int));
            claimLinesTable.Columns.Add("amount", typeof(decimal));
            claimLinesTable.Columns.Add("amount_granted", typeof(decimal));
            claimLinesTable.BeginLoadData();
            using(var connection = Database.Connection)
            using(var command = connection.CreateCommand())
            {
                // The inner join drops any line whose patient_id has no row in patients, so such
                // lines are not listed.
                command.CommandText = "SELECT cl.`id`, cl.`patient_id`, p.`display_name` AS `patient_name`, cl.`patient_procedure_id`, cl.`description`, cl.`status`, cl.`amount`, cl.`amount_granted` " +
                                      "FROM `claim_lines` cl " +
                                      "JOIN `patients` p ON p.`id` = cl.`patient_id` " +
                                      "WHERE cl.claim_id = ?claimId";
                command.Parameters.Add("?claimId", MySqlDbType.Int32).Value = claimId;
                using(var reader = command.ExecuteReader())
                {
                    claimLinesTable.Load(reader);
                }
            }
            claimLinesTable.EndLoadData();
            // Pointing the binding source at the new table makes the grid show the reloaded lines.
            claimLinesBindingSource.DataSource = claimLinesTable;
        }

        /// <summary>
        /// Draws a white header band 70 pixels tall behind the claim labels, a gray rule along its
        /// bottom edge, and a 5-pixel band in the theme color just below it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, ClientSize.Width, 70));
            e.Graphics.DrawLine(Pens.Gray, new Point(0, 70), new Point(ClientSize.Width, 70));
            using(var brush = new System.Drawing.SolidBrush(Dalritor.Theme.ThemeManager.PetrolDark))
                e.Graphics.FillRectangle(brush, new Rectangle(0, 70, ClientSize.Width, 5));
        }

        /// <summary>
        /// The designer gives acceptButton DialogResult None, so OK is set here. Setting it closes
        /// the dialog when it is shown modally.
        /// </summary>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The status column has no DataPropertyName, so its text is built here from the row's
        /// status integer each time the cell is formatted. With no processor it reads as the
        /// unknown text followed by the number, for example (3). Header cells, with row index -1,
        /// are skipped.
        /// </summary>
        private void claimLinesDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex == statusTextBoxColumn.Index)
            {
                if (claimLinesDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView rowView)
                {
                    int rowClaimId = (int)rowView["id"];
                    int rowStatus = (int)rowView["status"];
                    if (!(claimProcessor is null))
                        e.Value = claimProcessor.GetLineStatus(rowStatus);
                    else
                        e.Value = Strings.unknown + " (" + rowStatus + ")";
                }
            }
        }

        /// <summary>
        /// Re-reads status and both amounts for one line by its id and writes them inside a single
        /// BeginEdit/EndEdit, so the change is committed at once. Invalidating the row repaints it
        /// and reruns the status formatting. If the line no longer exists, the row keeps its old
        /// values.
        /// </summary>
        private void RefreshRow(int rowIndex, DataRowView dataRowView)
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `status`, `amount`, `amount_granted` " +
                                      "FROM `claim_lines` " +
                                      "WHERE `id` = ?claimLineId";
                command.Parameters.Add("?claimLineId", MySqlDbType.Int32).Value = (int)dataRowView["id"];
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        dataRowView.BeginEdit();
                        dataRowView["status"] = (int)reader["status"];
                        dataRowView["amount"] = (decimal)reader["amount"];
                        dataRowView["amount_granted"] = (decimal)reader["amount_granted"];
                        dataRowView.EndEdit();
                    }
                }
            }
            claimLinesDataGridView.InvalidateRow(rowIndex);
        }

        /// <summary>
        /// Runs after a context action succeeds; the selected rows are the ones the action was
        /// built for. LoadClaim then reloads the header, since totals and claim status may have
        /// changed.
        /// </summary>
        private void RefreshSelectedRows()
        {
            foreach(DataGridViewRow row in claimLinesDataGridView.SelectedRows)
                if(row.DataBoundItem is DataRowView dataRowView)
                    RefreshRow(row.Index, dataRowView);
            LoadClaim(claimId);
        }

        /// <summary>
        /// Reacts only to right-clicks on data rows. Clicking an unselected row replaces the
        /// selection with that row. Clicking inside the selection keeps a multi-row selection, so
        /// the actions apply to all selected lines.
        /// </summary>
        private void claimLinesDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 || e.Button != MouseButtons.Right)
                return;
            if (!claimLinesDataGridView.Rows[e.RowIndex].Selected)
            {
                claimLinesDataGridView.ClearSelection();
                claimLinesDataGridView.Rows[e.RowIndex].Selected = true;
            }
            if (!(claimProcessor is null) && claimLinesDataGridView.SelectedRows.Count > 0)
            {
                var claimLinesId = new List<int>();
                foreach(DataGridViewRow row in claimLinesDataGridView.SelectedRows)
                {
                    if (row.DataBoundItem is DataRowView dataRowView)
                        claimLinesId.Add((int)dataRowView["id"]);
                }
                // The menu is rebuilt from the processor's actions for these ids on every
                // right-click. When the processor returns none, no menu is shown.
                var claimActions = claimProcessor.GetActionsForClaimLines(claimLinesId.ToArray());
                if(claimActions.Count() > 0)
                {
                    claimLineContextMenuStrip.Items.Clear();
                    foreach (var claimAction in claimActions)
                    {
                        // Each item's handler uses its own claimAction, because the foreach
                        // variable is fresh on each iteration. The rows are refreshed only when
                        // Execute reports true.
                        var menuItem = new ToolStripMenuItem(claimAction.Description, null, (a, b) =>
                        {
                            bool executed = claimAction.Execute();
                            if(executed)
                                RefreshSelectedRows();
                        });
                        menuItem.Enabled = claimAction.Enabled;
                        claimLineContextMenuStrip.Items.Add(menuItem);
                    }
                    // MousePosition is in screen coordinates, which is what Show(Point) takes.
                    claimLineContextMenuStrip.Show(MousePosition);
                }
            }
        }

        /// <summary>
        /// Double-clicking a data row records its patient and closes the dialog with OK.
        /// Double-clicks on the header row are ignored.
        /// </summary>
        private void claimLinesDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if(e.RowIndex != -1)
            {
                if (claimLinesDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView claimLineTableRow)
                {
                    int patientId = (int)claimLineTableRow["patient_id"];
                    RowDblClicked = true;
                    PatientId = patientId;
                    DialogResult = DialogResult.OK;
                }
            }
        }
        
    }
}
