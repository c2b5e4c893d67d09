/*
 * Lists tasks from the database in a grid, filtered by assignee (everyone, one user group or one
 * user), a description substring and open/done status. On load, the assignee drop-down is filled
 * in a fixed order: a "<Everyone>" entry, then groups, then users, with the signed-in user
 * preselected. A search then runs at once. Later searches come from the Search button, the Enter
 * key, or after a task is created or closed. Each grid row keeps its TaskItem in its Tag, and the
 * context menu, double-click editing and delete handlers all read it back from there. Status is
 * stored as a number, 0 for open and 1 for done, and cell formatting turns it into text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Windows.Forms;

using MySql.Data.MySqlClient;

using Dalritor.Data;

namespace Dalritor.Forms
{
    /// <summary>
    /// Task search and overview form.
    /// </summary>
    public class FormTaskList : FormBase
    {
        // this class is used to store all user groups in the drop down list
        public class UserGroup
        {
            public int Id;
            public string Description;

            /// <summary>
            /// Yields groups lazily, so the query only runs once enumeration starts. It runs again
            /// on every enumeration. The connection, command and reader stay open until the loop
            /// finishes or is left, when disposing the enumerator closes them. Groups flagged
            /// deleted are skipped, and the rest come sorted by description.
            /// </summary>
            public static IEnumerable<UserGroup> All
            {
                get
                {
                    using (MySqlConnection connection = Database.Connection)
                    {
                        using (MySqlCommand command = connection.CreateCommand())
                        {
                            command.CommandText = "SELECT * FROM user_groups WHERE deleted = 0 ORDER BY description";
                            using (MySqlDataReader dataReader = command.ExecuteReader())
                            {
                                while (dataReader.Read())
                                {
                                    yield return FromReader(dataReader);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The direct casts throw InvalidCastException if the id column is not a 32-bit int or
            /// the description is DBNull.
            /// </summary>
            private static UserGroup FromReader(MySqlDataReader dataReader)
            {
                UserGroup userGroup = new UserGroup
                {
                    Id = (int)dataReader["id"],
                    Description = (string)dataReader["description"],
                };
                return userGroup;
            }

            public override string ToString()
            {
                // Returns an empty string rather than null for an instance whose Description was
                // never set.
                return Description ?? "";
            }
        }

        // this class is used to store all users in the drop down list
        public class User
        {
            public int Id;
            public string Name;

            /// <summary>
            /// Works like UserGroup.All, but returns only users that are both active and not
            /// deleted, sorted by name, and reads just the id and name columns.
            /// </summary>
            public static IEnumerable<User> All
            {
                get
                {
                    using (MySqlConnection connection = Database.Connection)
                    {
                        using (MySqlCommand command = connection.CreateCommand())
                        {
                            command.CommandText = "SELECT id, name FROM users WHERE active = 1 AND deleted = 0 ORDER BY name";
                            using (MySqlDataReader dataReader = command.ExecuteReader())
                            {
                                while (dataReader.Read())
                                {
                                    yield return FromReader(dataReader);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The same cast rules apply as for groups: a NULL name or a non-int id throws.
            /// </summary>
            private static User FromReader(MySqlDataReader dataReader)
            {
                User user = new User
                {
                    Id = (int)dataReader["id"],
                    Name = (string)dataReader["name"],
                };
                return user;
            }

            public override string ToString()
            {
                return Name ?? "";
            }
        }

        private System.ComponentModel.IContainer components;
        private GroupBox criteriaGroupBox;
        private DataGridView tasksDataGridView;
        private ComboBox assignedComboBox;
        private CheckBox statusClosedCheckBox;
        private CheckBox statusOpenCheckBox;
        private TextBox descriptionTextBox;
        private Label descriptionLabel;
        private Label assignedLabel;
        private Button searchButton;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private DataGridViewTextBoxColumn dateTextBoxColumn;
        private DataGridViewTextBoxColumn assignedTextBoxColumn;
        private DataGridViewTextBoxColumn patientTextBoxColumn;
        private DataGridViewTextBoxColumn descriptionTextBoxColumn;
        private DataGridViewTextBoxColumn categoryTextBoxColumn;
        private DataGridViewTextBoxColumn durationTextBoxColumn;
        private DataGridViewTextBoxColumn statusTextBoxColumn;

        /// <summary>
        /// Instantiates a new instance of the FormTaskList class.
        /// </summary>
        public FormTaskList()
        {
            // Must run before the lines below, which touch controls it creates.
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimumSize = new System.Drawing.Size(1000, 540);
            Dalritor.Theme.ThemeManager.PrimaryButton(this.searchButton);

            // With x = 961 and width 110, the right edge lands at 1071, the same as the grid (13 +
            // 1058). The top-right anchor keeps the two aligned when the window is resized.
            Button newButton = new Button { Text = "&New task", Location = new System.Drawing.Point(961, 24), Size = new System.Drawing.Size(110, 30), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            newButton.Click += NewButton_Click;
            this.Controls.Add(newButton);
        }

        /// <summary>
        /// Creates a task through FormTask and lists it.
        /// </summary>
        private void NewButton_Click(object sender, EventArgs e)
        {
            // The dialog gets null instead of an existing task. On OK, its TaskItem is saved and
            // the list is re-queried, so the new task shows only if it matches the current
            // criteria.
            using (FormTask formTask = new FormTask(null))
            {
                if (formTask.ShowDialog(this) == DialogResult.OK)
                {
                    formTask.TaskItem.Save();
                    SearchButton_Click(this, EventArgs.Empty);
                }
            }
        }


        /// <summary>
        /// Handles the Load event of the FormTaskList control.
        /// </summary>
        private void FormTaskList_Load(object sender, EventArgs e)
        {
            // Added first so it sits at index 0, the fallback below. As a plain string it is
            // neither a User nor a UserGroup, so a search with it selected passes two empty id
            // lists.
            assignedComboBox.Items.Add("<Everyone>");
            // Any exception while loading stops filling the list. Entries added so far stay, and
            // the fallback and first search still run.
            try
            {
                foreach (UserGroup userGroup in UserGroup.All)
                {
                    assignedComboBox.Items.Add(userGroup);
                }
                foreach (User user in User.All)
                {
                    assignedComboBox.Items.Add(user);

                    // Preselects the signed-in user, so the first search shows that user's tasks.
                    if (user.Id == Program.User.Id)
                        assignedComboBox.SelectedItem = user;
                }
            }
            catch
            {
            }
            // Reached when the signed-in user is not in the list, for example inactive or not
            // loaded because of an exception.
            if (assignedComboBox.SelectedIndex == -1)
                assignedComboBox.SelectedIndex = 0;

            SearchButton_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Puts information about the task into a new row of the tasksDataGridView.
        /// </summary>
        /// <param name="task">The task for which to create a row.</param>
        private void CreateRowForTask(TaskItem task)
        {
            // The value order must match the column order set in InitializeComponent: date,
            // assignee, patient, description, category, duration, status. Add returns the new
            // row's index.
            int rowIndex = tasksDataGridView.Rows.Add(
                task.DateAdded,
                task.AssignedTo,
                task.PatientDisplayName,
                task.Description,
                task.AppointmentCategory,
                task.Duration,
                task.Status);
            // Every handler that acts on a row gets its task from this Tag.
            tasksDataGridView.Rows[rowIndex].Tag = task;
        }

        /// <summary>
        /// Searches the database for tasks that match the specified criteria and lists them.
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            // Collects status codes: checking both boxes gives [0, 1], and checking only Done
            // gives [1].
            List<int> statusList = new List<int>();
            if (statusOpenCheckBox.Checked) statusList.Add(0);
            if (statusClosedCheckBox.Checked) statusList.Add(1);

            // This check runs before the grid is cleared, so with no box checked the current
            // results stay on screen.
            if (statusList.Count == 0)
            {
                Error("Select at least one status.");
                return;
            }

            tasksDataGridView.Rows.Clear();

            // A filter holds at most one id, since the selected item is either a User, a UserGroup
            // or the "<Everyone>" string.
            List<long> users = new List<long>();
            List<long> groups = new List<long>();

            User user = assignedComboBox.SelectedItem as User;
            if (user != null)
            {
                users.Add(user.Id);
            }

            UserGroup userGroup = assignedComboBox.SelectedItem as UserGroup;
            if (userGroup != null)
            {
                groups.Add(userGroup.Id);
            }

            try
            {
                // Search failures are shown as an error message. Any rows added before the
                // exception stay in the grid.
                foreach (TaskItem task in TaskItem.Search(users, groups, descriptionTextBox.Text, statusList))
                {
                    CreateRowForTask(task);
                }
            }
            catch (Exception ex)
            {
                Error(ex.Message);
            }
        }

        /// <summary>
        /// Changes the cells of the status column to display a string instead of just a number.
        /// </summary>
        private void TasksDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // A row index below 0 is the header, which is left alone.
            if (e.RowIndex >= 0 && e.ColumnIndex == statusTextBoxColumn.Index)
            {
                // Convert.ToInt32 turns a null value into 0, so a missing status shows as "Open".
                // Any other code keeps its numeric text.
                switch (Convert.ToInt32(e.Value))
                {
                    case 0:
                        e.Value = "Open";
                        break;
                    case 1:
                        e.Value = "Done";
                        // Done tasks are greyed out so open ones stand out.
                        e.CellStyle.ForeColor = System.Drawing.SystemColors.GrayText;
                        break;
                }
                // Set for every status cell, including codes with no match, so the grid applies no
                // formatting of its own after this.
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Closes all selected tasks.
        /// </summary>
        private void CloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts on every selected row. Tasks already at status 1 are skipped, so no close call
            // is made for them.
            foreach (DataGridViewRow selectedRow in tasksDataGridView.SelectedRows)
            {
                TaskItem task = selectedRow.Tag as TaskItem;
                if (task != null)
                {
                    if (task.Status != 1)
                    {
                        // Updates the in-memory task before it is closed in the database.
                        task.Status = 1;
                        TaskItem.Close(task.Id);
                        // Re-queries the grid after each closed task, so closed tasks drop out
                        // when only Open is checked.
                        SearchButton_Click(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes all selected tasks.
        /// </summary>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With nothing selected, no prompt is shown. The question is worded for one or several
            // tasks. Button2 (No) is the default, so pressing Enter does not delete.
            if (
                tasksDataGridView.SelectedRows.Count <= 0
                ||
                MessageBox.Show(
                    tasksDataGridView.SelectedRows.Count > 1 ? "Are you sure you want to delete the selected tasks?" : "Are you sure you want to delete the selected task?",
                    "Task",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == DialogResult.No
            )
            {
                return;
            }

            foreach (DataGridViewRow selectedRow in tasksDataGridView.SelectedRows)
            {
                TaskItem task = selectedRow.Tag as TaskItem;
                if (task != null)
                {
                    // The row is hidden rather than re-queried. It stays in the Rows collection
                    // until the next search clears it.
                    selectedRow.Visible = false;
                    TaskItem.Delete(task.Id);
                }
            }
        }

        /// <summary>
        /// Decides which actions should be available in the context menu.
        /// </summary>
        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // If there's at least one selected row which has an open task, then we have an open task.
            bool hasOpenTask = false;
            // Enables "Mark as done" only if at least one selected task has status 0. Delete is
            // always enabled.
            if (tasksDataGridView.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow selectedRow in tasksDataGridView.SelectedRows)
                {
                    TaskItem task = selectedRow.Tag as TaskItem;
                    if (task != null && task.Status == 0)
                    {
                        hasOpenTask = true;
                        break;  // we can tell early that there's already an open task
                    }
                }
            }
            closeToolStripMenuItem.Enabled = hasOpenTask;
        }

        /// <summary>
        /// Displays the context menu when the user right-clicks a row.
        /// </summary>
        private void TasksDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A row index of -1 means the header row.
            if (e.RowIndex != -1)
            {
                // Select row under the mouse cursor if it's not already selected.
                if (!tasksDataGridView.Rows[e.RowIndex].Selected)
                {
                    // Clicking a row that is not selected replaces the selection, so the menu acts
                    // on that row. Clicking a row that is already selected keeps a multi-row
                    // selection.
                    tasksDataGridView.ClearSelection();
                    tasksDataGridView.Rows[e.RowIndex].Selected = true;
                }

                // Display the context menu if the right mouse button was released.
                if (e.Button == MouseButtons.Right)
                {
                    // Cursor.Position is in screen coordinates, which is what Show expects here.
                    contextMenuStrip.Show(Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Lets the user open the task dialog by double clicking it.
        /// </summary>
        private void TasksDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Abort if the user didn't double click a row.
            if (e.RowIndex == -1) return;

            DataGridViewRow row = tasksDataGridView.Rows[e.RowIndex];
            TaskItem task = row.Tag as TaskItem;
            if (task == null) return;

            // Passes the row's own TaskItem, and the cells below are refreshed from that same
            // object.
            using (FormTask formTask = new FormTask(task))
            {
                if (formTask.ShowDialog(this) == DialogResult.OK)
                {
                    // Cell indices 1 to 6 follow the column order used in CreateRowForTask. Cell
                    // 0, the date added, is not refreshed.
                    tasksDataGridView.InvalidateRow(e.RowIndex);
                    row.Cells[1].Value = task.AssignedTo;
                    row.Cells[2].Value = task.PatientDisplayName;
                    row.Cells[3].Value = task.Description;
                    row.Cells[4].Value = task.AppointmentCategory;
                    row.Cells[5].Value = task.Duration;
                    row.Cells[6].Value = task.Status;
                    // Saved without re-querying, so the row stays visible even if the edited task
                    // no longer matches the criteria.
                    task.Save();
                }
            }
        }

        /// <summary>
        /// Displays icons for the drop down list items.
        /// </summary>
        private void AssignedComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Groups and users get their own icon. Anything else, such as "<Everyone>", is drawn
            // as plain text.
            object item = assignedComboBox.Items[e.Index];

            UserGroup userGroup = item as UserGroup;
            if (userGroup != null)
            {
                DrawListItem(e, userGroup.Description, Resources.group);
                return;
            }

            User user = item as User;
            if (user != null)
            {
                DrawListItem(e, user.Name, Resources.user);
                return;
            }

            DrawListItem(e, item.ToString(), null);
        }

        /// <summary>
        /// Draws the highlight background, then an optional icon centered vertically, then the
        /// text. For a 20 px tall item and a 16 px image, the image top is Y + 10 - 8 = Y + 2.
        /// </summary>
        private void DrawListItem(DrawItemEventArgs e, string text, System.Drawing.Image image)
        {
            e.DrawBackground();

            if (image != null)
            {
                e.Graphics.DrawImage(image, new System.Drawing.Point(e.Bounds.X, e.Bounds.Y + e.Bounds.Height / 2 - image.Height / 2));
            }

            System.Drawing.Color color;
            // Selected items use the highlight text color so they stay readable on the highlight
            // background.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                color = System.Drawing.SystemColors.HighlightText;
            }
            else
            {
                color = System.Drawing.SystemColors.ControlText;
            }
            // A 20 px margin is always reserved, even without an image, so "<Everyone>" lines up
            // with the entries that have icons.
            System.Drawing.Rectangle bounds = System.Drawing.Rectangle.FromLTRB(e.Bounds.Left + 20, e.Bounds.Top, e.Bounds.Right, e.Bounds.Bottom);

            TextRenderer.DrawText(e.Graphics, text, assignedComboBox.Font, bounds, color, TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// components owns the context menu strip, so disposing it here also releases the menu.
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
        /// Only the Open box starts checked, so the first search lists open tasks. AcceptButton
        /// makes Enter run a search. The grid is read-only with full-row selection, which is what
        /// the selection and context-menu handlers rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTaskList));
            this.criteriaGroupBox = new System.Windows.Forms.GroupBox();
            this.searchButton = new System.Windows.Forms.Button();
            this.statusClosedCheckBox = new System.Windows.Forms.CheckBox();
            this.statusOpenCheckBox = new System.Windows.Forms.CheckBox();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.assignedLabel = new System.Windows.Forms.Label();
            this.assignedComboBox = new System.Windows.Forms.ComboBox();
            this.tasksDataGridView = new System.Windows.Forms.DataGridView();
            this.dateTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.assignedTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.patientTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.categoryTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.durationTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.criteriaGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tasksDataGridView)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // criteriaGroupBox
            // 
            this.criteriaGroupBox.Controls.Add(this.searchButton);
            this.criteriaGroupBox.Controls.Add(this.statusClosedCheckBox);
            this.criteriaGroupBox.Controls.Add(this.statusOpenCheckBox);
            this.criteriaGroupBox.Controls.Add(this.descriptionTextBox);
            this.criteriaGroupBox.Controls.Add(this.descriptionLabel);
            this.criteriaGroupBox.Controls.Add(this.assignedLabel);
            this.criteriaGroupBox.Controls.Add(this.assignedComboBox);
            this.criteriaGroupBox.Location = new System.Drawing.Point(13, 18);
            this.criteriaGroupBox.Name = "criteriaGroupBox";
            this.criteriaGroupBox.Size = new System.Drawing.Size(750, 110);
            this.criteriaGroupBox.TabIndex = 0;
            this.criteriaGroupBox.TabStop = false;
            this.criteriaGroupBox.Text = "Criteria";
            // 
            // searchButton
            // 
            this.searchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchButton.Location = new System.Drawing.Point(620, 36);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(110, 30);
            this.searchButton.TabIndex = 6;
            this.searchButton.Text = "&Search";
            this.searchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // statusClosedCheckBox
            // 
            this.statusClosedCheckBox.AutoSize = true;
            this.statusClosedCheckBox.Location = new System.Drawing.Point(493, 70);
            this.statusClosedCheckBox.Name = "statusClosedCheckBox";
            this.statusClosedCheckBox.Size = new System.Drawing.Size(66, 19);
            this.statusClosedCheckBox.TabIndex = 5;
            this.statusClosedCheckBox.Text = "Done";
            this.statusClosedCheckBox.UseVisualStyleBackColor = true;
            // 
            // statusOpenCheckBox
            // 
            this.statusOpenCheckBox.AutoSize = true;
            this.statusOpenCheckBox.Checked = true;
            this.statusOpenCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusOpenCheckBox.Location = new System.Drawing.Point(493, 45);
            this.statusOpenCheckBox.Name = "statusOpenCheckBox";
            this.statusOpenCheckBox.Size = new System.Drawing.Size(90, 19);
            this.statusOpenCheckBox.TabIndex = 4;
            this.statusOpenCheckBox.Text = "Open";
            this.statusOpenCheckBox.UseVisualStyleBackColor = true;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Location = new System.Drawing.Point(175, 43);
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Size = new System.Drawing.Size(312, 23);
            this.descriptionTextBox.TabIndex = 3;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Location = new System.Drawing.Point(172, 25);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(110, 15);
            this.descriptionLabel.TabIndex = 2;
            this.descriptionLabel.Text = "Description contains";
            // 
            // assignedLabel
            // 
            this.assignedLabel.AutoSize = true;
            this.assignedLabel.Location = new System.Drawing.Point(6, 25);
            this.assignedLabel.Name = "assignedLabel";
            this.assignedLabel.Size = new System.Drawing.Size(93, 15);
            this.assignedLabel.TabIndex = 0;
            this.assignedLabel.Text = "Assigned to";
            // 
            // assignedComboBox
            // 
            this.assignedComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.assignedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.assignedComboBox.FormattingEnabled = true;
            this.assignedComboBox.Location = new System.Drawing.Point(9, 43);
            this.assignedComboBox.Name = "assignedComboBox";
            this.assignedComboBox.Size = new System.Drawing.Size(160, 24);
            this.assignedComboBox.TabIndex = 1;
            this.assignedComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.AssignedComboBox_DrawItem);
            // 
            // tasksDataGridView
            // 
            this.tasksDataGridView.AllowUserToAddRows = false;
            this.tasksDataGridView.AllowUserToDeleteRows = false;
            this.tasksDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(253)))), ((int)(((byte)(248)))));
            this.tasksDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
            this.tasksDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tasksDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.tasksDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tasksDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.tasksDataGridView.ColumnHeadersHeight = 30;
            this.tasksDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.tasksDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dateTextBoxColumn,
            this.assignedTextBoxColumn,
            this.patientTextBoxColumn,
            this.descriptionTextBoxColumn,
            this.categoryTextBoxColumn,
            this.durationTextBoxColumn,
            this.statusTextBoxColumn});
            this.tasksDataGridView.Location = new System.Drawing.Point(13, 134);
            this.tasksDataGridView.Name = "tasksDataGridView";
            this.tasksDataGridView.ReadOnly = true;
            this.tasksDataGridView.RowHeadersVisible = false;
            this.tasksDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tasksDataGridView.Size = new System.Drawing.Size(1058, 454);
            this.tasksDataGridView.TabIndex = 1;
            this.tasksDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.TasksDataGridView_CellFormatting);
            this.tasksDataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.TasksDataGridView_CellMouseClick);
            this.tasksDataGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.TasksDataGridView_CellMouseDoubleClick);
            // 
            // dateTextBoxColumn
            // 
            this.dateTextBoxColumn.DataPropertyName = "date_added";
            this.dateTextBoxColumn.HeaderText = "Date";
            this.dateTextBoxColumn.Name = "dateTextBoxColumn";
            this.dateTextBoxColumn.ReadOnly = true;
            this.dateTextBoxColumn.Width = 140;
            // 
            // assignedTextBoxColumn
            // 
            this.assignedTextBoxColumn.DataPropertyName = "assigned_to";
            this.assignedTextBoxColumn.HeaderText = "Assigned to";
            this.assignedTextBoxColumn.Name = "assignedTextBoxColumn";
            this.assignedTextBoxColumn.ReadOnly = true;
            this.assignedTextBoxColumn.Width = 140;
            // 
            // patientTextBoxColumn
            // 
            this.patientTextBoxColumn.DataPropertyName = "display_name";
            this.patientTextBoxColumn.HeaderText = "Patient";
            this.patientTextBoxColumn.Name = "patientTextBoxColumn";
            this.patientTextBoxColumn.ReadOnly = true;
            this.patientTextBoxColumn.Width = 220;
            // 
            // descriptionTextBoxColumn
            // 
            this.descriptionTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.descriptionTextBoxColumn.DataPropertyName = "description";
            this.descriptionTextBoxColumn.HeaderText = "Description";
            this.descriptionTextBoxColumn.Name = "descriptionTextBoxColumn";
            this.descriptionTextBoxColumn.ReadOnly = true;
            // 
            // categoryTextBoxColumn
            // 
            this.categoryTextBoxColumn.DataPropertyName = "appointment_category_description";
            this.categoryTextBoxColumn.HeaderText = "Category";
            this.categoryTextBoxColumn.Name = "categoryTextBoxColumn";
            this.categoryTextBoxColumn.ReadOnly = true;
            // 
            // durationTextBoxColumn
            // 
            this.durationTextBoxColumn.DataPropertyName = "duration";
            this.durationTextBoxColumn.HeaderText = "Duration";
            this.durationTextBoxColumn.Name = "durationTextBoxColumn";
            this.durationTextBoxColumn.ReadOnly = true;
            // 
            // statusTextBoxColumn
            // 
            this.statusTextBoxColumn.DataPropertyName = "status";
            this.statusTextBoxColumn.HeaderText = "Status";
            this.statusTextBoxColumn.Name = "statusTextBoxColumn";
            this.statusTextBoxColumn.ReadOnly = true;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem,
            this.toolStripMenuItem1,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(181, 76);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip_Opening);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.closeToolStripMenuItem.Text = "Mark as &done";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.CloseToolStripMenuItem_Click);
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
            this.deleteToolStripMenuItem.Text = "&Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // FormTaskList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1084, 601);
            this.Controls.Add(this.tasksDataGridView);
            this.Controls.Add(this.criteriaGroupBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormTaskList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tasks";
            this.Load += new System.EventHandler(this.FormTaskList_Load);
            this.AcceptButton = this.searchButton;
            this.criteriaGroupBox.ResumeLayout(false);
            this.criteriaGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tasksDataGridView)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
