/*
 * Lets the user browse, pick and edit procedures, grouped into categories within a chosen
 * procedure list, stored in the MySQL tables procedure_lists, procedure_categories and procedures.
 * The constructor fills the list combo box. Picking a list stores its id in procedureListId,
 * refills the category list box, and loads that list's procedures into an in-memory DataTable. A
 * BindingSource filter on the category id, or on the search text, decides which procedures the
 * grid shows. Most edits write to the database first and then update the table or list box in
 * place rather than reloading. After an OK result, callers read ProcedureId and ProcedureCode.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Theme;

namespace Dalritor
{
	public class DialogProcedureList : FormBase
	{
		/// <summary>
		/// Combo box item for one procedure list; ToString supplies the text the combo shows, while
		/// the owner-draw handler paints Name directly.
		/// </summary>
		private class ProcedureList
		{
			public int Id { get; }
			public string Name { get; }

			public ProcedureList(int id, string name)
			{
				Id = id;
				Name = name;
			}

			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// List box item for one category; Description is settable so UpdateCategory can rename the
		/// item in place before the list box repaints.
		/// </summary>
		private class ProcedureCategory
		{
			public int Id { get; }
			public string Description { get; set; }

			public ProcedureCategory(int id, string description)
			{
				Id = id;
				Description = description;
			}

			public override string ToString()
			{
				return Description;
			}
		}

		/// <summary>
		/// In-memory copy of every procedure in the current list, across all categories; the grid
		/// sees it only through proceduresBindingSource and its Filter. Stays null until the first
		/// LoadProcedures.
		/// </summary>
		private DataTable proceduresTable;
		/// <summary>
		/// Id of the list whose categories and procedures are loaded; used as the parameter in
		/// every query and insert. Starts at 0, so the first combo selection always counts as a
		/// change.
		/// </summary>
		private int procedureListId;
		/// <summary>
		/// Id from the procedure_list_id preference, read on each LoadProcedureLists; the combo
		/// draw handler shows this list in bold with a suffix.
		/// </summary>
		private int activeProcedureListId;
		/// <summary>
		/// Set only through SetReadOnly; while true, right-clicking a row shows no context menu.
		/// </summary>
		private bool isReadyOnly;
		/// <summary>
		/// When true, double-clicking a row opens the edit dialog instead of accepting the
		/// selection.
		/// </summary>
		private bool editOnClick;
		private System.ComponentModel.IContainer components;
		private Button cancelButton;
		private Button acceptButton;
		private ImageList proceduresTreeViewImageList;
		private DataGridView proceduresDataGridView;
		private ContextMenuStrip procedureContextMenuStrip;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem deleteToolStripMenuItem;
		private Button newButton;
		private ImageList imageListIcons;
		private BindingSource proceduresBindingSource;
		private ListBox procedureCategoryListBox;
		private Label categoryLabel;
		private Label proceduresLabel;
		private DataGridViewTextBoxColumn codeTextBoxColumn;
		private DataGridViewTextBoxColumn descriptionTextBoxColumn;
		private DataGridViewTextBoxColumn priceTextBoxColumn;
		private ComboBox procedureListComboBox;
		private Button procedureListButton;
		private PictureBox iconPictureBox;
		private Button addCategoryButton;
		private Button deleteCategoryButton;
		private Button editCategoryButton;
		private System.Windows.Forms.TextBox txtSearchProcedures;

        /// <summary>
        /// Reads the id column of the single selected bound row; returns 0 when no row is selected,
        /// so callers can treat 0 as no selection.
        /// </summary>
        public int ProcedureId
		{
			get
			{
				if (proceduresDataGridView.SelectedRows.Count > 0)
				{
					if (proceduresDataGridView.SelectedRows[0].DataBoundItem is DataRowView dataRowView)
					{
						return (int)dataRowView["id"];
					}
				}

				return 0;
			}
		}

		/// <summary>
		/// Same lookup as ProcedureId but for the code column; returns an empty string when nothing
		/// is selected.
		/// </summary>
		public string ProcedureCode
		{
			get
			{
                if (proceduresDataGridView.SelectedRows.Count > 0)
				{
					if (proceduresDataGridView.SelectedRows[0].DataBoundItem is DataRowView dataRowView)
					{
						return (string)dataRowView["code"];
					}
				}

				return "";
			}
		}

		/// <summary>
		/// Reads the id of the selected category, or 0 when none is selected.
		/// </summary>
		public int ProcedureCategoryId
		{
			get
			{
				if (procedureCategoryListBox.SelectedItem is ProcedureCategory procedureCategory)
				{
					return procedureCategory.Id;
				}

				return 0;
			}
			// Walks the items and selects the first one whose id matches; with no match the
			// current selection is left as it is.
			set
			{
				foreach (ProcedureCategory procedureCategory in procedureCategoryListBox.Items)
				{
					if (procedureCategory.Id == value)
					{
						procedureCategoryListBox.SelectedItem = procedureCategory;
						return;
					}
				}
			}
		}

		/// <summary>
		/// The size and border settings override those InitializeComponent applies, so the dialog
		/// can be resized.
		/// </summary>
		public DialogProcedureList()
		{
			InitializeComponent();

			FormBorderStyle = FormBorderStyle.Sizable;
			MaximizeBox = true;
			this.MinimumSize = new Size(860, 560);
			ModernizeUi();

			// Any exception from loading the lists is caught and discarded, so the dialog still
			// opens with an empty combo box.
			try
			{
				LoadProcedureLists();
			}
			catch (Exception)
			{
			}

			// Non-administrators get the read-only view, which hides the add and category buttons
			// and disables list management.
			if (!Program.User.Administrator)
			{
				SetReadOnly(true);
			}
		}

		/// <summary>
		/// Replaces the designer's icon images with themed pill buttons and text glyphs; the last
		/// line raises the minimum size above the 860x560 set just before this call.
		/// </summary>
		private void ModernizeUi()
		{
			iconPictureBox.Visible = false;
			ThemeManager.Section(categoryLabel);
			ThemeManager.Section(proceduresLabel);

			acceptButton.Image = null;
			cancelButton.Image = null;
			newButton.Image = null;
			DialogChrome.Pillify(acceptButton, primary: true);
			DialogChrome.Pillify(cancelButton);
			DialogChrome.Pillify(newButton);

			addCategoryButton.Image = null;
			addCategoryButton.Text = "+";
			editCategoryButton.Image = null;
			editCategoryButton.Text = "✎";
			deleteCategoryButton.Image = null;
			deleteCategoryButton.Text = "−";

			priceTextBoxColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.MinimumSize = new Size(900, 640);
		}

		/// <summary>
		/// Refills the combo box with the active lists, sorted by description, and reselects the
		/// earlier choice when it is still present.
		/// </summary>
		private void LoadProcedureLists()
		{
			// This local hides the field of the same name; it only holds the id to reselect.
			int procedureListId = 0;
			if (procedureListComboBox.SelectedItem is ProcedureList procedureList)
			{
				procedureListId = procedureList.Id;
			}

			procedureListComboBox.Items.Clear();

			using (MySqlConnection conn = Database.Connection)
			{
				// The preference is read on every call, so the bold marker follows changes made in
				// DialogProcedureLists.
				activeProcedureListId = Preferences.GetInt("procedure_list_id", 0);

				// On the first load nothing is selected yet, so the list from the preference is
				// chosen; for example a preference of 3 selects the list with id 3 if it is
				// active.
				if (procedureListId == 0)
				{
					procedureListId = activeProcedureListId;
				}

				using (MySqlCommand command = conn.CreateCommand())
				{
					command.CommandText = "SELECT `id`, `description` " +
						"FROM `procedure_lists` " +
						"WHERE `active` = 1 " +
						"ORDER BY `description`";

					using (MySqlDataReader dataReader = command.ExecuteReader())
					{
						while (dataReader.Read())
						{
							var p = new ProcedureList((int)dataReader["id"], (string)dataReader["description"]);
							procedureListComboBox.Items.Add(p);

							// Setting SelectedItem inside the read loop raises
							// SelectedIndexChanged at once, and that handler loads categories and
							// procedures through its own Database.Connection while this reader is
							// still open.
							if (p.Id == procedureListId)
							{
								procedureListComboBox.SelectedItem = p;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears and refills the category list box for procedureListId; database errors are
		/// discarded, leaving the box empty.
		/// </summary>
		private void LoadProcedureCategories()
		{
			procedureCategoryListBox.Items.Clear();

			try
			{
				using (MySqlConnection conn = Database.Connection)
				{
					using (MySqlCommand command = conn.CreateCommand())
					{
						command.CommandText = "SELECT `id`, `description` " +
							"FROM `procedure_categories` " +
							"WHERE `procedure_list_id` = ?procedureListId " +
							"ORDER BY `description`";
						command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;

						using (MySqlDataReader dataReader = command.ExecuteReader())
						{
							while (dataReader.Read())
							{
								var procedureCategory = new ProcedureCategory((int)dataReader["id"], (string)dataReader["description"]);
								procedureCategoryListBox.Items.Add(procedureCategory);
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
			
			// Selecting the first category raises SelectedIndexChanged. On the first load
			// proceduresTable is still null at this point, so that handler only removes the
			// filter.
			if (procedureCategoryListBox.Items.Count > 0)
			{
				procedureCategoryListBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Builds a fresh table with fixed column types, so the grid's code, description and price
		/// columns bind to known names even when the query fails and the table stays empty.
		/// </summary>
		private void LoadProcedures()
		{
			proceduresTable = new DataTable();
			proceduresTable.Columns.Add("id", typeof(int));
			proceduresTable.Columns.Add("procedure_category_id", typeof(int));
			proceduresTable.Columns.Add("code", typeof(string));
			proceduresTable.Columns.Add("description", typeof(string));
			proceduresTable.Columns.Add("price", typeof(decimal));
			proceduresTable.Columns.Add("code_fixed", typeof(bool));
			proceduresTable.Columns.Add("classification", typeof(string));

			// BeginLoadData suspends notifications and constraint checks while the reader fills
			// the table; EndLoadData runs even after a failed query.
			proceduresTable.BeginLoadData();

			try
			{
				using (MySqlConnection conn = Database.Connection)
				{
					using (MySqlCommand command = conn.CreateCommand())
					{
						command.CommandText = "SELECT `id`, `procedure_category_id`, `code`, `description`, `price`, `code_fixed`, `classification` " +
							"FROM `procedures` " +
							"WHERE `procedure_list_id` = ?procedureListId " +
							"ORDER BY `procedure_category_id`, `code`";
						command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;

						using (MySqlDataReader dataReader = command.ExecuteReader())
						{
							proceduresTable.Load(dataReader);
						}
					}
				}
			}
			catch (Exception)
			{
			}

			proceduresTable.EndLoadData();

			// Handing the new table to the binding source replaces the old data, but any earlier
			// Filter string stays on the binding source.
			proceduresBindingSource.DataSource = proceduresTable;

			// Called directly because the category was selected before this table existed; this
			// applies the category filter, which clears any search filter.
			procedureCategoryListBox_SelectedIndexChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Closes with OK only when a bound row is selected (ProcedureId above 0); otherwise the
		/// click does nothing.
		/// </summary>
		private void acceptButton_Click(object sender, EventArgs e)
		{
            if (ProcedureId > 0)
            {
                DialogResult = DialogResult.OK;
            }
		}

		/// <summary>
		/// Callers set this before showing the dialog to choose what a double-click does.
		/// </summary>
		public void SetEditMode(bool editMode)
		{
			editOnClick = editMode;
		}

		/// <summary>
		/// Double-click either edits the row or acts like the accept button, depending on
		/// editOnClick.
		/// </summary>
		private void proceduresDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (editOnClick)
			{
				editToolStripMenuItem_Click(sender, e);
				return;
			}

			acceptButton_Click(sender, e);
		}

		

		/// <summary>
		/// Writes all the edited fields to the database, then copies them into the bound row so the
		/// grid updates without a reload. If the new category differs from the filtered one, the
		/// row leaves the current view. The flags value goes to the element_flags column only.
		/// </summary>
		private void UpdateProcedure(int rowIndex, DataRowView dataRowView, int procedureCategoryId, string code, string description, decimal price, int flags, string classification)
		{
			using (MySqlConnection conn = Database.Connection)
			{
				using (MySqlCommand command = conn.CreateCommand())
                                {
                                        command.CommandText = "UPDATE `procedures` SET `procedure_category_id` = ?procedureCategoryId, `code` = ?code, `description` = ?description, `price` = ?price, `element_flags` = ?flags, `classification` = ?classification WHERE `id` = ?procedureId";
                                        command.Parameters.Add("?procedureCategoryId", MySqlDbType.Int32).Value = procedureCategoryId;
                                        command.Parameters.Add("?code", MySqlDbType.VarChar).Value = code;
                                        command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
                                        command.Parameters.Add("?price", MySqlDbType.Decimal).Value = price;
                                        command.Parameters.Add("?flags", MySqlDbType.Int32).Value = flags;
                                        command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = (int)dataRowView["id"];
                                        command.Parameters.Add("?classification", MySqlDbType.VarChar).Value = classification;

                                        command.ExecuteNonQuery();
                                }
                        }

                        // The row copy happens after ExecuteNonQuery, so a failed update throws
                        // before the grid changes.
                        dataRowView.BeginEdit();
                        dataRowView["procedure_category_id"] = procedureCategoryId;
                        dataRowView["code"] = code;
                        dataRowView["description"] = description;
                        dataRowView["price"] = price;
                        dataRowView["classification"] = classification;
                        dataRowView.EndEdit();
                }



                /// <summary>
                /// Opens DialogProcedure for the selected row and, on OK, saves its values through
                /// UpdateProcedure.
                /// </summary>
                private void editToolStripMenuItem_Click(object sender, EventArgs e)
                {
                        if (proceduresDataGridView.SelectedRows.Count == 0)
                        {
                                return;
                        }

                        if (!(proceduresDataGridView.SelectedRows[0].DataBoundItem is DataRowView dataRowView))
                        {
                                return;
                        }

                        using (DialogProcedure dialogProcedure = new DialogProcedure())
                        {
                                dialogProcedure.ProcedureListId = procedureListId;
                                dialogProcedure.ProcedureId = (int)dataRowView["id"];
                                // "as string" yields null when the column holds DBNull, so the
                                // dialog gets null rather than a cast exception.
                                dialogProcedure.Classification = dataRowView["classification"] as string;

                                if (dialogProcedure.ShowDialog(this) == DialogResult.OK)
                                {
                                        UpdateProcedure(proceduresDataGridView.SelectedRows[0].Index,
dataRowView, dialogProcedure.ProcedureCategoryId, dialogProcedure.Code,
dialogProcedure.Description, dialogProcedure.Price, dialogProcedure.Flags,
dialogProcedure.Classification);
                                }
                        }
                }

		/// <summary>
		/// On a right-click over a data row (RowIndex -1 is the header), selects that row first, so
		/// the edit and delete handlers act on the clicked row, then shows the menu at the cursor.
		/// </summary>
		private void proceduresDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && !isReadyOnly)
			{
				if (e.RowIndex != -1)
				{
					if (proceduresDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView)
					{
						proceduresDataGridView.Rows[e.RowIndex].Selected = true;
						deleteToolStripMenuItem.Enabled = Program.User.Administrator;
						procedureContextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
					}
				}
			}
		}

		/// <summary>
		/// Only acts when the state changes; isReadyOnly starts false, so SetReadOnly(false) on a
		/// new dialog changes nothing.
		/// </summary>
		public void SetReadOnly(bool readOnly)
		{
			if (isReadyOnly != readOnly)
			{
				isReadyOnly = readOnly;
				newButton.Visible = !readOnly;
				procedureListButton.Enabled = !readOnly;
				addCategoryButton.Visible = !readOnly;
				editCategoryButton.Visible = !readOnly;
				deleteCategoryButton.Visible = !readOnly;
			}
		}

		/// <summary>
		/// Deletes the database row first, then marks the bound row deleted, which removes it from
		/// the filtered view.
		/// </summary>
		private void DeleteProcedure(DataRowView dataRowView)
		{
			int procedureId = (int)dataRowView["id"];

			using (MySqlConnection conn = Database.Connection)
			{
				using (MySqlCommand command = conn.CreateCommand())
				{
					command.CommandText = "DELETE FROM `procedures` " +
						"WHERE `id` = ?procedureId";
					command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = procedureId;
					command.ExecuteNonQuery();
				}
			}

			// DataRowView.Delete removes an added row outright and marks a loaded row as Deleted;
			// either way the binding source stops listing it.
			dataRowView.Delete();
		}

		/// <summary>
		/// Asks for confirmation with No as the default button, showing the code and description of
		/// the row, before deleting it.
		/// </summary>
		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (proceduresDataGridView.SelectedRows.Count > 0)
			{
				if (proceduresDataGridView.SelectedRows[0].DataBoundItem is DataRowView dataRowView)
				{
					if (MessageBox.Show(string.Format(Strings.confirm_delete_procedure, (string)dataRowView["code"], (string)dataRowView["description"]), Strings.procedure, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						DeleteProcedure(dataRowView);
					}
				}
			}
		}

		/// <summary>
		/// Inserts a procedure into the current list and, when MySQL reports a new id, adds the
		/// matching row to the table so the grid shows it under its category filter.
		/// </summary>
		private void CreateProcedure(int procedureCategoryId, string code, string description, decimal price, int flags, string classification)
		{
			using (MySqlConnection conn = Database.Connection)
			{
				using (MySqlCommand command = conn.CreateCommand())
				{
					command.CommandText = "INSERT INTO `procedures` " +
						"(`procedure_category_id`, `procedure_list_id`, `code`, `description`, `price`, `element_flags`, `classification`) " +
						"VALUES (?procedureCategoryId, ?procedureListId, ?code, ?description, ?price, ?flags, ?classification)";
					command.Parameters.Add("?procedureCategoryId", MySqlDbType.Int32).Value = procedureCategoryId;
					command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;
					command.Parameters.Add("?code", MySqlDbType.VarChar).Value = code;
					command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
					command.Parameters.Add("?price", MySqlDbType.Decimal).Value = price;
					command.Parameters.Add("?flags", MySqlDbType.Int32).Value = flags;
					command.Parameters.Add("?classification", MySqlDbType.VarChar).Value = classification;
					command.ExecuteNonQuery();

					// LastInsertedId comes from the command just run; a value of 0 or less leaves
					// the table unchanged.
					int id = Convert.ToInt32(command.LastInsertedId);
					if (id > 0)
					{
						// The values must follow the column order set up in LoadProcedures;
						// code_fixed is always false for new rows.
						proceduresTable.Rows.Add(new object[] { id, procedureCategoryId, code, description, price, false, classification });
					}
				}
			}
		}

		/// <summary>
		/// New procedures need a selected category, which is passed to the dialog as its starting
		/// value; the dialog may return another one.
		/// </summary>
		private void newButton_Click(object sender, EventArgs e)
		{
			if (!(procedureCategoryListBox.SelectedItem is ProcedureCategory procedureCategory))
			{
				return;
			}

			using (DialogProcedure dialogProcedure = new DialogProcedure())
			{
				dialogProcedure.ProcedureListId = procedureListId;
				dialogProcedure.ProcedureCategoryId = procedureCategory.Id;

                if (dialogProcedure.ShowDialog(this) == DialogResult.OK)
                {
                    CreateProcedure(dialogProcedure.ProcedureCategoryId, dialogProcedure.Code, dialogProcedure.Description, dialogProcedure.Price, dialogProcedure.Flags, dialogProcedure.Classification);
                }
			}
		}

		/// <summary>
		/// Keeps the accept button in step with whether a row is selected.
		/// </summary>
		private void proceduresDataGridView_SelectionChanged(object sender, EventArgs e)
		{
			acceptButton.Enabled = (proceduresDataGridView.SelectedRows.Count > 0);
		}

		/// <summary>
		/// Filters the grid to the selected category once the table exists. Before that it removes
		/// the filter. Either way the edit and delete category buttons are enabled only while a
		/// category is selected.
		/// </summary>
		private void procedureCategoryListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (proceduresTable != null)
			{
				if (procedureCategoryListBox.SelectedItem is ProcedureCategory procedureCategory)
				{
					proceduresBindingSource.Filter = "procedure_category_id = " + procedureCategory.Id;
				}
			}
			else
			{
				// The removal happens only while proceduresTable is null; with a table and no
				// selected category, the previous filter is kept.
				proceduresBindingSource.RemoveFilter();
			}

			// Both buttons get the same result in one assignment.
			deleteCategoryButton.Enabled = editCategoryButton.Enabled = (procedureCategoryListBox.SelectedItem is ProcedureCategory);
		}

		/// <summary>
		/// Owner-draws each category with a themed background, a narrow accent bar and the
		/// description text. Index -1 arrives when the box has no items.
		/// </summary>
		private void procedureCategoryListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index == -1)
			{
				return;
			}

			if (procedureCategoryListBox.Items[e.Index] is ProcedureCategory procedureCategory)
			{
				bool selected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);

				// The brushes are disposed after each fill, since each DrawItem call creates new
				// ones.
				using (var bgBrush = new SolidBrush(selected ? ThemeManager.PetrolTint : ThemeManager.PaperHigh))
				{
					e.Graphics.FillRectangle(bgBrush, e.Bounds);
				}

				// Left accent tab
				using (var tabBrush = new SolidBrush(selected ? ThemeManager.Petrol : ThemeManager.Line))
				{
					// The bar starts 4 px in from the left and top and is 3 px wide; for a 20 px
					// item it is 20 - 8 = 12 px tall.
					e.Graphics.FillRectangle(tabBrush, new Rectangle(e.Bounds.X + 4, e.Bounds.Y + 4, 3, e.Bounds.Height - 8));
				}

				// The text starts 14 px from the left edge, clear of the accent bar, and is
				// centred vertically.
				TextRenderer.DrawText(e.Graphics, procedureCategory.Description, procedureCategoryListBox.Font,
					System.Drawing.Rectangle.FromLTRB(e.Bounds.Left + 14, e.Bounds.Top, e.Bounds.Right, e.Bounds.Bottom),
					ThemeManager.Ink, TextFormatFlags.VerticalCenter);
			}
		}

		/// <summary>
		/// Reloads only when the chosen list differs from the loaded one, so choosing the same list
		/// again, or reselecting it in LoadProcedureLists, does no extra queries.
		/// </summary>
		private void procedureListComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (procedureListComboBox.SelectedItem is ProcedureList procedureList && procedureList.Id != procedureListId)
			{
				procedureListId = procedureList.Id;
				LoadProcedureCategories();
				LoadProcedures();
			}
		}

		/// <summary>
		/// After DialogProcedureLists closes, whatever its result, the combo is rebuilt so renamed,
		/// deactivated or newly active lists show up.
		/// </summary>
		private void procedureListButton_Click(object sender, EventArgs e)
		{
			using (var dialog = new DialogProcedureLists())
			{
				dialog.ShowDialog(this);
				LoadProcedureLists();
			}
		}

		/// <summary>
		/// Draws each list name, using bold for the list matching activeProcedureListId and adding
		/// a resource suffix after it.
		/// </summary>
		private void procedureListComboBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index == -1)
			{
				return;
			}

			if (procedureListComboBox.Items[e.Index] is ProcedureList procedureList)
			{
				e.DrawBackground();

				Color foreColor = ((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText);

				var normalFont = procedureListComboBox.Font;
				// The bold font is built from the combo's own font, so both share size and family.
				var font = activeProcedureListId == procedureList.Id ? new Font(normalFont, FontStyle.Bold) : normalFont;

				TextRenderer.DrawText(e.Graphics, procedureList.Name, font,
					System.Drawing.Rectangle.FromLTRB(e.Bounds.Left + 2, e.Bounds.Top - 1, e.Bounds.Right, e.Bounds.Bottom),
					foreColor, TextFormatFlags.VerticalCenter);

				// The suffix begins where the measured bold name ends; for example, a name 80 px
				// wide places the suffix at Left + 80.
				if (activeProcedureListId == procedureList.Id)
				{
					int width = TextRenderer.MeasureText(procedureList.Name, font).Width;
					TextRenderer.DrawText(e.Graphics, Resources.lang_procedure_list_active, procedureListComboBox.Font,
						System.Drawing.Rectangle.FromLTRB(e.Bounds.Left + width, e.Bounds.Top - 1, e.Bounds.Right, e.Bounds.Bottom),
						foreColor, TextFormatFlags.VerticalCenter);
				}
			}
		}

		/// <summary>
		/// Any answer other than No deletes the category.
		/// </summary>
		private void deleteCategoryButton_Click(object sender, EventArgs e)
		{
			if (procedureCategoryListBox.SelectedItem is ProcedureCategory procedureCategory)
			{
				if (MessageBox.Show(Resources.lang_procedure_category_delete_confirm, Resources.lang_procedure_category_delete, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
				{
					DeleteCategory(procedureCategory);
				}
			}
		}

		/// <summary>
		/// Deletes the category row, then removes the item from the list box. Procedures already in
		/// the table keep their old category id.
		/// </summary>
		private void DeleteCategory(ProcedureCategory procedureCategory)
		{
			using (MySqlConnection conn = Database.Connection)
			{
				using (MySqlCommand command = conn.CreateCommand())
				{
					command.CommandText = "DELETE FROM `procedure_categories` " +
						"WHERE `id` = ?procedureCategoryId";
					command.Parameters.Add("?procedureCategoryId", MySqlDbType.Int32).Value = procedureCategory.Id;
					command.ExecuteNonQuery();
				}
			}

			// Removing the selected item changes the selection, which reruns SelectedIndexChanged
			// and updates the buttons and the filter.
			procedureCategoryListBox.Items.Remove(procedureCategory);
		}

		/// <summary>
		/// Inserts a category for the current list. When MySQL returns a new id, it appends the
		/// category and selects it, which filters the grid to its (empty) set of procedures.
		/// </summary>
		private void CreateCategory(string description)
		{
            using (MySqlConnection conn = Database.Connection)
            {
                using (MySqlCommand command = conn.CreateCommand())
                {
                    command.CommandText = "INSERT INTO `procedure_categories` (`procedure_list_id`, `description`) " +
                        "VALUES (?procedureListId, ?description)";
                    command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;
                    command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
                    command.ExecuteNonQuery();

                    int id = Convert.ToInt32(command.LastInsertedId);
                    if (id > 0)
                    {
                        var procedureCategory = new ProcedureCategory(id, description);

                        procedureCategoryListBox.Items.Add(procedureCategory);

                        // The new item is appended at the end of the list box rather than in
                        // sorted order; the database ORDER BY applies only on reload.
                        procedureCategoryListBox.SelectedItem = procedureCategory;
                    }
                }
            }
		}

		/// <summary>
		/// Renames a category in the database and in its list box item.
		/// </summary>
		private void UpdateCategory(ProcedureCategory procedureCategory, string newDescription)
		{
			// An unchanged description skips the database round trip.
			if (procedureCategory.Description == newDescription)
			{
				return;
			}

			// The item is renamed before the UPDATE runs, so if the command throws, the list box
			// shows the new name.
			procedureCategory.Description = newDescription;

			using (MySqlConnection conn = Database.Connection)
			{
				using (MySqlCommand command = conn.CreateCommand())
				{
					command.CommandText = "UPDATE `procedure_categories` " +
						"SET `description` = ?description " +
						"WHERE `id` = ?procedureCategoryId";
					command.Parameters.Add("?procedureCategoryId", MySqlDbType.Int32).Value = procedureCategory.Id;
					command.Parameters.Add("?description", MySqlDbType.VarChar).Value = newDescription;
					command.ExecuteNonQuery();
				}
			}

			// The list box is owner-drawn from the item object, so repainting is enough to show
			// the new text.
			procedureCategoryListBox.Invalidate();
		}

		/// <summary>
		/// Opens an empty category dialog and creates the category only on OK.
		/// </summary>
		private void addCategoryButton_Click(object sender, EventArgs e)
		{
			using (DialogProcedureCategory dialogProcedureCategory = new DialogProcedureCategory())
			{
				if (dialogProcedureCategory.ShowDialog(this) == DialogResult.OK)
				{
					CreateCategory(dialogProcedureCategory.Description);
				}
			}
		}

		/// <summary>
		/// The edit button is visible only outside read-only mode, so double-clicking opens the
		/// editor only for users who may edit.
		/// </summary>
		private void procedureCategoryListBox_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (editCategoryButton.Visible)
			{
				editCategoryButton_Click(sender, e);
			}
		}

		/// <summary>
		/// Opens the category dialog prefilled with the current description and applies the change
		/// on OK.
		/// </summary>
		private void editCategoryButton_Click(object sender, EventArgs e)
		{
			if (!(procedureCategoryListBox.SelectedItem is ProcedureCategory procedureCategory))
			{
				return;
			}

			using (DialogProcedureCategory dialogProcedureCategory = new DialogProcedureCategory())
			{
				dialogProcedureCategory.Description = procedureCategory.Description;

				if (dialogProcedureCategory.ShowDialog(this) == DialogResult.OK)
				{
					UpdateCategory(procedureCategory, dialogProcedureCategory.Description);
				}
			}
		}

		/// <summary>
		/// On focus, clears the placeholder text and switches to the normal ink colour; text the
		/// user typed is kept.
		/// </summary>
		private void txtSearchProcedures_Enter(object sender, EventArgs e)
		{
			if (txtSearchProcedures.Text == "Search All Procedures")
			{
				txtSearchProcedures.Text = "";
				txtSearchProcedures.ForeColor = ThemeManager.Ink;
			}
		}

		/// <summary>
		/// On leaving an empty box, restores the placeholder in the softer colour.
		/// </summary>
		private void txtSearchProcedures_Leave(object sender, EventArgs e)
		{
			if (txtSearchProcedures.Text == "")
			{
				txtSearchProcedures.Text = "Search All Procedures";
				txtSearchProcedures.ForeColor = ThemeManager.InkSoft;
			}
		}

		/// <summary>
		/// Text other than the placeholder or blank filters the whole list by description, ignoring
		/// the category. Otherwise it falls back to the selected category's filter.
		/// </summary>
		private void txtSearchProcedures_TextChanged(object sender, EventArgs e)
		{
			string search = txtSearchProcedures.Text;
            if (!string.IsNullOrWhiteSpace(search) && search != "Search All Procedures")
            {
                // The search is a DataView LIKE filter: "%" on both sides matches the text
                // anywhere, and the escaped value keeps quotes and wildcards literal.
                proceduresBindingSource.Filter = "description LIKE '%" + EscapeFilterValue(search) + "%'";
            }
            else if (procedureCategoryListBox.SelectedItem is ProcedureCategory selectedCategory)
            {
                // With no selected category the previous filter is left in place.
                proceduresBindingSource.Filter = "procedure_category_id = " + selectedCategory.Id;
            }
		}

		/// <summary>
		/// Escapes text for a DataColumn expression string literal. Wildcard and bracket characters
		/// are wrapped in brackets, and single quotes are doubled; for example "50% 'A'" becomes
		/// "50[%] ''A''".
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			var builder = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				// Brackets make '*' and '%' literal characters inside LIKE, and the bracket
				// characters themselves are wrapped the same way.
				if (c == '[' || c == ']' || c == '*' || c == '%')
				{
					builder.Append('[').Append(c).Append(']');
				}
				else if (c == '\'')
				{
					builder.Append("''");
				}
				else
				{
					builder.Append(c);
				}
			}

			return builder.ToString();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components holds the designer-owned image lists, binding source and context menu, so
			// disposing it frees them with the form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogProcedureList));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.proceduresTreeViewImageList = new System.Windows.Forms.ImageList(this.components);
			this.cancelButton = new System.Windows.Forms.Button();
			this.acceptButton = new System.Windows.Forms.Button();
			this.proceduresDataGridView = new System.Windows.Forms.DataGridView();
			this.codeTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.descriptionTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.priceTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.proceduresBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.procedureContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newButton = new System.Windows.Forms.Button();
			this.imageListIcons = new System.Windows.Forms.ImageList(this.components);
			this.procedureCategoryListBox = new System.Windows.Forms.ListBox();
			this.categoryLabel = new System.Windows.Forms.Label();
			this.proceduresLabel = new System.Windows.Forms.Label();
			this.procedureListComboBox = new System.Windows.Forms.ComboBox();
			this.procedureListButton = new System.Windows.Forms.Button();
			this.iconPictureBox = new System.Windows.Forms.PictureBox();
			this.addCategoryButton = new System.Windows.Forms.Button();
			this.deleteCategoryButton = new System.Windows.Forms.Button();
			this.editCategoryButton = new System.Windows.Forms.Button();
			this.txtSearchProcedures = new System.Windows.Forms.TextBox();

            ((System.ComponentModel.ISupportInitialize)(this.proceduresDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.proceduresBindingSource)).BeginInit();
            this.procedureContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.SuspendLayout();
			// 
			// proceduresTreeViewImageList
			// 
			this.proceduresTreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("proceduresTreeViewImageList.ImageStream")));
			this.proceduresTreeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.proceduresTreeViewImageList.Images.SetKeyName(0, "folder.png");
			this.proceduresTreeViewImageList.Images.SetKeyName(1, "folder_blue.png");
			this.proceduresTreeViewImageList.Images.SetKeyName(2, "lightning.png");
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Image = global::Dalritor.Resources.cancel;
			this.cancelButton.Name = "cancelButton";
			// 
			// acceptButton
			// 
			resources.ApplyResources(this.acceptButton, "acceptButton");
			this.acceptButton.Image = global::Dalritor.Resources.tick;
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// proceduresDataGridView
			// 
			this.proceduresDataGridView.AllowUserToAddRows = false;
			this.proceduresDataGridView.AllowUserToDeleteRows = false;
			this.proceduresDataGridView.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.proceduresDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.proceduresDataGridView, "proceduresDataGridView");
			this.proceduresDataGridView.AutoGenerateColumns = false;
			this.proceduresDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.proceduresDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codeTextBoxColumn,
            this.descriptionTextBoxColumn,
            this.priceTextBoxColumn});
			this.proceduresDataGridView.DataSource = this.proceduresBindingSource;
			this.proceduresDataGridView.EnableHeadersVisualStyles = false;
			this.proceduresDataGridView.MultiSelect = false;
			this.proceduresDataGridView.Name = "proceduresDataGridView";
			this.proceduresDataGridView.ReadOnly = true;
			this.proceduresDataGridView.RowHeadersVisible = false;
			this.proceduresDataGridView.RowTemplate.Height = 26;
			this.proceduresDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.proceduresDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.proceduresDataGridView_CellDoubleClick);
			this.proceduresDataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.proceduresDataGridView_CellMouseClick);
			this.proceduresDataGridView.SelectionChanged += new System.EventHandler(this.proceduresDataGridView_SelectionChanged);
			// 
			// codeTextBoxColumn
			// 
			this.codeTextBoxColumn.DataPropertyName = "code";
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold);
			this.codeTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.codeTextBoxColumn, "codeTextBoxColumn");
			this.codeTextBoxColumn.Name = "codeTextBoxColumn";
			this.codeTextBoxColumn.ReadOnly = true;
			// 
			// descriptionTextBoxColumn
			// 
			this.descriptionTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.descriptionTextBoxColumn.DataPropertyName = "description";
			resources.ApplyResources(this.descriptionTextBoxColumn, "descriptionTextBoxColumn");
			this.descriptionTextBoxColumn.Name = "descriptionTextBoxColumn";
			this.descriptionTextBoxColumn.ReadOnly = true;
			// 
			// priceTextBoxColumn
			// 
			this.priceTextBoxColumn.DataPropertyName = "price";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle3.Format = "N2";
			this.priceTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
			this.priceTextBoxColumn.FillWeight = 70F;
			resources.ApplyResources(this.priceTextBoxColumn, "priceTextBoxColumn");
			this.priceTextBoxColumn.Name = "priceTextBoxColumn";
			this.priceTextBoxColumn.ReadOnly = true;
			// 
			// procedureContextMenuStrip
			// 
			this.procedureContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
			this.procedureContextMenuStrip.Name = "procedureContextMenuStrip";
			resources.ApplyResources(this.procedureContextMenuStrip, "procedureContextMenuStrip");
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
			this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// newButton
			// 
			resources.ApplyResources(this.newButton, "newButton");
			this.newButton.Image = global::Dalritor.Resources.plus;
			this.newButton.Name = "newButton";
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// imageListIcons
			// 
			this.imageListIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIcons.ImageStream")));
			this.imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListIcons.Images.SetKeyName(0, "Dalritor.ico");
			// 
			// procedureCategoryListBox
			// 
			resources.ApplyResources(this.procedureCategoryListBox, "procedureCategoryListBox");
			this.procedureCategoryListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.procedureCategoryListBox.FormattingEnabled = true;
			this.procedureCategoryListBox.Name = "procedureCategoryListBox";
			this.procedureCategoryListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.procedureCategoryListBox_DrawItem);
			this.procedureCategoryListBox.SelectedIndexChanged += new System.EventHandler(this.procedureCategoryListBox_SelectedIndexChanged);
			this.procedureCategoryListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.procedureCategoryListBox_MouseDoubleClick);

			// 
			// categoryLabel
			// 
			resources.ApplyResources(this.categoryLabel, "categoryLabel");
			this.categoryLabel.Name = "categoryLabel";
			// 
			// proceduresLabel
			// 
			resources.ApplyResources(this.proceduresLabel, "proceduresLabel");
			this.proceduresLabel.Name = "proceduresLabel";
			// 
			// procedureListComboBox
			// 
			this.procedureListComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.procedureListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.procedureListComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.procedureListComboBox, "procedureListComboBox");
			this.procedureListComboBox.Name = "procedureListComboBox";
			this.procedureListComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.procedureListComboBox_DrawItem);
			this.procedureListComboBox.SelectedIndexChanged += new System.EventHandler(this.procedureListComboBox_SelectedIndexChanged);
			// 
			// procedureListButton
			// 
			resources.ApplyResources(this.procedureListButton, "procedureListButton");
			this.procedureListButton.Name = "procedureListButton";
			this.procedureListButton.UseVisualStyleBackColor = true;
			this.procedureListButton.Click += new System.EventHandler(this.procedureListButton_Click);
			// 
			// iconPictureBox
			// 
			resources.ApplyResources(this.iconPictureBox, "iconPictureBox");
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.TabStop = false;
			// 
			// addCategoryButton
			// 
			resources.ApplyResources(this.addCategoryButton, "addCategoryButton");
			this.addCategoryButton.Image = global::Dalritor.Resources.plus;
			this.addCategoryButton.Name = "addCategoryButton";
			this.addCategoryButton.Click += new System.EventHandler(this.addCategoryButton_Click);
			// 
			// deleteCategoryButton
			// 
			resources.ApplyResources(this.deleteCategoryButton, "deleteCategoryButton");
			this.deleteCategoryButton.Image = global::Dalritor.Resources.delete;
			this.deleteCategoryButton.Name = "deleteCategoryButton";
			this.deleteCategoryButton.Click += new System.EventHandler(this.deleteCategoryButton_Click);
			// 
			// editCategoryButton
			// 
			resources.ApplyResources(this.editCategoryButton, "editCategoryButton");
			this.editCategoryButton.Image = global::Dalritor.Resources.pencil;
			this.editCategoryButton.Name = "editCategoryButton";
			this.editCategoryButton.Click += new System.EventHandler(this.editCategoryButton_Click);
			// 
			// txtSearchProcedures
			// 
			this.txtSearchProcedures.ForeColor = System.Drawing.SystemColors.InactiveCaption;
			resources.ApplyResources(this.txtSearchProcedures, "txtSearchProcedures");
			this.txtSearchProcedures.Name = "txtSearchProcedures";
			this.txtSearchProcedures.TextChanged += new System.EventHandler(this.txtSearchProcedures_TextChanged);
			this.txtSearchProcedures.Enter += new System.EventHandler(this.txtSearchProcedures_Enter);
			this.txtSearchProcedures.Leave += new System.EventHandler(this.txtSearchProcedures_Leave);
			// 
			// DialogProcedureList
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cancelButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.txtSearchProcedures);
			this.Controls.Add(this.editCategoryButton);
			this.Controls.Add(this.deleteCategoryButton);
			this.Controls.Add(this.addCategoryButton);
			this.Controls.Add(this.iconPictureBox);
			this.Controls.Add(this.procedureListButton);
			this.Controls.Add(this.procedureListComboBox);
			this.Controls.Add(this.proceduresLabel);
			this.Controls.Add(this.categoryLabel);
			this.Controls.Add(this.procedureCategoryListBox);
			this.Controls.Add(this.newButton);
			this.Controls.Add(this.proceduresDataGridView);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogProcedureList";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.proceduresDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.proceduresBindingSource)).EndInit();
			this.procedureContextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
