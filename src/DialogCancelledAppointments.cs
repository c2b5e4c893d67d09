/*
 * Shows the reservations of one appointment book in a grid and returns the patient of the chosen
 * row as PatientId. The constructor fills a drop-down with active, visible books from MySQL.
 * Reservations load only when a book becomes selected, through the SelectedIndexChanged handler,
 * and each load replaces the DataTable bound to the grid through a BindingSource. The grid draws
 * the category and gender cells itself. A right-click menu opens the patient's details or deletes
 * reservations from the database and from the in-memory table. Accepting stores the selected row's
 * patient_id and closes the dialog with OK.
 */
using MySql.Data.MySqlClient;
using Dalritor.Data;
using Dalritor.Theme;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    public class DialogCancelledAppointments : FormBase
    {
        /// <summary>
        /// Reads the Id of the selected book, or 0 when nothing is selected. Setting it selects the
        /// item with that Id. If none matches it selects the first item, and with no items it
        /// clears the selection. For example, with books of Id 3 and 7, setting 5 selects Id 3, so
        /// reading it back gives 3, not 5.
        /// </summary>
        public int AppointmentBookId
        {
            get
            {
                AppointmentBook appointmentBook = appointmentBookComboBox.SelectedItem as AppointmentBook;

                if (appointmentBook != null)
                    return appointmentBook.Id;

                else
                    return 0;
            }
            set
            {
                // Returns early when the value is already selected, so the selection does not
                // change again and the reservation query does not run a second time.
                if (value == AppointmentBookId)
                    return;

                foreach (var item in appointmentBookComboBox.Items)
                {
                    AppointmentBook appointmentBook = item as AppointmentBook;

                    if (appointmentBook == null)
                        continue;

                    if (appointmentBook.Id != value)
                        continue;

                    appointmentBookComboBox.SelectedItem = item;

                    return;
                }

                if (appointmentBookComboBox.Items.Count > 0)
                {
                    appointmentBookComboBox.SelectedIndex = 0;

                    return;
                }

                appointmentBookComboBox.SelectedItem = null;
            }
        }

        /// <summary>
        /// InitializeComponent makes the form a fixed dialog without a maximize box. The border,
        /// maximize and minimum-size lines must run after it, or the designer values would replace
        /// them.
        /// </summary>
        public DialogCancelledAppointments()
        {
            InitializeComponent();

            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;

            MinimumSize = new Size(850, 500);

            ThemeManager.PrimaryButton(acceptButton);
            ThemeManager.SecondaryButton(cancelButton);

            AgendaLayout.ReplaceWithPill(acceptButton, true);
            AgendaLayout.ReplaceWithPill(cancelButton, false);

            // Only fills the list. Adding items does not select one, so the grid stays unbound
            // until a book is selected.
            LoadAppointmentBooks();
        }

        /// <summary>
        /// Clears the list, then adds one AppointmentBook per row, ordered by name. Any exception
        /// is swallowed, so the list may end up partly filled or empty.
        /// </summary>
        private void LoadAppointmentBooks()
        {
            appointmentBookComboBox.Items.Clear();

            try
            {
                using (MySqlConnection connection = Database.Connection)
                {
                    using (MySqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT `id`, `name` FROM `appointment_books` WHERE `active` = 1 AND `visible` = 1 ORDER BY `name`";
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // These casts need id to arrive as an int and name as a non-null
                                // string. Otherwise they throw and loading stops in the catch
                                // below.
                                AppointmentBook appointmentBook = new AppointmentBook((int)reader["id"], (string)reader["name"]);

                                appointmentBookComboBox.Items.Add(appointmentBook);
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds a new DataTable with typed columns on every call. DataTable.Load then fills those
        /// columns by name. The LEFT JOINs give DBNull in the category and patient fields when no
        /// match exists. Errors here are not caught and pass to the caller.
        /// </summary>
        private void LoadAppointmentReservations()
        {
            reservationsTable = new DataTable();
            reservationsTable.Columns.Add("id", typeof(int));
            reservationsTable.Columns.Add("appointment_category_id", typeof(int));
            reservationsTable.Columns.Add("appointment_category", typeof(string));
            reservationsTable.Columns.Add("appointment_category_color", typeof(string));
            reservationsTable.Columns.Add("patient_id", typeof(int));
            reservationsTable.Columns.Add("patient_gender", typeof(int));
            reservationsTable.Columns.Add("patient_name", typeof(string));
            reservationsTable.Columns.Add("patient_date_of_birth", typeof(DateTime));
            reservationsTable.Columns.Add("note", typeof(string));

            reservationsTable.BeginLoadData();

            using (MySqlConnection connection = Database.Connection)
            {
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT ar.`id`, ar.`appointment_category_id`, " +
                        "ac.`description` AS `appointment_category`, ac.`color` AS `appointment_category_color`, " +
                        "ar.`patient_id`, p.`gender` AS `patient_gender`, p.`display_name` AS `patient_name`, p.`date_of_birth` AS `patient_date_of_birth`, " +
                        "ar.`note` FROM `appointment_reservations` ar LEFT JOIN `appointment_categories` ac ON ac.`id` = ar.`appointment_category_id` " +
                        "LEFT JOIN `patients` p ON p.id = ar.`patient_id` WHERE ar.`appointment_book_id` = ?appointmentBookId";
                    // Takes the Id from the current combo box selection, or 0 when none is
                    // selected.
                    command.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = AppointmentBookId;

                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        reservationsTable.Load(reader);
                    }
                }
            }

            reservationsTable.EndLoadData();

            // Rebinding swaps the grid to the new table. Columns bind by DataPropertyName, while
            // the gender column has none and is drawn in CellPainting.
            reservationsBindingSource.DataSource = reservationsTable;
        }

        /// <summary>
        /// Colors the category text with the category's HTML color. A DBNull color or an
        /// unparseable string throws inside the try, and the cell keeps its default color.
        /// </summary>
        private void reservationsDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            if (e.ColumnIndex != appointmentCategoryTextBoxColumn.Index)
                return;

            DataRowView dataRowView = reservationsDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;

            if (dataRowView == null)
                return;

            try
            {
                string color = (string)dataRowView["appointment_category_color"];

                if (!string.IsNullOrWhiteSpace(color))
                    e.CellStyle.ForeColor = ColorTranslator.FromHtml(color);
            }
            catch { }
        }

        /// <summary>
        /// Uses only the first selected row. With nothing selected the dialog stays open, because
        /// the accept button sets no DialogResult of its own.
        /// </summary>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            if (reservationsDataGridView.SelectedRows.Count > 0)
            {
                DataRowView dataRowView = reservationsDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

                if (dataRowView != null)
                {
                    PatientId = (int)dataRowView["patient_id"];

                    DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Makes the double-clicked row the only selected one before accepting, so the accepted row
        /// is the clicked row. Header double-clicks (row -1) are ignored.
        /// </summary>
        private void reservationsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1)
            {
                if (!reservationsDataGridView.Rows[e.RowIndex].Selected)
                {
                    reservationsDataGridView.ClearSelection();

                    reservationsDataGridView.Rows[e.RowIndex].Selected = true;
                }

                if (reservationsDataGridView.SelectedRows.Count > 0)
                {
                    acceptButton_Click(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Stays 0 unless acceptButton_Click ran for a selected row.
        /// </summary>
        public int PatientId
        {
            get;
            private set;
        }

        /// <summary>
        /// A selected book reloads its reservations. Any other selection empties the drop-down's
        /// items.
        /// </summary>
        private void appointmentBookComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (appointmentBookComboBox.SelectedItem is AppointmentBook)
            {
                LoadAppointmentReservations();
            }
            else
            {
                appointmentBookComboBox.Items.Clear();
            }
        }

        /// <summary>
        /// A right-click on a row that is not selected selects only that row. A right-click inside
        /// an existing selection keeps the whole selection, so Delete acts on every selected row.
        /// The menu opens at the screen position of the cursor.
        /// </summary>
        private void reservationsDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 && e.Button == MouseButtons.Right)
            {
                if (!reservationsDataGridView.Rows[e.RowIndex].Selected)
                {
                    reservationsDataGridView.ClearSelection();

                    reservationsDataGridView.Rows[e.RowIndex].Selected = true;
                }

                if (reservationsDataGridView.Rows[e.RowIndex].DataBoundItem is DataRowView)
                {
                    reservationContextMenu.Show(Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Opens the patient dialog for the first selected row when its patient_id is positive. On
        /// OK only patient_name is written back, and only to the in-memory row. The row is then
        /// invalidated so the grid repaints it.
        /// </summary>
        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (reservationsDataGridView.SelectedRows.Count > 0)
            {
                DataRowView dataRowView = reservationsDataGridView.SelectedRows[0].DataBoundItem as DataRowView;

                if (dataRowView != null)
                {
                    int id = (int)dataRowView["patient_id"];

                    if (id > 0)
                    {
                        using (DialogPatient dialogPatient = new DialogPatient())
                        {
                            dialogPatient.PatientId = id;

                            if (dialogPatient.ShowDialog(this) == DialogResult.OK)
                            {
                                dataRowView["patient_name"] = dialogPatient.DisplayName;

                                reservationsDataGridView.InvalidateRow(reservationsDataGridView.SelectedRows[0].Index);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the plural confirmation text when more than one row is selected. Each row with a
        /// positive id is deleted in its own connection and command. DataRowView.Delete then
        /// removes the row from the bound view. Rows already deleted stay deleted if a later row
        /// throws.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (reservationsDataGridView.SelectedRows.Count > 0)
            {
                if (MessageBox.Show(reservationsDataGridView.SelectedRows.Count > 1 ? Resources.lang_confirm_remove_patient_from_list_plural : Resources.lang_confirm_remove_patient_from_list,
                    Resources.lang_confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                foreach (DataGridViewRow selectedRow in reservationsDataGridView.SelectedRows)
                {
                    DataRowView dataRowView = selectedRow.DataBoundItem as DataRowView;

                    if (dataRowView != null)
                    {
                        int id = (int)dataRowView["id"];

                        if (id > 0)
                        {
                            using (MySqlConnection connection = Database.Connection)
                            {
                                using (MySqlCommand command = connection.CreateCommand())
                                {
                                    command.CommandText = "DELETE FROM `appointment_reservations` WHERE `id` = ?reservationId";
                                    command.Parameters.Add("?reservationId", MySqlDbType.Int32).Value = id;

                                    command.ExecuteNonQuery();
                                }
                            }
                        }

                        dataRowView.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Setting e.Handled to true suppresses the default painting for the two custom columns.
        /// The gender value falls back to 0 when it is DBNull, so 1 draws ♂, 2 draws ♀, and
        /// anything else draws an empty cell.
        /// </summary>
        private void reservationsDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            if (e.ColumnIndex == appointmentCategoryTextBoxColumn.Index)
            {
                DataRowView dataRowView = reservationsDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;

                if (dataRowView != null)
                {
                    PaintAppointmentCategoryCell(dataRowView, e);

                    e.Handled = true;
                }
            }
            else if (e.ColumnIndex == genderTextBoxColumn.Index)
            {
                DataRowView dataRowView = reservationsDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;

                if (dataRowView != null)
                {
                    int gender = dataRowView["patient_gender"] is int storedGender ? storedGender : 0;

                    // The background is painted before the symbol. Without it the cell would keep
                    // stale pixels, because default painting is suppressed.
                    e.PaintBackground(e.CellBounds, true);

                    string genderText = gender switch
                    {
                        1 => "♂",
                        2 => "♀",
                        _ => ""
                    };

                    if (genderText.Length > 0)
                    {
                        TextRenderer.DrawText(e.Graphics, genderText, e.CellStyle.Font, e.CellBounds, ThemeManager.Petrol,
                            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Draws a 16×16 color swatch that is vertically centred. In a 26-pixel row its top is at
        /// CellBounds.Top + 13 − 8 = Top + 5, and it sits 2 px from the left edge. The text starts
        /// at Left + 22, which leaves a 4 px gap after the swatch. The text color follows the
        /// selection state.
        /// </summary>
        private void PaintAppointmentCategoryCell(DataRowView dataRowView, DataGridViewCellPaintingEventArgs e)
        {
            e.PaintBackground(e.ClipBounds, true);

            Color foreColor = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected ?
                SystemColors.HighlightText : SystemColors.ControlText;

            // A DBNull color or an invalid HTML color throws and only skips the swatch. The
            // description is still drawn afterwards.
            try
            {
                string color = (string)dataRowView["appointment_category_color"];

                if (!string.IsNullOrWhiteSpace(color))
                {
                    using (SolidBrush brush = new SolidBrush(ColorTranslator.FromHtml(color)))
                    {
                        e.Graphics.FillRectangle(brush, new Rectangle(e.CellBounds.Left + 2, e.CellBounds.Top + e.CellBounds.Height / 2 - 8, 16, 16));
                    }
                }
            }
            catch { }

            // The as cast turns DBNull into null, so a reservation without a category draws no
            // text.
            string description = dataRowView["appointment_category"] as string;

            if (!string.IsNullOrWhiteSpace(description))
            {
                TextRenderer.DrawText(e.Graphics, description, e.CellStyle.Font, Rectangle.FromLTRB(e.CellBounds.Left + 16 + 6, e.CellBounds.Top, e.CellBounds.Right, e.CellBounds.Bottom),
                    foreColor, TextFormatFlags.VerticalCenter);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogCancelledAppointments));
            this.reservationsDataGridView = new System.Windows.Forms.DataGridView();
            this.genderTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.patientNameTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateOfBirthTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appointmentCategoryTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.noteTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reservationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.appointmentBookComboBox = new System.Windows.Forms.ComboBox();
            this.reservationContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appointmentBookLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.reservationsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reservationsBindingSource)).BeginInit();
            this.reservationContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // reservationsDataGridView
            // 
            this.reservationsDataGridView.AllowUserToAddRows = false;
            this.reservationsDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.reservationsDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.reservationsDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.reservationsDataGridView.AutoGenerateColumns = false;
            this.reservationsDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.reservationsDataGridView.ColumnHeadersHeight = 30;
            this.reservationsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.reservationsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.genderTextBoxColumn,
            this.patientNameTextBoxColumn,
            this.dateOfBirthTextBoxColumn,
            this.appointmentCategoryTextBoxColumn,
            this.noteTextBoxColumn});
            this.reservationsDataGridView.DataSource = this.reservationsBindingSource;
            this.reservationsDataGridView.Location = new System.Drawing.Point(13, 47);
            this.reservationsDataGridView.Name = "reservationsDataGridView";
            this.reservationsDataGridView.ReadOnly = true;
            this.reservationsDataGridView.RowHeadersVisible = false;
            this.reservationsDataGridView.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.reservationsDataGridView.RowTemplate.Height = 26;
            this.reservationsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.reservationsDataGridView.Size = new System.Drawing.Size(808, 365);
            this.reservationsDataGridView.TabIndex = 0;
            this.reservationsDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.reservationsDataGridView_CellDoubleClick);
            this.reservationsDataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.reservationsDataGridView_CellMouseClick);
            this.reservationsDataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.reservationsDataGridView_CellPainting);
            // 
            // genderTextBoxColumn
            // 
            this.genderTextBoxColumn.HeaderText = "";
            this.genderTextBoxColumn.MinimumWidth = 30;
            this.genderTextBoxColumn.Name = "genderTextBoxColumn";
            this.genderTextBoxColumn.ReadOnly = true;
            this.genderTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.genderTextBoxColumn.Width = 30;
            // 
            // patientNameTextBoxColumn
            // 
            this.patientNameTextBoxColumn.DataPropertyName = "patient_name";
            this.patientNameTextBoxColumn.HeaderText = "Patient";
            this.patientNameTextBoxColumn.Name = "patientNameTextBoxColumn";
            this.patientNameTextBoxColumn.ReadOnly = true;
            this.patientNameTextBoxColumn.Width = 200;
            // 
            // dateOfBirthTextBoxColumn
            // 
            this.dateOfBirthTextBoxColumn.DataPropertyName = "patient_date_of_birth";
            this.dateOfBirthTextBoxColumn.HeaderText = "Date of Birth";
            this.dateOfBirthTextBoxColumn.Name = "dateOfBirthTextBoxColumn";
            this.dateOfBirthTextBoxColumn.ReadOnly = true;
            this.dateOfBirthTextBoxColumn.Width = 120;
            // 
            // appointmentCategoryTextBoxColumn
            // 
            this.appointmentCategoryTextBoxColumn.DataPropertyName = "appointment_category";
            this.appointmentCategoryTextBoxColumn.HeaderText = "Category";
            this.appointmentCategoryTextBoxColumn.Name = "appointmentCategoryTextBoxColumn";
            this.appointmentCategoryTextBoxColumn.ReadOnly = true;
            this.appointmentCategoryTextBoxColumn.Width = 200;
            // 
            // noteTextBoxColumn
            // 
            this.noteTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.noteTextBoxColumn.DataPropertyName = "note";
            this.noteTextBoxColumn.HeaderText = "Note";
            this.noteTextBoxColumn.Name = "noteTextBoxColumn";
            this.noteTextBoxColumn.ReadOnly = true;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.acceptButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.acceptButton.Location = new System.Drawing.Point(595, 418);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(110, 30);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "&OK";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelButton.Location = new System.Drawing.Point(711, 418);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(110, 30);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // appointmentBookComboBox
            // 
            this.appointmentBookComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.appointmentBookComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.appointmentBookComboBox.FormattingEnabled = true;
            this.appointmentBookComboBox.Location = new System.Drawing.Point(521, 18);
            this.appointmentBookComboBox.Name = "appointmentBookComboBox";
            this.appointmentBookComboBox.Size = new System.Drawing.Size(300, 23);
            this.appointmentBookComboBox.TabIndex = 3;
            this.appointmentBookComboBox.SelectedIndexChanged += new System.EventHandler(this.appointmentBookComboBox_SelectedIndexChanged);
            // 
            // reservationContextMenu
            // 
            this.reservationContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.detailsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.deleteToolStripMenuItem});
            this.reservationContextMenu.Name = "reservationContextMenu";
            this.reservationContextMenu.Size = new System.Drawing.Size(136, 54);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.detailsToolStripMenuItem.Text = "Details";
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(132, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // appointmentBookLabel
            // 
            this.appointmentBookLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.appointmentBookLabel.AutoSize = true;
            this.appointmentBookLabel.Location = new System.Drawing.Point(400, 21);
            this.appointmentBookLabel.Name = "appointmentBookLabel";
            this.appointmentBookLabel.Size = new System.Drawing.Size(48, 15);
            this.appointmentBookLabel.TabIndex = 15;
            this.appointmentBookLabel.Text = "Appointment book";
            // 
            // DialogCancelledAppointments
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(834, 461);
            this.Controls.Add(this.appointmentBookLabel);
            this.Controls.Add(this.appointmentBookComboBox);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.reservationsDataGridView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogCancelledAppointments";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cancelled Appointments";
            ((System.ComponentModel.ISupportInitialize)(this.reservationsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reservationsBindingSource)).EndInit();
            this.reservationContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Stays null until a book is first selected, and is replaced on every reload.
        /// </summary>
        private DataTable reservationsTable;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.DataGridView reservationsDataGridView;

        private System.Windows.Forms.BindingSource reservationsBindingSource;

        private System.Windows.Forms.Button acceptButton;

        private System.Windows.Forms.Button cancelButton;

        private System.Windows.Forms.ComboBox appointmentBookComboBox;

        private System.Windows.Forms.ContextMenuStrip reservationContextMenu;

        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;

        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;

        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;

        private System.Windows.Forms.DataGridViewTextBoxColumn genderTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn patientNameTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateOfBirthTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn appointmentCategoryTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn noteTextBoxColumn;
        private System.Windows.Forms.Label appointmentBookLabel;

        /// <summary>
        /// ToString returns Name, which is the text the combo box shows for each book.
        /// </summary>
        private class AppointmentBook
        {
            public int Id { get; }

            public string Name { get; }

            public AppointmentBook(int id, string name)
            {
                Id = id;
                Name = name;
            }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
