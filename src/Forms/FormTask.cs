/*
 * Lets the user edit a task: its patient, description, assignee (a user, a user group or the
 * "<Everyone>" entry), appointment category and duration. On load, the form fills the assignee and
 * category lists from MySQL through Database.Connection and applies the values already on the
 * TaskItem. The patient fields cache whatever LoadPatient last read, and the browse dialog or the
 * clear link can replace them. On accept, the code checks that a patient and a category are
 * chosen, writes every value back into the same TaskItem and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using MySql.Data.MySqlClient;

using Dalritor.Data;

namespace Dalritor.Forms
{
    public partial class FormTask : FormBase
    {
        /// <summary>
        /// The instance edited in place; callers read it back through TaskItem after the dialog
        /// returns OK.
        /// </summary>
        private readonly TaskItem taskItem;
        /// <summary>
        /// Null means no patient is chosen, which blocks accepting; the other patient fields hold
        /// the last row read and are copied into the task on accept.
        /// </summary>
        private int? patientId;
        private string patientDisplayName;
        private int? patientGender;
        private DateTime? patientDateOfBirth;

        public TaskItem TaskItem
        {
            get { return taskItem; }
        }

        public int AppointmentCategoryId
        {
            get
            {
                // Category items are anonymous objects built in LoadCategories, so their fields
                // are reached through dynamic; with nothing selected the result is 0.
                return categoryComboBox.SelectedItem != null ? (int)((dynamic)categoryComboBox.SelectedItem).id : 0;
            }
            set
            {
                // When no item has the given id, the current selection stays as it was.
                foreach (dynamic item in categoryComboBox.Items)
                {
                    if (item.id == value)
                    {
                        categoryComboBox.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        public int Duration
        {
            get
            {
                int duration;
                // Falls back to 5 for empty, non-numeric, zero or negative text; for example "abc"
                // or "-3" give 5 and "30" gives 30, so the result is always at least 1.
                return int.TryParse(durationComboBox.Text, out duration) && duration > 0 ? duration : 5;
            }
            set
            {
                // The selection is cleared first so the typed text stands on its own rather than
                // being tied to an earlier list entry.
                durationComboBox.SelectedItem = null;
                // Values below 5 are raised to 5, so 3 shows as "5".
                durationComboBox.Text = value >= 5 ? value.ToString() : "5";
            }
        }

        public FormTask(TaskItem taskItem)
        {
            InitializeComponent();

            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = true;
            MinimumSize = new Size(700, 340);

            Dalritor.Theme.ThemeManager.PrimaryButton(acceptButton);
            Dalritor.Theme.ThemeManager.SecondaryButton(cancelButton);

            // With a null argument the form edits a fresh TaskItem, which the caller then gets
            // through TaskItem.
            this.taskItem = taskItem ?? new TaskItem();
        }

        private void FormTask_Load(object sender, EventArgs e)
        {
            // Added before the database rows, so it is always the first entry; it is a plain
            // string, not a ListItem.
            assignedComboBox.Items.Add("<Everyone>");

            // Each load step has its own try block, so a failed query leaves that list empty or
            // partly filled while the rest of the form still loads.
            try
            {
                LoadUserGroups();
            }
            catch
            {
                // Ignore
            }

            try
            {
                LoadUsers();
            }
            catch
            {
                // Ignore
            }

            // These two calls share a try block, so if LoadPatient throws, the categories are not
            // loaded.
            try
            {
                LoadPatient(taskItem.PatientId);
                LoadCategories();
            }
            catch
            {
                // Ignore
            }

            try
            {
                descriptionTextBox.Text = taskItem.Description;

                // The stored category and duration are applied only after LoadCategories has
                // filled the list and chosen its default. Duration comes last, so the task's own
                // duration is the last value written to the box.
                if (taskItem.AppointmentCategoryId.HasValue)
                {
                    AppointmentCategoryId = taskItem.AppointmentCategoryId.Value;
                }

                if (taskItem.Duration.HasValue)
                {
                    Duration = taskItem.Duration.Value;
                }
            }
            catch
            {
                // Ignore
            }
        }

        private void LoadUsers()
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `id`, `name` FROM `users` WHERE `active` = 1 ORDER BY `name`";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The column values are cast directly, so these casts throw on NULL
                        // values.
                        var item = new ListItem((int)reader["id"], (string)reader["name"], ListItemType.User);
                        assignedComboBox.Items.Add(item);

                        // Groups are loaded before users, so if both ids match an entry, the user
                        // entry is the one left selected.
                        if (taskItem.UserId == item.Id)
                        {
                            assignedComboBox.SelectedItem = item;
                        }
                    }
                }
            }
        }

        private void LoadUserGroups()
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `id`, `description` FROM `user_groups` WHERE `deleted` = 0 ORDER BY `description`";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var item = new ListItem((int)reader["id"], (string)reader["description"], ListItemType.Group);
                        assignedComboBox.Items.Add(item);

                        if (taskItem.UserGroupId == item.Id)
                        {
                            assignedComboBox.SelectedItem = item;
                        }
                    }
                }
            }
        }

        private void LoadPatient(int patientId)
        {
            // Skips the query when the same patient is already loaded or when the id is 0, for
            // example a search dialog that returned no patient. After ClearPatient the cached id
            // is null, so the same patient can be loaded again.
            if (this.patientId == patientId || patientId == 0)
            {
                return;
            }

            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `gender`, `display_name`, `date_of_birth` FROM `patients` WHERE `id` = ?patient_id";
                command.Parameters.Add("patient_id", MySqlDbType.Int32).Value = patientId;

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // The cached fields change only when a row is found; an unknown id clears
                        // the patient instead.
                        this.patientId = patientId;
                        patientDisplayName = (string)reader["display_name"];
                        patientDateOfBirth = (DateTime)reader["date_of_birth"];
                        patientGender = (int)reader["gender"];

                        // Shows the name and the short date, for example "name / 01.02.1990" in
                        // the current culture's format.
                        patientTextBox.Text = patientDisplayName + " / " + patientDateOfBirth?.ToShortDateString();

                        if (patientGender.HasValue)
                        {
                            // Gender 1 shows the male image and 2 the female image; other values
                            // leave the picture box unchanged.
                            switch (patientGender.Value)
                            {
                                case 1:
                                    genderPictureBox.Image = Properties.Resources.gender_male;
                                    break;

                                case 2:
                                    genderPictureBox.Image = Properties.Resources.gender_female;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        ClearPatient();
                    }
                }
            }
        }

        private void ClearPatient()
        {
            // Only the id, text and image are reset. The cached name, birth date and gender stay
            // but are never used while patientId is null, because accepting requires it.
            patientId = null;
            patientTextBox.Text = "";
            genderPictureBox.Image = null;
        }

        private void ClearLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClearPatient();
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new DialogPatientSearch())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    LoadPatient(dialog.PatientId);
                }
            }
        }

        private void AcceptButton_Click(object sender, EventArgs e)
        {
            // Validation runs in order (patient, then category) and stops at the first failure
            // without closing the form.
            if (!patientId.HasValue)
            {
                Error("No patient has been selected.", browseButton);
                return;
            }

            var description = descriptionTextBox.Text.Trim();

            if (categoryComboBox.SelectedItem == null)
            {
                // The message depends on whether any categories exist, so an empty table gets a
                // different explanation from a missing choice.
                Error(categoryComboBox.Items.Count > 0 ? Strings.no_appointment_category_selected : Strings.no_appointment_categories_defined, null);
                return;
            }

            int? userId = null;
            int? userGroupId = null;
            string assignedTo = null;

            // The "<Everyone>" string is not a ListItem, so choosing it, or choosing nothing,
            // leaves the user id, group id and assignee name all null.
            var item = assignedComboBox.SelectedItem as ListItem;

            if (item != null)
            {
                assignedTo = item.Description;

                // The item's Type decides whether its Id becomes the user id or the group id; the
                // other one stays null.
                switch (item.Type)
                {
                    case ListItemType.User:
                        userId = item.Id;
                        break;

                    case ListItemType.Group:
                        userGroupId = item.Id;
                        break;
                }
            }

            string appointmentCategory = null;

            if (categoryComboBox.SelectedItem != null)
            {
                appointmentCategory = ((dynamic)categoryComboBox.SelectedItem).description;
            }

            // All fields are written only after every check has passed, so a rejected accept
            // leaves the TaskItem untouched.
            taskItem.UserId = userId;
            taskItem.UserGroupId = userGroupId;
            taskItem.AssignedTo = assignedTo;
            taskItem.Description = description;
            taskItem.PatientId = patientId.Value;
            taskItem.PatientDisplayName = patientDisplayName;
            taskItem.PatientDateOfBirth = patientDateOfBirth;
            taskItem.PatientGender = patientGender;
            taskItem.AppointmentCategoryId = AppointmentCategoryId;
            taskItem.AppointmentCategory = appointmentCategory;
            taskItem.Duration = Duration;
            // Setting DialogResult closes the modal form and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void AssignedComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index != -1)
            {
                // ListItems get a user or group icon. Any other entry, such as "<Everyone>", is
                // drawn as plain text with no icon.
                var item = assignedComboBox.Items[e.Index] as ListItem;

                if (item != null)
                {
                    DrawListItem(e, item.Description, item.Type == ListItemType.User ? Properties.Resources.user : Properties.Resources.group);
                }
                else
                {
                    DrawListItem(e, assignedComboBox.Items[e.Index].ToString(), null);
                }
            }
        }

        private void DrawListItem(DrawItemEventArgs e, string text, Image image)
        {
            e.DrawBackground();

            if (image != null)
            {
                // Centres the icon vertically. For example, bounds with Y 40 and height 20 and an
                // image 16 high give y = 40 + 10 − 8 = 42.
                e.Graphics.DrawImage(image, new Point(e.Bounds.X, e.Bounds.Y + e.Bounds.Height / 2 - image.Height / 2));
            }

            // Selected rows use the highlight text colour so the text stays readable on the
            // highlighted background.
            var color = (e.State & (DrawItemState.Selected)) == (DrawItemState.Selected) ? SystemColors.HighlightText : SystemColors.ControlText;
            // The text starts 20 pixels in, leaving room for the icon whether or not one is drawn.
            var rectangle = Rectangle.FromLTRB(e.Bounds.Left + 20, e.Bounds.Top, e.Bounds.Right, e.Bounds.Bottom);
            TextRenderer.DrawText(e.Graphics, text, assignedComboBox.Font, rectangle, color, TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// An immutable entry for the assignee list. Type tells a user id from a group id, so the
        /// same number can appear once as each.
        /// </summary>
        private class ListItem
        {
            public int Id { get; }

            public string Description { get; }

            public ListItemType Type { get; }

            public ListItem(int id, string description, ListItemType type)
            {
                Id = id;
                Description = description;
                Type = type;
            }
        }

        private enum ListItemType
        {
            Group,
            User
        };

        private void LoadCategories()
        {
            using (var connection = Database.Connection)
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `id`, `description`, `color`, `default`, `duration` FROM `appointment_categories` WHERE `active` = 1 ORDER BY `description`";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // An anonymous type is used here, which is why the category code elsewhere
                        // reads these fields through dynamic.
                        var item = new
                        {
                            id = (int)reader["id"],
                            description = (string)reader["description"],
                            color = System.Drawing.ColorTranslator.FromHtml((string)reader["color"]),
                            is_default = (bool)reader["default"],
                            duration = (int)reader["duration"]
                        };
                        categoryComboBox.Items.Add(item);
                        // When several rows are flagged as default, the last one read stays
                        // selected.
                        if (item.is_default)
                        {
                            categoryComboBox.SelectedItem = item;
                        }
                    }

                    // With no default row, the first category (alphabetically) is chosen, so a
                    // non-empty list always has a selection.
                    if (categoryComboBox.SelectedItem == null && categoryComboBox.Items.Count > 0)
                    {
                        categoryComboBox.SelectedIndex = 0;
                    }
                }
            }
        }

        private void categoryComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index == -1) return;
            dynamic item = categoryComboBox.Items[e.Index];
            if (item != null)
            {
                e.DrawBackground();
                // Draws a colour swatch inset 2 pixels whose side is the row height minus 4; a row
                // 20 high gives a 16 by 16 square at (X+2, Y+2).
                var rect = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Height - 4, e.Bounds.Height - 4);
                using (Brush b = new System.Drawing.SolidBrush(item.color))
                {
                    e.Graphics.FillRectangle(b, rect);
                }
                var color = System.Drawing.SystemColors.ControlText;
                if ((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected)
                {
                    color = System.Drawing.SystemColors.HighlightText;
                }
                var textRect = new Rectangle(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height - 1);
                System.Windows.Forms.TextRenderer.DrawText(e.Graphics, item.description, categoryComboBox.Font, textRect, color, TextFormatFlags.VerticalCenter);
            }
        }

        private void categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamic item = categoryComboBox.SelectedItem;

            if (item != null)
            {
                // Maps a category's minutes to a position in the duration list by integer
                // division: 30 gives 30/5 − 1 = 5, and 7 gives 0.
                int index = item.duration / 5 - 1;

                // Durations below 5 give −1, and large ones go past the end; both leave the
                // duration box unchanged.
                if (index >= 0 && index < durationComboBox.Items.Count)
                {
                    durationComboBox.SelectedIndex = index;
                }
            }
        }
    }
}
