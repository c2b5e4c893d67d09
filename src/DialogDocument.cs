/*
 * Lets the user write a document with a description, optionally starting from a stored template.
 * AddPatient and AddUser each add a named set of field values. When a template is picked, Fill
 * replaces its "[Name.Field]" placeholders with those values. OK needs a non-blank description,
 * and the caller reads Description and Document afterwards.
 */
using Dalritor.Data;
using Dalritor.Data.Dental;
using Dalritor.UI;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// Writes a document, optionally started from a document template. In a template each
    /// "[Object.Field]" (for example "[Patient.DisplayName]" or "[Operator.Name]") is replaced by
    /// the value of that field of the data objects added with AddPatient and AddUser.
    /// </summary>
    public class DialogDocument : FormBase
    {
        private readonly List<DocumentDataObject> dataObjects = new List<DocumentDataObject>();
        private readonly ComboBox templateComboBox = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(140, 20, 448, 23) };
        private readonly TextBox descriptionTextBox = new TextBox() { Bounds = new Rectangle(140, 54, 448, 23) };
        private readonly TextBox documentTextBox = new TextBox() { Multiline = true, ScrollBars = ScrollBars.Vertical, Font = new Font("Consolas", 10F), Bounds = new Rectangle(12, 88, 576, 360) };

        public string Description { get { return descriptionTextBox.Text.Trim(); } }
        public string Document { get { return documentTextBox.Text; } }

        public DialogDocument(bool useTemplates)
        {
            Text = Strings.document;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(600, 502);
            Label templateLabel = new Label() { Text = Strings.document_template, AutoSize = true, Location = new Point(12, 23) };
            // Without templates, the template label and list stay hidden but are still added to
            // the form.
            templateLabel.Visible = templateComboBox.Visible = useTemplates;
            Controls.AddRange(new Control[] { templateLabel, templateComboBox, new Label() { Text = Strings.description, AutoSize = true, Location = new Point(12, 57) }, descriptionTextBox, documentTextBox });
            SlButton acceptButton = new SlButton() { Text = "OK", Style = SlButtonStyle.Primary, Bounds = new Rectangle(382, 458, 100, 32) };
            SlButton cancelButton = new SlButton() { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(488, 458, 100, 32) };
            // The button has no DialogResult of its own, so it closes the form only after the
            // trimmed description is found to be non-empty. Otherwise Error is shown for the
            // description box and the form stays open.
            acceptButton.Click += (sender, e) =>
            {
                if (Description.Length == 0)
                {
                    Error("Enter a description.", descriptionTextBox);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { acceptButton, cancelButton });
            CancelButton = cancelButton;

            // The templates are loaded once, here. Picking a template overwrites both the
            // description and the whole text, so any typing done before the pick is lost.
            if (useTemplates)
            {
                foreach (DocumentTemplate template in DocumentTemplate.GetList())
                    templateComboBox.Items.Add(template);
                templateComboBox.DisplayMember = "Description";
                templateComboBox.SelectedIndexChanged += (sender, e) =>
                {
                    DocumentTemplate template = (DocumentTemplate)templateComboBox.SelectedItem;
                    descriptionTextBox.Text = template.Description;
                    // Only data objects added before the pick are filled in. Call AddPatient and
                    // AddUser before the dialog is shown.
                    documentTextBox.Text = Fill(template.Content);
                };
            }
        }

        public void AddPatient(int patientId)
        {
            // An unknown patient adds nothing, so "[Patient.…]" placeholders stay in the text as
            // they are.
            Patient patient = Patient.GetByID(patientId);
            if (patient == null)
                return;
            DocumentDataObject dataObject = new DocumentDataObject("Patient");
            dataObject.Fields.Add("Number", patient.Number);
            dataObject.Fields.Add("DisplayName", patient.DisplayName);
            dataObject.Fields.Add("FirstName", patient.FirstName);
            dataObject.Fields.Add("Initials", patient.Initials);
            // Trim removes the joining space when the prefix is empty: "" + " " + "Dam" becomes
            // "Dam".
            dataObject.Fields.Add("LastName", (patient.LastNamePrefix + " " + patient.LastName).Trim());
            // This is formatted in the current culture's short date pattern.
            dataObject.Fields.Add("BirthDate", patient.BirthDate.ToShortDateString());
            dataObject.Fields.Add("SSN", patient.SSN);
            dataObject.Fields.Add("Address", patient.Address);
            dataObject.Fields.Add("PostalCode", patient.PostalCode);
            dataObject.Fields.Add("City", patient.City);
            dataObject.Fields.Add("Phone", patient.Phone);
            dataObject.Fields.Add("Email", patient.Email);
            dataObjects.Add(dataObject);
        }

        /// <summary>
        /// The name argument becomes the placeholder prefix: AddUser("Operator", id) fills
        /// "[Operator.Name]".
        /// </summary>
        public void AddUser(string name, int userId)
        {
            using (MySqlConnection connection = Database.Connection)
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT `name` FROM `users` WHERE `id` = ?userId";
                command.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;
                DocumentDataObject dataObject = new DocumentDataObject(name);
                // ExecuteScalar gives null when no user has this id and DBNull when the name is
                // NULL. The "as string" cast turns both into null, so either way the field is
                // filled with an empty string.
                dataObject.Fields.Add("Name", command.ExecuteScalar() as string ?? "");
                dataObjects.Add(dataObject);
            }
        }

        /// <summary>
        /// Placeholders are replaced by plain case-sensitive text, every occurrence, objects in the
        /// order they were added. If two objects share a name, the first one fills the
        /// placeholders. Placeholders that match no field are left in the text.
        /// </summary>
        private string Fill(string content)
        {
            foreach (DocumentDataObject dataObject in dataObjects)
                foreach (DocumentDataField field in dataObject.Fields)
                    content = content.Replace("[" + dataObject.Name + "." + field.Name + "]", field.Value);
            return content;
        }
    }
}
