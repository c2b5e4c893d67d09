/*
 * Shows the claims from the MySQL `claims` table in a read-only grid filtered by status, loading
 * them on a worker thread when the control loads and on each refresh. LoadClaims builds a new
 * DataTable keyed by id and binds it through claimsBindingSource, so the status filter set by the
 * combo box applies to each new table. Cell formatting turns ids into padded codes and status
 * numbers into text from the claim's processor. The context menu, double-click and new-claim
 * dialog let claims change elsewhere; the grid then re-reads one row with RefreshRow or merges new
 * rows into claimsTable with AddClaimsToList.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor
{
    [ToolboxItem(false)]
    public partial class FinancialPageClaims : UserControl
    {
        /// <summary>
        /// Replaced by a new instance on every LoadClaims and null until the first load has run, so
        /// AddClaimsToList needs a completed load before it is called.
        /// </summary>
        private DataTable claimsTable;

        private int[] claimsCounters = new int[8];
        private Dictionary<string, IClaimProcessor> claimProcessors = new Dictionary<string, IClaimProcessor>();

        public FinancialPageClaims()
        {
            InitializeComponent();
            // Runs after InitializeComponent so its styling replaces the designer's settings, such
            // as the currency format of the total columns.
            ModernizeUi();
			AutoScroll = true;

			// Set default selection
			statusComboBox.SelectedIndex = 1;
		}

        /// <summary>
        /// Applies the theme, then restyles both money columns with right-aligned cells and
        /// headers, Consolas and format N2, so 1234.5 shows as 1,234.50 with the current culture's
        /// separators.
        /// </summary>
        private void ModernizeUi()
        {
            BackColor = Theme.ThemeManager.Paper;
            Theme.ThemeManager.PrimaryButton(createButton);
            refreshButton.Image = null;
            Theme.ThemeManager.SecondaryButton(refreshButton);
            refreshButton.Text = "&Refresh";
            claimsDataGridView.BorderStyle = BorderStyle.None;
            claimsDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            var cellFont = new Font("Consolas", 9.75f);
            foreach (var col in new DataGridViewColumn[] { totalTextBoxColumn, totalGrantedTextBoxColumn })
            {
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                col.DefaultCellStyle.Font = cellFont;
                col.DefaultCellStyle.Format = "N2";
            }
        }

        private void claimsDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
			// Header cells (row -1) and rows not backed by a DataRowView keep their raw value.
			if (e.RowIndex == -1 || !(claimsDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView rowData))
                return;

			if (e.ColumnIndex == idTextBoxColumn.Index)
			{
				// Pads the id to six digits behind the prefix, so id 42 shows as SL000042; only
				// the displayed text changes, the bound value stays an integer.
				e.Value = $"SL{((int)rowData["id"]):D6}";
			}
			else if (e.ColumnIndex == statusTextBoxColumn.Index)
			{
				// A status number is turned into text by the processor that owns the claim; if no
				// processor matches the stored name, status 3 shows as the unknown text followed
				// by (3).
				var processor = ClaimProcessors.FindProcessorByTypeName((string)rowData["processor"]);
				var status = (int)rowData["status"];

				if (processor != null)
				{
					e.Value = processor.GetStatus(status);
				}
				else
				{
					e.Value = Strings.unknown + " (" + status.ToString() + ")";
				}
			}
		}
		
		/// <summary>
		/// Re-reads status and both totals of one claim after a dialog or action ran, writing them
		/// between BeginEdit and EndEdit so the binding sees one change. If the query returns no
		/// row, the grid row is left as it was.
		/// </summary>
		private void RefreshRow(int rowIndex, DataRowView rowData)
		{
			using (var conn = Database.Connection)
			using (var cmd = conn.CreateCommand())
			{
				cmd.CommandText =
					"SELECT `status`, `total`, `total_granted` FROM `claims` " +
					"WHERE `id` = ?claimId";
				cmd.Parameters.Add("?claimId", MySqlDbType.Int32).Value = (int)rowData["id"];
			
				using (MySqlDataReader reader = cmd.ExecuteReader())
				{
					if (reader.Read())
					{
						rowData.BeginEdit();
						rowData["status"] = (int)reader["status"];
						rowData["total"] = (decimal)reader["total"];
						rowData["total_granted"] = (decimal)reader["total_granted"];
						rowData.EndEdit();
					}
				}
			}
			
			// Redrawing makes CellFormatting run again, so the new status text is shown.
			// A row whose new status no longer passes the status filter has left the grid.
			if (rowIndex < claimsDataGridView.RowCount)
				claimsDataGridView.InvalidateRow(rowIndex);
		}

		/// <summary>
		/// Only a right click on a data row opens the menu, and that row becomes the sole selection
		/// so the menu clearly acts on it.
		/// </summary>
		private void claimsDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right || e.RowIndex == -1)
			{
				return;
			}
			claimsDataGridView.ClearSelection();
			claimsDataGridView.Rows[e.RowIndex].Selected = true;

			var rowObject = claimsDataGridView.Rows[e.RowIndex].DataBoundItem;
			if (!(rowObject is DataRowView rowData))
			{
				return;
			}
			var claimId = (int)rowData["id"];
			
			// The menu is rebuilt on every click because its handlers capture this row's index and
			// data, and the actions depend on the claim's processor.
			claimContextMenu.Items.Clear();
			claimContextMenu.Items.Add(new ToolStripMenuItem("Details", null, (x, ea) => {
				using (var dialog = new DialogClaim())
				{
					dialog.ClaimId = claimId;
					if (dialog.ShowDialog(this) == DialogResult.OK) {
						RefreshRow(e.RowIndex, rowData);
					}
				}
			}));
			
			var processor = ClaimProcessors.FindProcessorByTypeName((string)rowData["processor"]);
			if (processor != null)
			{
				var actions = processor.GetActionsForClaim(claimId);
				// The separator after Details is added only when the processor offers actions; a
				// null entry in the list adds a further separator.
				if (actions.Count() > 0)
				{
					claimContextMenu.Items.Add(new ToolStripSeparator());
					foreach (var claimAction in actions)
					{
						if (claimAction == null)
						{
							claimContextMenu.Items.Add(new ToolStripSeparator());
						}
						else
						{
							var item = new ToolStripMenuItem(claimAction.Description, null, (x, ea) =>
							{
								// The row is re-read only when Execute returns true.
								if (claimAction.Execute()) {
									RefreshRow(e.RowIndex, rowData);
								}
							});
							item.Enabled = claimAction.Enabled;
							claimContextMenu.Items.Add(item);
						}
					}
				}
			}
			
			claimContextMenu.Show(Cursor.Position);
		}

		/// <summary>
		/// Add claims created elsewhere to the DataGridView.
		/// </summary>
		private void AddClaimsToList(List<int> claimIds)
		{
			// Returning early avoids building `IN ()`, which MySQL rejects as invalid syntax.
			if (claimIds.Count == 0)
			{
				return;
			}

			claimsTable.BeginLoadData();
			using (var conn = Database.Connection)
			using (var cmd = conn.CreateCommand())
			{
				cmd.CommandText = 
					"SELECT id, `date`, `recipient`, `status`, `total`, `total_granted`, `processor` " +
					"FROM `claims` " +
					"WHERE `id` IN (" + string.Join(", ", claimIds) + ")";
				using (var reader = cmd.ExecuteReader())
				{
					// Because id is the primary key, loaded rows whose id already exists update
					// that row instead of adding a second one.
					claimsTable.Load(reader);
				}
			}
			claimsTable.EndLoadData();

			// Each added claim is selected and the grid scrolls to the largest table index among
			// them; rows 3 and 10 scroll to 10.
			var scrollPosition = 0;
			claimsDataGridView.ClearSelection();
			foreach (var claimId in claimIds)
			{
				var claimsRow = claimsTable.Rows.Find(claimId);
				if (claimsRow != null)
				{
					var rowIndex = claimsTable.Rows.IndexOf(claimsRow);
					if (rowIndex != -1)
					{
						claimsDataGridView.Rows[rowIndex].Selected = true;
						if (rowIndex > scrollPosition)
						{
							scrollPosition = rowIndex;
						}
					}
				}
			}
			claimsDataGridView.FirstDisplayedScrollingRowIndex = scrollPosition;
		}

        private void createButton_Click(object sender, EventArgs e)
        {
			using (var dlg = new FormClaimNew())
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					AddClaimsToList(dlg.Claims);
				}
			}
		}

		private void claimsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex == -1 || !(claimsDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView rowData))
				return;

			// When the dialog reports a double-clicked row, the view switches to that patient's
			// treatment instead of re-reading the claim.
			var claimId = (int)rowData["id"];

			using (var dlg = new DialogClaim())
			{
				dlg.ClaimId = claimId;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					if (dlg.RowDblClicked)
					{
						Program.DisplayTreatment(dlg.PatientId);
					}
					else
					{
						RefreshRow(e.RowIndex, rowData);
					}
				}
			}
		}

		private async Task LoadClaims()
        {
			refreshButton.Enabled = false;
			UseWaitCursor = true;
			// A new table on every load, with id as primary key so AddClaimsToList can find and
			// merge rows; BeginLoadData holds back notifications and constraint checks until
			// EndLoadData.
			claimsTable = new DataTable();
			claimsTable.Columns.Add("id", typeof(int));
			claimsTable.Columns.Add("date", typeof(DateTime));
			claimsTable.Columns.Add("recipient", typeof(string));
			claimsTable.Columns.Add("status", typeof(int));
			claimsTable.Columns.Add("total", typeof(decimal));
			claimsTable.Columns.Add("granted", typeof(decimal));
			claimsTable.Columns.Add("processor", typeof(string));
			claimsTable.PrimaryKey = new DataColumn[] { claimsTable.Columns[0] };
			claimsTable.BeginLoadData();
			// The button and cursor come back in the finally block, also when the query fails.
			try
			{
				// The query runs on a worker thread so the UI stays responsive; code after the
				// await resumes on the UI thread, where the bindings can be changed.
				await Task.Run(() => {
					using (var conn = Database.Connection)
					using (var cmd = conn.CreateCommand())
					{
						cmd.CommandText = 
							"SELECT id, `date`, `recipient`, `status`, `total`, `total_granted`, `processor` " +
							"FROM `claims` " +
							"ORDER BY `id`";
						using (var reader = cmd.ExecuteReader())
						{
							claimsTable.Load(reader);
						}
					}
				});
				claimsTable.EndLoadData();
				claimsBindingSource.DataSource = claimsTable;
				// Mono's DataGridView maps its columns only when its own DataSource is set, so it is set
				// again once the binding source holds the loaded table.
				claimsDataGridView.DataSource = null;
				claimsDataGridView.DataSource = claimsBindingSource;
			}
			finally
			{
				refreshButton.Enabled = true;
				UseWaitCursor = false;
			}
		}

		private void statusComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Item 0 shows every claim; items 1 to 3 show the claims with status 0 (open),
			// 1 (accepted) and 2 (rejected). The BindingSource keeps the filter across reloads.
			if (statusComboBox.SelectedIndex > 0)
				claimsBindingSource.Filter = $"status = {statusComboBox.SelectedIndex - 1}";
			else
				claimsBindingSource.RemoveFilter();
		}

		private void FinancialPageClaims_Load(object sender, EventArgs e)
		{
			refreshButton_Click(sender, e);
		}

		/// <summary>
		/// Declared async void as an event handler; FinancialPageClaims_Load calls it too, so the
		/// first load and later refreshes follow the same path.
		/// </summary>
		private async void refreshButton_Click(object sender, EventArgs e)
		{
			await LoadClaims();
		}
	}
}
