/*
 * Lets a user edit one procedure's code, description, price, category, classification and seven
 * flag bits, with the values read back by the caller through the public properties. Setting
 * ProcedureListId reloads the category list from procedure_categories. Setting ProcedureId reads
 * that row from procedures, fills the fields and picks its category through ProcedureCategoryId,
 * so the list id must be set first or the category falls back to the first entry. Accept checks
 * that the code is non-empty and unique within the list, and that the description is non-empty. It
 * closes with OK only when a category is selected; the dialog itself writes nothing to the
 * database.
 */
using Dalritor.Data;
using Dalritor.Theme;
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    public partial class DialogProcedure : FormBaseEx
    {
        /// <summary>
        /// Id of the loaded procedure, 0 until one is loaded. IsCodeAvailable uses it to exclude
        /// this procedure's own row from the uniqueness check.
        /// </summary>
        private int procedureId;
        private int procedureListId;

        public int ProcedureId
        {
            get { return procedureId; }

            set
            {
                // Assigning the current id does nothing, so assigning 0 to a fresh dialog runs no
                // query.
                if (value != procedureId) {
                    LoadProcedure(value);
                }
            }
        }

        public int ProcedureCategoryId
        {
            get
            {
                // Returns 0 when no category is selected; acceptButton_Click treats 0 as "no
                // category" and keeps the dialog open.
                ProcedureCategory category = categoryComboBox.SelectedItem as ProcedureCategory;

                if (category != null) {
                    return category.Id;
                }
                return 0;
            }

            set
            {
                // Linear search over the loaded categories. An id missing from the current list
                // (wrong list, or not loaded yet) falls through to the first item, or to no
                // selection if the list is empty.
                foreach (ProcedureCategory category in categoryComboBox.Items) {
                    if (category.Id == value) {
                        categoryComboBox.SelectedItem = category;
                        return;
                    }
                }

                // Just select the first one.
                categoryComboBox.SelectedIndex = (categoryComboBox.Items.Count > 0) ? 0 : -1;
            }
        }

        public string Code
        {
            // Trimmed on read, so a whitespace-only code counts as empty during validation.
            get { return codeTextBox.Text.Trim(); }
            set { codeTextBox.Text = value; }
        }

        public string Description
        {
            get { return descriptionTextBox.Text.Trim(); }
            set { descriptionTextBox.Text = value; }
        }

        public decimal Price
        {
            get
            {
                decimal price;

                // Parses with the current culture, whose default number style accepts the group
                // separators that "N2" writes. Unparseable text reads as 0 instead of throwing.
                if (!decimal.TryParse(priceTextBox.Text, out price)) {
                    price = 0.0M;
                }
                return price;
            }

            // Negative values are clamped before formatting. For example, -5 shows "0.00", and
            // 1234.5 shows "1,234.50" under an en-US culture.
            set { priceTextBox.Text = ((value > 0.0M) ? value : 0.0M).ToString("N2"); }
        }

        public string Classification
        {
            get
            {
                ProcedureClassification classification = classificationComboBox.SelectedItem as ProcedureClassification;

                if (classification != null) {
                    return classification.Type;
                }
                // The empty string matches the first, "none" entry added by
                // LoadProcedureClassifications.
                return "";
            }

            set
            {
                foreach (ProcedureClassification classification in classificationComboBox.Items) {
                    if (classification.Type == value) {
                        classificationComboBox.SelectedItem = classification;
                        return;
                    }
                }
                // An unknown type selects index 0, the "none" entry. This relies on the
                // constructor having filled the list already.
                classificationComboBox.SelectedIndex = 0;
            }
        }

        public int ProcedureListId
        {
            get { return procedureListId; }
            
            set
            {
                // Categories are queried only when the id actually changes, so setting 0 on a new
                // dialog loads nothing.
                if (procedureListId != value) {
                    procedureListId = value;
                    LoadProcedureCategories();
                }
            }
        }

        public int Flags
        {
            get
            {
                // Each checkbox contributes one bit. For example, with flag1, flag4 and flag64
                // checked the result is 1 | 4 | 64 = 69.
                int flags = 0;

                if (flag1CheckBox.Checked) {
                    flags |= 1;
                }
                if (flag2CheckBox.Checked) {
                    flags |= 2;
                }
                if (flag4CheckBox.Checked) {
                    flags |= 4;
                }
                if (flag8CheckBox.Checked) {
                    flags |= 8;
                }
                if (flag16CheckBox.Checked) {
                    flags |= 16;
                }
                if (flag32CheckBox.Checked) {
                    flags |= 32;
                }
                if (flag64CheckBox.Checked) {
                    flags |= 64;
                }
                return flags;
            }

            set
            {
                // Only bits 1 to 64 are kept. For example, 133 (128 + 4 + 1) checks flag1 and
                // flag4, and Flags then reads back 5.
                flag1CheckBox.Checked  = ((value &  1) ==  1);
                flag2CheckBox.Checked  = ((value &  2) ==  2);
                flag4CheckBox.Checked  = ((value &  4) ==  4);
                flag8CheckBox.Checked  = ((value &  8) ==  8);
                flag16CheckBox.Checked = ((value & 16) == 16);
                flag32CheckBox.Checked = ((value & 32) == 32);
                flag64CheckBox.Checked = ((value & 64) == 64);
            }
        }

        public DialogProcedure()
        {
            InitializeComponent();

            // Replaces the designer's FixedDialog so the form can be resized. The anchor lets the
            // classification box stretch with it.
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimumSize = new Size(620, 560);
            classificationComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            ModernizeUi();

            // Gives the box a parseable "0.00" so that Price and the Validating handler start from
            // a valid value.
            priceTextBox.Text = 0.0.ToString("N2");
            // Must run before anything sets Classification, because that setter searches these
            // items.
            LoadProcedureClassifications();
        }

        private void ModernizeUi()
        {
            // Strip the legacy dialog bitmap and use pill CTAs.
            Image = null;

            DialogChrome.Pillify(acceptButton, true, null);
            DialogChrome.Pillify(cancelButton, false, null);

            // RIGHT-align the price and use a mono code field.
            priceTextBox.TextAlign = HorizontalAlignment.Right;
            codeTextBox.Font = new Font("Consolas", 9.75f, FontStyle.Bold);
        }

        #region Data loading

        private void LoadProcedureClassifications()
        {
            // The empty type is the "none" choice that the Classification getter and setter map to
            // "". The remaining entries are a fixed set built in code, not loaded from the
            // database.
            classificationComboBox.Items.Add(new ProcedureClassification("", Resources.lang_procedure_none));
            classificationComboBox.Items.Add(new ProcedureClassification("radiography", Resources.lang_procedure_radiography));
            classificationComboBox.Items.Add(new ProcedureClassification("endodontics", Resources.lang_procedure_endodontics));
            classificationComboBox.Items.Add(new ProcedureClassification("crowns", Resources.lang_procedure_crowns));
            classificationComboBox.Items.Add(new ProcedureClassification("bridges", Resources.lang_procedure_bridges));
            classificationComboBox.Items.Add(new ProcedureClassification("surgery", Resources.lang_procedure_surgery));
            classificationComboBox.Items.Add(new ProcedureClassification("orthodontics", Resources.lang_procedure_orthodontics));
            classificationComboBox.Items.Add(new ProcedureClassification("prosthesis", Resources.lang_procedure_prosthesis));
            classificationComboBox.Items.Add(new ProcedureClassification("implantology", Resources.lang_procedure_implantology));
            classificationComboBox.Items.Add(new ProcedureClassification("pedodontics", Resources.lang_procedure_pedodontics));
            classificationComboBox.Items.Add(new ProcedureClassification("esthetics", Resources.lang_procedure_esthetics));
            classificationComboBox.Items.Add(new ProcedureClassification("consultation", Resources.lang_procedure_consultation));
            classificationComboBox.Items.Add(new ProcedureClassification("restoration", Resources.lang_procedure_restoration));
            classificationComboBox.SelectedIndex = 0;
        }

        private void LoadProcedureCategories()
        {
            // Cleared before querying. If the query fails, the list stays empty,
            // ProcedureCategoryId returns 0, and accept will not close the dialog.
            categoryComboBox.Items.Clear();

            try {
                // Each load opens its own connection and command, both disposed when the using
                // blocks end.
                using (MySqlConnection connection = Database.Connection)
                using (MySqlCommand command = connection.CreateCommand()) {
                    command.CommandText = "SELECT `id`, `description` FROM `procedure_categories` " +
                                          "WHERE `procedure_list_id` = ?procedureListId";
                    command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;

                    using (MySqlDataReader reader = command.ExecuteReader()) {
                        while (reader.Read()) {
                            categoryComboBox.Items.Add(new ProcedureCategory((int)reader["id"], (string)reader["description"]));
                        }
                    }
                }
            } catch (Exception) {
                // Just ignore errors
            }

            if (categoryComboBox.Items.Count > 0) {
                categoryComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The id is stored before loading, so even if the read throws, later code-uniqueness
        /// checks treat this id as the procedure being edited.
        /// </summary>
        private void LoadProcedure(int procedureId)
        {
            this.procedureId = procedureId;

            try {
                LoadProcedureCore(procedureId);
            } catch (Exception) {
                // Just ignore, continue
            }
        }

        private void LoadProcedureCore(int procedureId)
        {
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand()) {
                command.CommandText = "SELECT `procedure_category_id`, `code`, `description`, `price`, `code_fixed`, `element_flags` " +
                                      "FROM `procedures` " +
                                      "WHERE `id` = ?procedureId";
                command.Parameters.Add("?procedureId", MySqlDbType.Int32).Value = procedureId;

                using (MySqlDataReader reader = command.ExecuteReader()) {
                    // When no row matches, every field keeps its previous value.
                    if (reader.Read()) {

                        codeTextBox.Text = (string)reader["code"];
                        // For an existing procedure, the code is editable only when the preference
                        // is on; otherwise the box becomes read-only.
                        codeTextBox.ReadOnly = !Preferences.GetBool("clinic.modify.procedure.code.enabled", false);
                        descriptionTextBox.Text = (string)reader["description"];
                        priceTextBox.Text = ((decimal)reader["price"]).ToString("N2");

                        // Goes through the property setter, so the matching category must already
                        // be loaded for the same procedure list.
                        ProcedureCategoryId = (int)reader["procedure_category_id"];
                        Flags = (int)reader["element_flags"];
                    }
                }
            }
        }

        private bool IsCodeAvailable(string code)
        {
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand()) {
                // ExecuteScalar returns the id column of the first matching row, or null when no
                // row matches.
                command.CommandText = "SELECT `id` FROM `procedures` " +
                                      "WHERE `procedure_list_id` = ?procedureListId AND `code` = ?code";
                command.Parameters.Add("?code", MySqlDbType.VarChar).Value = code;
                command.Parameters.Add("?procedureListId", MySqlDbType.Int32).Value = procedureListId;

                object value = command.ExecuteScalar();

                // A match on the edited procedure's own row still counts as available. Editing
                // procedure 12 with code "A1": found on row 12 returns true, found on row 15
                // returns false. For a new procedure (id 0), any match returns false.
                if (value != null && procedureId != (int)value) {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region User actions

        private void acceptButton_Click(object sender, System.EventArgs e)
        {
            // Checks run in this order and stop at the first failure, so only one error is shown
            // per click.
            if (String.IsNullOrWhiteSpace(Code)) {
                Error(Strings.procedure_code_required, codeTextBox);
                return;
            }

            if (!IsCodeAvailable(Code)) {
                Error(Strings.procedure_code_already_in_use, null);
                return;
            }

            if (String.IsNullOrWhiteSpace(Description)) {
                Error(Strings.procedure_description_required, descriptionTextBox);
                return;
            }

            // Without a selected category the dialog simply stays open, with no message.
            if (ProcedureCategoryId != 0) {
                DialogResult = DialogResult.OK;
            }
        }

        private void priceTextBox_Validating(object sender, CancelEventArgs e)
        {
            decimal price;

            // Cancelling keeps focus in the price box until its text parses.
            if (!decimal.TryParse(priceTextBox.Text, out price)) {
                e.Cancel = true;
                return;
            }
            if (price < 0.0M) {
                price = 0.0M;
            }
            // Rewrites the text in "N2" form. For example, "12.5" becomes "12.50" and "-3" becomes
            // "0.00".
            priceTextBox.Text = price.ToString("N2");
        }

        private void codeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Letters are upper-cased as they are typed. Digits and control keys such as backspace
            // pass through, and every other character is swallowed.
            if (Char.IsLetter(e.KeyChar)) {
                e.KeyChar = Char.ToUpper(e.KeyChar);
            } else if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar)) {
                e.Handled = true;
            }
        }
        #endregion

        #region Helper classes

        /// <summary>
        /// Item type for the category combo box; ToString supplies the text shown in the list.
        /// </summary>
        private class ProcedureCategory
        {
            public int Id { get; }
            public string Description { get; }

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
        /// Item type for the classification combo box. Type is the stored key and Description is
        /// the localized text shown.
        /// </summary>
        private class ProcedureClassification
        {
            public string Type { get; }
            public string Description { get; }

            public ProcedureClassification(string type, string description)
            {
                Type = type;
                Description = description;
            }

            public override string ToString()
            {
                return Description;
            }
        }

        #endregion
    }
}
