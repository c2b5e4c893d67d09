/*
 * Drives the patient-related windows against a test database. Tests set private controls through
 * reflection and call their private click handlers, then check the result with SQL, through the
 * data classes, or by opening the window again. A subclass of `DialogPatient` turns its error
 * message into an exception, so a failed save fails the test instead of showing a box. Every test
 * first signs in the seeded admin through `Program.User`, since new patients and documents take
 * their user from it. The sections cover new patients and search, editing, document templates and
 * attachments, medical history, paro charts, specialists, and the per-patient property store.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dalritor;
using Dalritor.Data.Dental;
using Dalritor.Paro;
using Xunit;

namespace TelteTia.Tests
{
    public class PatientTests
    {
        /// <summary>
        /// Covers public and private, instance and static members, so one lookup finds fields,
        /// handlers and the static property methods alike.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>DialogPatient with its message box turned into an exception.</summary>
        private class Dialog : DialogPatient
        {
            /// <summary>
            /// Any validation message becomes an `InvalidOperationException`; the control argument
            /// is ignored. When reached through `Call`, it arrives wrapped in a
            /// `TargetInvocationException`.
            /// </summary>
            protected override void Error(string message, Control control = null) { throw new InvalidOperationException(message); }
        }

        // Private members of the form itself, also when the test uses a subclass of it.
        static Type Declaring(object o) => o is Dialog ? typeof(DialogPatient) : o.GetType();
        /// <summary>
        /// `GetField` returns null for an unknown name, so a misspelt field ends in a
        /// `NullReferenceException` here rather than a clear message.
        /// </summary>
        static T Field<T>(object o, string name) => (T)Declaring(o).GetField(name, Any).GetValue(o);
        /// <summary>
        /// `Invoke` wraps anything the method throws in a `TargetInvocationException`.
        /// </summary>
        static object Call(object o, string name, params object[] args) => Declaring(o).GetMethod(name, Any).Invoke(o, args);
        /// <summary>
        /// WinForms handlers take (sender, e); the sender is null and the args are
        /// `EventArgs.Empty`.
        /// </summary>
        static object Click(object o, string handler) => Call(o, handler, null, EventArgs.Empty);

        /// <summary>
        /// Finds the seeded admin's id by username, makes it the current user, and returns it for
        /// calls that need a user id.
        /// </summary>
        static int SignIn(TestDb db)
        {
            int id = Convert.ToInt32(db.Scalar("SELECT `id` FROM `users` WHERE `username` = ?p0", TestDb.AdminUsername));
            Program.User = new User(id, "Test Admin", "", true, true, true, TestDb.AdminUsername);
            return id;
        }

        /// <summary>
        /// Type, country and referrer ids are fixed at 1 and the owner is the signed-in user. The
        /// returned id is the one `Save` leaves on the object.
        /// </summary>
        static int NewPatient(string first, string last, string mobile, DateTime born, bool active = true, string city = "")
        {
            var patient = new Patient { PatientTypeID = 1, UserID = Program.User.Id, CountryID = 1, ReferrerID = 1,
                FirstName = first, LastName = last, PhoneMobile = mobile, BirthDate = born, Active = active, City = city };
            patient.Save();
            return patient.ID;
        }

        /// <summary>
        /// Calls the private `Search` with its five criteria in this order. The ids are read from
        /// the form's result table, and the cast requires that column to hold boxed ints.
        /// </summary>
        static List<int> Search(DialogPatientSearch form, string name, string ssn = "", DateTime? born = null, string address = "", bool active = false)
        {
            Call(form, "Search", name, ssn, born, address, active);
            return Field<DataTable>(form, "patientsTable").Rows.Cast<DataRow>().Select(r => (int)r["id"]).ToList();
        }

        [Fact]
        public void NewPatientIsStoredAndFoundBySearch()
        {
            using (var db = new TestDb())
            {
                SignIn(db);
                int id;
                using (var form = new DialogPatientNew())
                {
                    // Fills first name, prefix, last name and city as a user would, then presses
                    // accept.
                    Field<TextBox>(form, "firstNameTextBox").Text = "Anna";
                    Field<TextBox>(form, "lastNamePrefixTextBox").Text = "van";
                    Field<TextBox>(form, "lastNameTextBox").Text = "Dijk";
                    Field<TextBox>(form, "cityTextBox").Text = "Utrecht";
                    Click(form, "acceptButton_Click");
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    id = form.PatientId;
                }
                // The display name joins first name, prefix and last name with single spaces.
                Assert.Equal("Anna van Dijk", db.Scalar("SELECT `display_name` FROM `patients` WHERE `id` = ?p0", id));
                using (var search = new DialogPatientSearch())
                    Assert.Equal(new[] { id }, Search(search, "van Dijk", address: "UTRECHT"));
            }
        }

        [Fact]
        public void SearchFiltersOnNamePhoneSsnBirthDateAddressAndActive()
        {
            using (var db = new TestDb())
            {
                SignIn(db);
                // The second patient is inactive and has a city; the first gets a BSN through SQL.
                int anna = NewPatient("Anna", "Dijk", "0612345678", new DateTime(1980, 5, 4));
                int bert = NewPatient("Bert", "Jansen", "0698765432", new DateTime(1975, 1, 2), false, "UTRECHT");
                db.Scalar("UPDATE `patients` SET `ssn` = '123456782' WHERE `id` = ?p0", anna);
                using (var form = new DialogPatientSearch())
                {
                    // Part of a first name matches.
                    Assert.Equal(new[] { anna }, Search(form, "nna"));
                    // The start of a mobile number matches.
                    Assert.Equal(new[] { bert }, Search(form, "0698"));
                    // The digits "345" occur inside the first patient's mobile number but still
                    // match nothing, so a run of digits in the middle of the number is not enough.
                    Assert.Empty(Search(form, "345"));
                    // The BSN matches on a part from its middle.
                    Assert.Equal(new[] { anna }, Search(form, "", "3456"));
                    Assert.Equal(new[] { bert }, Search(form, "", born: new DateTime(1975, 1, 2)));
                    Assert.Equal(new[] { bert }, Search(form, "", address: "utrecht"));
                    // With no criteria and active off, both patients come back, in this order.
                    Assert.Equal(new[] { anna, bert }, Search(form, ""));
                    // With active on, the inactive patient is dropped.
                    Assert.Equal(new[] { anna }, Search(form, "", active: true));

                    // A date typed as the name searches on the date of birth instead.
                    Field<TextBox>(form, "nameTextBox").Text = "1980-05-04";
                    // Pressing the button reads criteria from the controls, so the active box is
                    // cleared first.
                    Field<CheckBox>(form, "activeCheckBox").Checked = false;
                    Click(form, "searchButton_Click");
                    // The date is moved out of the name box, and only the patient with that birth
                    // date is listed.
                    Assert.Equal("", Field<TextBox>(form, "nameTextBox").Text);
                    Assert.Equal(new[] { anna }, Field<DataTable>(form, "patientsTable").Rows.Cast<DataRow>().Select(r => (int)r["id"]));
                }
            }
        }

        [Fact]
        public void PatientWindowSavesEditsAndShowsThemOnReopen()
        {
            using (var db = new TestDb())
            {
                SignIn(db);
                int id = NewPatient("Anna", "Dijk", "", new DateTime(1980, 5, 4));
                Assert.Equal("Anna", Patient.GetByID(id).FirstName);
                using (var dialog = new Dialog())
                {
                    // Setting `PatientId` loads that patient into the dialog before any field is
                    // changed.
                    dialog.PatientId = id;
                    dialog.FirstName = "Berta";
                    ((IPatient)dialog).Initials = "B.J.";
                    dialog.Remarks = "allergic to latex";
                    Field<CheckBox>(dialog, "emailAppointmentCheckBox").Checked = false;
                    Field<CheckBox>(dialog, "smsAppointmentReminderCheckBox").Checked = false;
                    Field<CheckBox>(dialog, "emergencyCheckBox").Checked = true;
                    Field<TextBox>(dialog, "dentistNameTextBox").Text = "Dr. Smit";
                    dialog.UZOVI = 3311;
                    // Accept saves; a validation error would throw through `Error`.
                    Click(dialog, "acceptButton_Click");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // The display name is rebuilt from the new first name.
                Assert.Equal("Berta Dijk", db.Scalar("SELECT `display_name` FROM `patients` WHERE `id` = ?p0", id));
                Assert.Equal("Berta", Patient.GetByID(id).FirstName);
                // Checkbox preferences land in patient_properties as the strings "False" and
                // "True" under their keys.
                Assert.Equal("False", db.Scalar("SELECT `value` FROM `patient_properties` WHERE `patient_id` = ?p0 AND `key` = 'messenger.email.appointments'", id));
                Assert.Equal("False", db.Scalar("SELECT `value` FROM `patient_properties` WHERE `patient_id` = ?p0 AND `key` = 'messenger.sms.reminders'", id));
                using (var dialog = new Dialog())
                {
                    dialog.PatientId = id;
                    Assert.Equal("Berta", dialog.FirstName);
                    Assert.Equal("B.J.", dialog.Initials);
                    Assert.Equal("allergic to latex", dialog.Remarks);
                    Assert.False(Field<CheckBox>(dialog, "emailAppointmentCheckBox").Checked);
                    // This is a different box from the reminder box cleared above, and it keeps
                    // its checked state.
                    Assert.True(Field<CheckBox>(dialog, "smsAppointmentCheckBox").Checked);
                    Assert.Equal("Dr. Smit", Field<TextBox>(dialog, "dentistNameTextBox").Text);
                    // The insurer combo box is set from the stored insurer code.
                    Assert.Equal("Zilveren Kruis", Field<ComboBox>(dialog, "insurerComboBox").SelectedItem.ToString());
                }
                // The code goes to the patients table; the comparison with an int means the column
                // reads back as `Int32`.
                Assert.Equal(3311, db.Scalar("SELECT `uzovi` FROM `patients` WHERE `id` = ?p0", id));
            }
        }

        [Fact]
        public void DocumentFromTheShippedTemplateIsFilledWithPatientAndOperator()
        {
            using (var db = new TestDb())
            {
                SignIn(db);
                int id = NewPatient("Anna", "Dijk", "", new DateTime(1980, 5, 4));
                using (var form = new DialogDocument(true))
                {
                    // Registers the patient and the signed-in user under the "Operator" label
                    // before a template is chosen.
                    form.AddPatient(id);
                    form.AddUser("Operator", Program.User.Id);
                    // Choosing the first template fills in the description and the document text.
                    Field<ComboBox>(form, "templateComboBox").SelectedIndex = 0;
                    Assert.Equal("Letter to the patient", form.Description);
                    // The text starts with the display name, holds the birth date in the current
                    // culture's short format, ends with the user's name, and has no square bracket
                    // left.
                    Assert.StartsWith("Anna Dijk\r\n", form.Document);
                    Assert.Contains(new DateTime(1980, 5, 4).ToShortDateString(), form.Document);
                    Assert.EndsWith("Test Admin\r\n", form.Document);
                    Assert.DoesNotContain("[", form.Document);
                }
            }
        }

        [Fact]
        public void DocumentsAndXraysAreAddedToTheirOwnListsAndRemoved()
        {
            using (var db = new TestDb())
            {
                int user = SignIn(db);
                int id = NewPatient("Anna", "Dijk", "", new DateTime(1980, 5, 4));
                using (var dialog = new Dialog())
                {
                    dialog.PatientId = id;
                    // Arguments: user, file name, document type, an empty string, and the content
                    // bytes.
                    Call(dialog, "CreatePatientDocument", user, "letter.txt", PatientDocumentType.File, "", new byte[] { 1, 2 });
                    Call(dialog, "CreatePatientDocument", user, "bitewing.png", PatientDocumentType.XRay, "", new byte[] { 3 });
                    // A File document goes to the documents list and an XRay to its own list, each
                    // with one row.
                    DataTable documents = Field<DataTable>(dialog, "patientDocumentsTable");
                    Assert.Equal("letter.txt", documents.Rows.Cast<DataRow>().Single()["description"]);
                    Assert.Equal("bitewing.png", Field<DataTable>(dialog, "xRayPhotosTable").Rows.Cast<DataRow>().Single()["description"]);
                    Call(dialog, "DeletePatientDocument", documents.Rows[0]);
                }
                // After the delete, only the x-ray row is left in the table for this patient.
                Assert.Equal("bitewing.png", db.Scalar("SELECT GROUP_CONCAT(`description`) FROM `patient_documents` WHERE `patient_id` = ?p0", id));
            }
        }

        [Fact]
        public void MedicalHistoryAndPlanAreSavedAndSetTheTabState()
        {
            using (var db = new TestDb())
            {
                SignIn(db);
                int id = NewPatient("Anna", "Dijk", "", new DateTime(1980, 5, 4));
                // Two conditions; index 1 in the list below is the second one, as the later
                // read-back of the checked items shows.
                db.Scalar("INSERT INTO `medical_conditions` (`description`, `type`) VALUES ('Diabetes', 0), ('Asthma', 0)");
                var history = new PatientControlMedialHistory();
                history.Initialize(id);
                // With nothing checked, the state is Unspecified; checking any condition turns it
                // to Warning.
                Assert.Equal(MedicalControlState.Unspecified, history.State);
                Field<CheckedListBox>(history, "conditionsListBox").SetItemChecked(1, true);
                Assert.Equal(MedicalControlState.Warning, history.State);
                history.Save();
                var plan = new PatientControlMedicalPlan();
                plan.Initialize(id);
                // The first plan text box is filled, which sets the plan's state to OK.
                Field<TextBox[]>(plan, "textBoxes")[0].Text = "Scaling and root planing";
                Assert.Equal(MedicalControlState.OK, plan.State);
                plan.Save();

                // Fresh controls read back what `Save` stored: the checked condition, the Warning
                // state and the plan text.
                history = new PatientControlMedialHistory();
                history.Initialize(id);
                Assert.Equal(new[] { "Asthma" }, Field<CheckedListBox>(history, "conditionsListBox").CheckedItems.Cast<object>().Select(c => c.ToString()));
                Assert.Equal(MedicalControlState.Warning, history.State);
                Assert.Equal("Scaling and root planing", PatientMedicalPlan.GetByPatient(id).Plan);
            }
        }

        /// <summary>A chart of 32 teeth as ParoElement writes it, with every site value set.</summary>
        static string SampleChart()
        {
            // For each of 32 teeth, `BinaryWriter` writes three ints, five groups of six values
            // and a length-prefixed string, then the whole buffer is Base64-encoded. Ints take
            // four bytes and bools one.
            using (var ms = new MemoryStream())
            {
                using (var w = new BinaryWriter(ms))
                {
                    for (int tooth = 0; tooth < 32; tooth++)
                    {
                        // Per tooth: a number running from 11 to 42, a zero and `tooth % 4`.
                        w.Write(11 + tooth); w.Write(0); w.Write(tooth % 4);
                        for (int i = 0; i < 6; i++) w.Write(i % 3);
                        // Exactly one true value per tooth, at position `tooth % 6`.
                        for (int i = 0; i < 6; i++) w.Write(i == tooth % 6);
                        // The mirror image: five true values per tooth.
                        for (int i = 0; i < 6; i++) w.Write(i != tooth % 6);
                        for (int i = 0; i < 6; i++) w.Write(-i);
                        for (int i = 0; i < 6; i++) w.Write(tooth % 10 + i);
                        // Only the sixth tooth has a note; the others write an empty string.
                        w.Write(tooth == 5 ? "crown loose" : "");
                    }
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        [Fact]
        public void ParoChartIsSavedAndReopenedFromThePatientWindow()
        {
            using (var db = new TestDb())
            {
                SignIn(db);
                int id = NewPatient("Anna", "Dijk", "", new DateTime(1980, 5, 4));
                string chart = SampleChart();
                using (var dialog = new Dialog())
                {
                    dialog.PatientId = id;
                    // The chart is loaded into the window's control before the notes are typed and
                    // saved.
                    Field<ParoControl>(dialog, "parodontalControl").Deserialize(chart);
                    Field<TextBox>(dialog, "parodontalNotesTextBox").Text = "recall in 3 months";
                    Click(dialog, "parodontalSaveButton_Click");
                    // Saving adds one row to the window's chart list.
                    Assert.Single(Field<DataTable>(dialog, "patientParodontalTable").Rows);
                }
                // One bleeding and five plaque sites on each of the 32 teeth.
                Assert.Equal(100.0 * 160 / 192, (double)db.Scalar("SELECT `plaque` FROM `patient_parodontal`"), 6);
                // A new window shows the chart again only after `ShowParodontalStatus` is called
                // with the saved row's id.
                using (var dialog = new Dialog())
                {
                    dialog.PatientId = id;
                    DataTable charts = Field<DataTable>(dialog, "patientParodontalTable");
                    Call(dialog, "ShowParodontalStatus", (int)charts.Rows[0]["id"]);
                    // `Serialize` returns exactly the string that was loaded, so the round trip
                    // through the database is byte for byte.
                    Assert.Equal(chart, Field<ParoControl>(dialog, "parodontalControl").Serialize());
                    Assert.Equal("recall in 3 months", Field<TextBox>(dialog, "parodontalNotesTextBox").Text);
                    // One true value per tooth gives 32 of 192 sites, about 16.67 percent,
                    // compared to six decimals.
                    Assert.Equal(100.0 * 32 / 192, Field<ParoControl>(dialog, "parodontalControl").Bleeding, 6);
                    // A new chart starts empty, so plaque falls to 0.
                    Click(dialog, "parodontalNewButton_Click");
                    Assert.Equal(0.0, Field<ParoControl>(dialog, "parodontalControl").Plaque);
                }
            }
        }

        [Fact]
        public void SpecialistIsAddedEditedAndListed()
        {
            using (var db = new TestDb())
            {
                SignIn(db);
                int id;
                using (var form = new DialogSpecialist())
                {
                    Field<TextBox>(form, "nameTextBox").Text = "Dr. Smit";
                    Field<TextBox>(form, "specializationTextBox").Text = "Orthodontics";
                    // Accept stores the specialist and exposes the new id.
                    Click(form, "acceptButton_Click");
                    id = form.SpecialistId;
                }
                using (var form = new DialogSpecialist())
                {
                    // Setting the id loads the saved record into the form.
                    form.SpecialistId = id;
                    Assert.Equal("Orthodontics", form.Specialization);
                    // Only the email is changed on the second save.
                    Field<TextBox>(form, "emailTextBox").Text = "smit@example.org";
                    Click(form, "acceptButton_Click");
                }
                using (var list = new DialogSpecialistList())
                {
                    DataRow row = Field<DataTable>(list, "specialistsDataTable").Rows.Cast<DataRow>().Single();
                    // Columns in order: id, name, specialization, an empty fourth value, and the
                    // email added in the second edit.
                    Assert.Equal(new object[] { id, "Dr. Smit", "Orthodontics", "", "smit@example.org" }, row.ItemArray);
                }
            }
        }

        [Fact]
        public void PatientPropertiesStoreOneValuePerKeyWithDefaults()
        {
            using (var db = new TestDb())
            {
                SignIn(db);
                Type store = typeof(DialogPatient).GetNestedType("PatientProperties", BindingFlags.NonPublic);
                // Overloads share a name, so the method whose third parameter type matches the
                // default's runtime type is chosen: bool, string or int. The methods are static,
                // so the target is null.
                Func<string, object[], object> call = (name, args) => store.GetMethods(Any).Single(m => m.Name == name && m.GetParameters()[2].ParameterType == args[2].GetType()).Invoke(null, args);
                int id = NewPatient("Anna", "Dijk", "", new DateTime(1980, 5, 4));
                // An unset key returns the supplied default.
                Assert.True((bool)call("GetBoolean", new object[] { id, "recalls.preferences.monday", true }));
                call("Set", new object[] { id, "recalls.preferences.monday", false });
                call("Set", new object[] { id, "recalls.preferences.from", "9:00" });
                // Setting the same key twice keeps one value: the later one, as the read below
                // shows.
                call("Set", new object[] { id, "recalls.preferences.from", "9:30" });
                Assert.False((bool)call("GetBoolean", new object[] { id, "recalls.preferences.monday", true }));
                Assert.Equal("9:30", call("GetString", new object[] { id, "recalls.preferences.from", "8:00" }));
                // An unset key again yields the default, here the int 7.
                Assert.Equal(7, call("GetInt32", new object[] { id, "unset", 7 }));

                // The data class's collection reads the same rows and stores its own.
                Patient patient = Patient.GetByID(id);
                // The indexer sees the value written through the store.
                Assert.Equal("9:30", patient.Properties["recalls.preferences.from"]);
                // A value added through the collection is written by `Save` and read back by the
                // store.
                patient.Properties["recalls.preferences.to"] = "16:00";
                patient.Save();
                Assert.Equal("16:00", call("GetString", new object[] { id, "recalls.preferences.to", "17:00" }));
            }
        }
    }
}
