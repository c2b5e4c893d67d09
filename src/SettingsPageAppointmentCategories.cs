/*
 * Settings page that lists the active appointment categories from the appointment_categories table
 * and lets the user add, edit, soft-delete and mark one category as default. Initialize fills a
 * DataTable that is bound to the grid through a BindingSource. Every later change is written to
 * the database first and then mirrored into that same table, so the grid updates without a reload.
 * Only the description column is bound: CellPainting draws each row itself as a color swatch plus
 * text, and CellFormatting makes the default category bold.
 */
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Dalritor
{
    [ToolboxItem(false)]
    public class SettingsPageAppointmentCategories : SettingsPage
    {
        /// <summary>
        /// In-memory copy of the active categories with columns id, description, color (an HTML
        /// color string), default and duration. Each Initialize call creates it anew, and the add,
        /// edit, delete and default handlers then edit it in place.
        /// </summary>
        private DataTable appointmentCategoriesTable;
        /// <summary>
        /// Owns the BindingSource and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private DataGridView appointmentCategoriesDataGridView;
        private BindingSource appointmentCategoriesBindingSource;
        private UI.SlButton deleteButton;
        private UI.SlButton addButton;
        private UI.SlButton editButton;
        private UI.SlButton defaultButton;
        private DataGridViewTextBoxColumn descriptionTextBoxColumn;

        /// <summary>
        /// Builds the designer controls, then sets the page's icon and title; no data is loaded
        /// until Initialize runs.
        /// </summary>
        public SettingsPageAppointmentCategories()
        {
            InitializeComponent();
            SetIcon(Resources.text_list_bullets);
            SetTitle(Strings.settings_appointment_categories);
        }

        /// <summary>
        /// Rebuilds the table from scratch and reads only rows with active = 1, so categories
        /// soft-deleted by deleteButton_Click do not come back; rows arrive sorted by description.
        /// </summary>
        public override void Initialize()
        {
            appointmentCategoriesTable = new DataTable();
            appointmentCategoriesTable.Columns.Add("id", typeof(int));
            appointmentCategoriesTable.Columns.Add("description", typeof(string));
            appointmentCategoriesTable.Columns.Add("color", typeof(string));
            appointmentCategoriesTable.Columns.Add("default", typeof(bool));
            appointmentCategoriesTable.Columns.Add("duration", typeof(int));

            // BeginLoadData suspends notifications, index maintenance and constraints while Load
            // copies the reader's rows, and EndLoadData turns them back on.
            appointmentCategoriesTable.BeginLoadData();
            using (MySqlConnection connection = Data.Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT `id`, `description`, `color`, `default`, `duration` " +
                                          "FROM `appointment_categories` " +
                                          "WHERE `active` = 1 " +
                                          "ORDER BY `description`";

                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        appointmentCategoriesTable.Load(reader);
                    }
                }
            }
            appointmentCategoriesTable.EndLoadData();

            // Binding after the load hands the grid the already filled table in one step.
            appointmentCategoriesBindingSource.DataSource = appointmentCategoriesTable;
        }

        /// <summary>
        /// A double-click edits the selected row through the same path as the edit button; nothing
        /// happens while no row is selected.
        /// </summary>
        private void appointmentCategoriesDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (appointmentCategoriesDataGridView.SelectedRows.Count > 0)
            {
                editButton_Click(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Draws every data cell itself; header cells (row index -1) and rows without a DataRowView
        /// fall through to the grid's own painting.
        /// </summary>
        private void appointmentCategoriesDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }

            DataRowView row = appointmentCategoriesDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (row == null)
            {
                return;
            }

            e.PaintBackground(e.CellBounds, true);

            // With the row height of 26 set in InitializeComponent, size is 19: a 19 by 19 swatch
            // at X+4, Y+3, filled with the row's stored color.
            int size = e.CellBounds.Height - 7;
            using (System.Drawing.Brush swatchBrush = new System.Drawing.SolidBrush(System.Drawing.ColorTranslator.FromHtml((string)row["color"])))
            {
                e.Graphics.FillRectangle(swatchBrush,
                                         new System.Drawing.Rectangle(e.CellBounds.X + 4,
                                                                      e.CellBounds.Y + 3,
                                                                      size, size));
            }

            // Text starts 6 px past the swatch width, so X+25 for a 19 px swatch, which leaves 2
            // px after the swatch's right edge at X+23.
            int textX = e.CellBounds.X + size + 6;
            using (System.Drawing.StringFormat format = new System.Drawing.StringFormat())
            {
                format.LineAlignment = System.Drawing.StringAlignment.Center;
                // Selected rows use the highlight text brush so the text stays readable on the
                // selection background.
                System.Drawing.Brush textBrush = ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected) ?
                                                 System.Drawing.SystemBrushes.HighlightText :
                                                 System.Drawing.SystemBrushes.ControlText;

                string text = (string)row["description"];
                // The default category gets the localized default_str in parentheses after its
                // description.
                if ((bool)row["default"])
                {
                    text += " (" + Strings.default_str + ")";
                }

                // The font comes from e.CellStyle, which is where CellFormatting puts the bold
                // face for the default row.
                e.Graphics.DrawString(text, e.CellStyle.Font, textBrush,
                                      new System.Drawing.Rectangle(textX, e.CellBounds.Y,
                                                                   e.CellBounds.Right - textX,
                                                                   e.CellBounds.Height),
                                      format);
            }

            // Handled stops the grid from painting its own content over the custom drawing.
            e.Handled = true;
        }

        /// <summary>
        /// Edit, delete and default need a row to act on, so they are enabled only while one is
        /// selected; addButton is left alone.
        /// </summary>
        private void appointmentCategoriesDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            editButton.Enabled = deleteButton.Enabled = defaultButton.Enabled =
                appointmentCategoriesDataGridView.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Inserts a non-default category, then appends a matching row to the table only if the
        /// driver reports a positive inserted id. That row goes to the end of the table rather than
        /// into description order until Initialize runs again.
        /// </summary>
        private void CreateCategory(string description, System.Drawing.Color color, int duration)
        {
            using (MySqlConnection connection = Data.Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO `appointment_categories` (`description`, `color`, `default`, `duration`) " +
                                          "VALUES (?description, ?color, 0, ?duration)";

                    command.Parameters.Add("?description", MySqlDbType.VarChar).Value = description;
                    // Colors are stored as the HTML string from ColorTranslator.ToHtml and read
                    // back with FromHtml in painting and editing.
                    command.Parameters.Add("?color", MySqlDbType.VarChar).Value = System.Drawing.ColorTranslator.ToHtml(color);
                    command.Parameters.Add("?duration", MySqlDbType.Int32).Value = duration;
                    command.ExecuteNonQuery();

                    int appointmentCategoryId = Convert.ToInt32(command.LastInsertedId);
                    if (appointmentCategoryId > 0)
                    {
                        appointmentCategoriesTable.Rows.Add(appointmentCategoryId, description,
                            System.Drawing.ColorTranslator.ToHtml(color), false, duration);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a category only when the dialog closes with OK.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            using (DialogAppointmentCategory dialog = new DialogAppointmentCategory())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    CreateCategory(dialog.Description, dialog.Color, dialog.Duration);
                }
            }
        }

        /// <summary>
        /// Prefills the dialog from the row, writes the changed description, color and duration to
        /// the database by id, and then copies the same values into the row; the default flag is
        /// not touched. An id of 0 or a cancelled dialog leaves both database and table unchanged.
        /// </summary>
        private void EditAppointmentCategory(DataRowView dataRowView)
        {
            int appointmentCategoryId = (int)dataRowView["id"];
            if (appointmentCategoryId == 0)
            {
                return;
            }

            using (DialogAppointmentCategory dialog = new DialogAppointmentCategory())
            {
                dialog.Description = (string)dataRowView["description"];
                dialog.Color = System.Drawing.ColorTranslator.FromHtml((string)dataRowView["color"]);
                dialog.Duration = (int)dataRowView["duration"];
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                using (MySqlConnection connection = Data.Database.Connection)
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "UPDATE `appointment_categories` SET `description` = ?description, `color` = ?color, `duration` = ?duration WHERE `id` = ?appointmentCategoryId";
                        command.Parameters.Add("?description", MySqlDbType.VarChar).Value = dialog.Description;
                        command.Parameters.Add("?color", MySqlDbType.VarChar).Value = System.Drawing.ColorTranslator.ToHtml(dialog.Color);
                        command.Parameters.Add("?duration", MySqlDbType.Int32).Value = dialog.Duration;
                        command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointmentCategoryId;
                        command.ExecuteNonQuery();
                    }
                }

                // The row is edited only after ExecuteNonQuery returned, so a failing update
                // leaves the table as it was; BeginEdit/EndEdit commit the three values as one
                // edit.
                dataRowView.BeginEdit();
                dataRowView["description"] = dialog.Description;
                dataRowView["color"] = System.Drawing.ColorTranslator.ToHtml(dialog.Color);
                dataRowView["duration"] = dialog.Duration;
                dataRowView.EndEdit();
            }
        }

        /// <summary>
        /// Uses the first selected row; with MultiSelect off there is at most one.
        /// </summary>
        private void editButton_Click(object sender, EventArgs e)
        {
            if (appointmentCategoriesDataGridView.SelectedRows.Count > 0)
            {
                DataRowView dataRowView = appointmentCategoriesDataGridView.SelectedRows[0].DataBoundItem as DataRowView;
                if (dataRowView != null)
                {
                    EditAppointmentCategory(dataRowView);
                }
            }
        }

        /// <summary>
        /// Soft-deletes the selected category: after a Yes answer it sets active = 0 in the
        /// database, so Initialize no longer loads it, and then removes the row from the table. An
        /// id of 0 returns before the question is shown.
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (appointmentCategoriesDataGridView.SelectedRows.Count == 0)
            {
                return;
            }

            DataRowView dataRowView = appointmentCategoriesDataGridView.SelectedRows[0].DataBoundItem as DataRowView;
            if (dataRowView == null)
            {
                return;
            }

            int appointmentCategoryId = (int)dataRowView["id"];
            // Button2 makes No the preselected answer, so pressing Enter does not delete.
            if (appointmentCategoryId == 0 ||
                MessageBox.Show(Strings.confirm_delete_appointment_category, Strings.appointment_category,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            using (MySqlConnection connection = Data.Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "UPDATE `appointment_categories` SET `active` = 0 WHERE `id` = ?appointmentCategoryId";
                    command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointmentCategoryId;
                    command.ExecuteNonQuery();
                }
            }

            // Delete marks a loaded row as Deleted, while a row added by CreateCategory is removed
            // outright; defaultButton_Click skips Deleted rows for this reason.
            dataRowView.Delete();
        }

        /// <summary>
        /// Makes the default category's row bold; header cells and unbound rows keep their style.
        /// </summary>
        private void appointmentCategoriesDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }

            DataRowView dataRowView = appointmentCategoriesDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (dataRowView == null)
            {
                return;
            }

            if ((bool)dataRowView["default"])
            {
                e.CellStyle.Font = new System.Drawing.Font(e.CellStyle.Font, System.Drawing.FontStyle.Bold);
            }
        }

        /// <summary>
        /// Makes the selected category the only default, unless it already is the default or its id
        /// is not positive.
        /// </summary>
        private void defaultButton_Click(object sender, EventArgs e)
        {
            if (appointmentCategoriesDataGridView.SelectedRows.Count > 0)
            {
                DataRowView dataRowView = appointmentCategoriesDataGridView.SelectedRows[0].DataBoundItem as DataRowView;
                if (dataRowView != null && !(bool)dataRowView["default"])
                {
                    int appointmentCategoryId = (int)dataRowView["id"];
                    if (appointmentCategoryId > 0)
                    {
                        using (MySqlConnection connection = Data.Database.Connection)
                        {
                            using (MySqlCommand command = connection.CreateCommand())
                            {
                                // With no WHERE clause every row is updated: the chosen id gets 1
                                // and all others, inactive ones included, get 0. For example, with
                                // id 3 as default and id 7 chosen, 3 becomes 0 and 7 becomes 1.
                                command.CommandText = "UPDATE `appointment_categories` SET `default` = IF(`id` = ?appointmentCategoryId, 1, 0)";
                                command.Parameters.Add("?appointmentCategoryId", MySqlDbType.Int32).Value = appointmentCategoryId;
                                command.ExecuteNonQuery();
                            }
                        }

                        foreach (DataRow row in appointmentCategoriesTable.Rows)
                        {
                            // Reading a field of a Deleted row throws, so deleted rows are
                            // skipped.
                            if (row.RowState == DataRowState.Deleted)
                            {
                                continue;
                            }

                            row.BeginEdit();
                            // Mirrors the database update: only rows whose id equals the chosen id
                            // become true.
                            row["default"] = (int)row["id"] == appointmentCategoryId;
                            row.EndEdit();
                        }
                    }
                }
            }

            // Repaints the grid so the bold face and suffix move to the new default; this also
            // runs when nothing was changed.
            appointmentCategoriesDataGridView.Invalidate();
        }

        /// <summary>
        /// Disposes the container holding the BindingSource before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Grid setup: read-only, no user-added or user-deleted rows, and one full-row selection at
        /// a time. AutoGenerateColumns is off, so only the description column shows while id,
        /// color, default and duration stay hidden in the table. The four grid handlers and the
        /// button clicks are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsPageAppointmentCategories));
            appointmentCategoriesDataGridView = new DataGridView();
            descriptionTextBoxColumn = new DataGridViewTextBoxColumn();
            appointmentCategoriesBindingSource = new BindingSource(components);
            deleteButton = new UI.SlButton();
            addButton = new UI.SlButton();
            editButton = new UI.SlButton();
            defaultButton = new UI.SlButton();
            ((ISupportInitialize)appointmentCategoriesDataGridView).BeginInit();
            ((ISupportInitialize)appointmentCategoriesBindingSource).BeginInit();
            SuspendLayout();

            appointmentCategoriesDataGridView.AllowUserToAddRows = false;
            appointmentCategoriesDataGridView.AllowUserToDeleteRows = false;
            appointmentCategoriesDataGridView.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(255, 253, 248);
            appointmentCategoriesDataGridView.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            resources.ApplyResources(appointmentCategoriesDataGridView, "appointmentCategoriesDataGridView");
            appointmentCategoriesDataGridView.AutoGenerateColumns = false;
            appointmentCategoriesDataGridView.BorderStyle = BorderStyle.Fixed3D;
            appointmentCategoriesDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            appointmentCategoriesDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            appointmentCategoriesDataGridView.Columns.AddRange(new DataGridViewColumn[] { descriptionTextBoxColumn });
            appointmentCategoriesDataGridView.DataSource = appointmentCategoriesBindingSource;
            appointmentCategoriesDataGridView.EnableHeadersVisualStyles = false;
            appointmentCategoriesDataGridView.MultiSelect = false;
            appointmentCategoriesDataGridView.Name = "appointmentCategoriesDataGridView";
            appointmentCategoriesDataGridView.ReadOnly = true;
            appointmentCategoriesDataGridView.RowHeadersVisible = false;
            appointmentCategoriesDataGridView.RowTemplate.Height = 26;
            appointmentCategoriesDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            appointmentCategoriesDataGridView.CellFormatting += appointmentCategoriesDataGridView_CellFormatting;
            appointmentCategoriesDataGridView.CellMouseDoubleClick += appointmentCategoriesDataGridView_CellMouseDoubleClick;
            appointmentCategoriesDataGridView.CellPainting += appointmentCategoriesDataGridView_CellPainting;
            appointmentCategoriesDataGridView.SelectionChanged += appointmentCategoriesDataGridView_SelectionChanged;

            descriptionTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            descriptionTextBoxColumn.DataPropertyName = "description";
            resources.ApplyResources(descriptionTextBoxColumn, "descriptionTextBoxColumn");
            descriptionTextBoxColumn.Name = "descriptionTextBoxColumn";
            descriptionTextBoxColumn.ReadOnly = true;

            resources.ApplyResources(deleteButton, "deleteButton");
            deleteButton.DialogResult = DialogResult.None;
            deleteButton.Image = null;
            deleteButton.Name = "deleteButton";
            deleteButton.Style = UI.SlButtonStyle.Default;
            deleteButton.Click += deleteButton_Click;

            resources.ApplyResources(addButton, "addButton");
            addButton.DialogResult = DialogResult.None;
            addButton.Image = null;
            addButton.Name = "addButton";
            addButton.Style = UI.SlButtonStyle.Default;
            addButton.Click += addButton_Click;

            resources.ApplyResources(editButton, "editButton");
            editButton.DialogResult = DialogResult.None;
            editButton.Image = null;
            editButton.Name = "editButton";
            editButton.Style = UI.SlButtonStyle.Default;
            editButton.Click += editButton_Click;

            defaultButton.DialogResult = DialogResult.None;
            resources.ApplyResources(defaultButton, "defaultButton");
            defaultButton.Image = null;
            defaultButton.Name = "defaultButton";
            defaultButton.Style = UI.SlButtonStyle.Default;
            defaultButton.Click += defaultButton_Click;

            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(defaultButton);
            Controls.Add(deleteButton);
            Controls.Add(addButton);
            Controls.Add(editButton);
            Controls.Add(appointmentCategoriesDataGridView);
            Name = "SettingsPageAppointmentCategories";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)appointmentCategoriesDataGridView).EndInit();
            ((ISupportInitialize)appointmentCategoriesBindingSource).EndInit();
            ResumeLayout(false);
        }
    }
}
