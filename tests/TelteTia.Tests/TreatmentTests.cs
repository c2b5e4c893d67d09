/*
 * xUnit tests that drive the treatment plugin's dialogs and forms against a test database,
 * reaching private fields and handlers through reflection. The static constructor registers
 * TreatmentsPlugin before any test runs. Most tests sign in as the admin through SignedIn, book or
 * edit procedures by setting controls and invoking click handlers, and then check the stored rows
 * with db.Scalar. Async dialog methods are driven to completion by Await, and the DETI test works
 * on the dialog alone, without a database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Dalritor;
using Dalritor.UI;
using Xunit;

namespace TelteTia.Tests
{
	public class TreatmentTests
	{
		/// <summary>
		/// Only non-public instance members match these flags, so Field and Call cannot reach
		/// public or static members.
		/// </summary>
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private const int PatientId = 7;

		static TreatmentTests()
		{
			// The check stops a second TreatmentsPlugin from being registered when one is already
			// present in Plugin.Plugins.
			if (!Plugin.Plugins.Any(p => p is TreatmentsPlugin))
				Plugin.Register(typeof(TreatmentsPlugin));
		}

		private static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Private).GetValue(o); }
		/// <summary>
		/// Methods are matched by name and argument count only, and the first match is used, so
		/// overloads with the same count cannot be told apart here.
		/// </summary>
		private static object Call(object o, string name, params object[] args) { return o.GetType().GetMethods(Private).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args); }
		/// <summary>
		/// A null sender and EventArgs.Empty fill the usual (object, EventArgs) handler signature.
		/// </summary>
		private static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

		/// <summary>Runs an async handler the way the message loop does, so its awaits can resume.</summary>
		private static void Await(object task)
		{
			// Pumping messages lets continuations queued to the UI thread run; blocking on the
			// task instead could keep them from ever resuming. GetResult then rethrows the task's
			// own exception, not an AggregateException.
			while (!((Task)task).IsCompleted)
				Application.DoEvents();
			((Task)task).GetAwaiter().GetResult();
		}

		private static TestDb SignedIn()
		{
			var db = new TestDb();
			// The admin row's id is looked up by username so the User built below matches the
			// database.
			int id = Convert.ToInt32(db.Scalar("SELECT `id` FROM `users` WHERE `username` = ?p0", TestDb.AdminUsername));
			Program.User = new User(id, "Test Admin", "", true, true, true, TestDb.AdminUsername);
			return db;
		}

		private static int Book(string treatment, int element)
		{
			// The list starts empty and is filled by the "get_treatments" filter. Null entries are
			// skipped, and First throws if no treatment has the given name.
			ITreatment t = Plugin.ApplyFilters("get_treatments", new List<ITreatment>()).First(x => x != null && x.Name == treatment);
			// Perform must report success, and Single fails the test unless exactly one
			// patient_procedures row id came back.
			Assert.True(t.Perform(PatientId, null, element, false, out int[] ids));
			return ids.Single();
		}

		[Fact]
		public void BookedTreatmentsGetTheCatalogueCodeAndPriceAndShowInTheTreatmentView()
		{
			using (var db = SignedIn())
			{
				int id = Book("Anesthesia", 36);
				Assert.Equal("A10", db.Scalar("SELECT p.`code` FROM `patient_procedures` pp JOIN `procedures` p ON p.`id` = pp.`procedure_id` WHERE pp.`id` = ?p0", id));
				// The price and status 1 are read from the booked row itself, restricted to the
				// element it was booked on.
				Assert.Equal(18.75m, db.Scalar("SELECT `total_price` FROM `patient_procedures` WHERE `id` = ?p0 AND `element` = 36 AND `status` = 1", id));

				// The first sealant of the day is V30, each following one V35.
				Book("Sealant", 16);
				int second = Book("Sealant", 26);
				Assert.Equal("V35", db.Scalar("SELECT p.`code` FROM `patient_procedures` pp JOIN `procedures` p ON p.`id` = pp.`procedure_id` WHERE pp.`id` = ?p0", second));

				using (var view = new FormTreatment(PatientId))
				{
					// Three rows: the anesthesia plus the two sealants.
					Assert.Equal(3, Field<ListView>(view, "proceduresListView").Items.Count);
					Assert.True(Field<SlDentalChart>(view, "chart").GetElement(16).Flags.HasFlag(SlDentalChartElementFlags.Sealing));
				}
			}
		}

		[Fact]
		public void BookedProcedureCanBeEditedUntilItIsInvoiced()
		{
			using (var db = SignedIn())
			{
				int id = Book("Anesthesia", 11);
				using (var dialog = new DialogPatientProcedure())
				{
					dialog.PatientProcedureId = id;
					dialog.Description = "Edited";
					Field<TextBox>(dialog, "quantityTextBox").Text = "2";
					Click(dialog, "acceptButton_Click");
				}
				// A quantity of 2 doubles the catalogue price of 18.75 to 37.5, and the row must
				// also carry the new description.
				Assert.Equal(37.5m, db.Scalar("SELECT `total_price` FROM `patient_procedures` WHERE `id` = ?p0 AND `description` = 'Edited'", id));

				// Status 2 marks the row as invoiced. After that the dialog opens read-only, and
				// accepting it must leave the stored description unchanged.
				db.Scalar("UPDATE `patient_procedures` SET `status` = 2 WHERE `id` = ?p0", id);
				using (var dialog = new DialogPatientProcedure())
				{
					dialog.PatientProcedureId = id;
					Assert.True(dialog.ReadOnly);
					dialog.Description = "Changed after invoicing";
					Click(dialog, "acceptButton_Click");
				}
				Assert.Equal("Edited", db.Scalar("SELECT `description` FROM `patient_procedures` WHERE `id` = ?p0", id));
			}
		}

		[Fact]
		public void NewCatalogueProcedureKeepsItsChartFlags()
		{
			using (var db = SignedIn())
			using (var dialog = new DialogProcedureList())
			{
				int categoryId = Convert.ToInt32(db.Scalar("SELECT MIN(`id`) FROM `procedure_categories`"));
				// The arguments are category, code, description, price, element flags 36 and
				// classification "K".
				Call(dialog, "CreateProcedure", categoryId, "Z01", "Test procedure", 12.5m, 36, "K");
				Assert.Equal(36, db.Scalar("SELECT `element_flags` FROM `procedures` WHERE `code` = 'Z01'"));
				// The grid row that the editor opens from keeps the classification.
				Assert.Equal("K", Field<DataTable>(dialog, "proceduresTable").Rows.Cast<DataRow>().Last()["classification"]);
			}
		}

		[Fact]
		public void PriceListExportImportRoundTrip()
		{
			using (var db = SignedIn())
			using (var dialog = new DialogProcedureLists())
			{
				// The currently selected price list is read from settings and exported.
				int listId = Convert.ToInt32(db.Scalar("SELECT `value` FROM `settings` WHERE `key` = 'procedure_list_id'"));
				// Non-default flags and a quantity prompt on V30 make the round trip carry more
				// than the default values.
				db.Scalar("UPDATE `procedures` SET `element_flags` = 8, `quantity_prompt` = 1 WHERE `code` = 'V30'");
				string file = Path.GetTempFileName();
				// Async = true is required because the export awaits the writer's async methods,
				// and XmlWriter rejects async calls without it.
				using (XmlWriter writer = XmlWriter.Create(file, new XmlWriterSettings { Async = true }))
				{
					// The outer element's description becomes the name of the imported list, which
					// is how it is found again below.
					writer.WriteStartElement("procedures");
					writer.WriteAttributeString("description", "Exported");
					Await(Call(dialog, "ExportProcedureCategories", listId, writer));
					writer.WriteEndElement();
				}
				// Import runs only after the writer is disposed, so the file is complete when it
				// is read.
				Await(Call(dialog, "Import", file));
				File.Delete(file);

				int imported = Convert.ToInt32(db.Scalar("SELECT `id` FROM `procedure_lists` WHERE `description` = 'Exported'"));
				// A count plus a sum of CRC32 values over each procedure's fields gives a
				// fingerprint that does not depend on row order or ids, so both lists can be
				// compared directly.
				Func<int, object> procedures = id => db.Scalar("SELECT CONCAT(COUNT(*), '/', SUM(CRC32(CONCAT(c.`description`, ':', p.`code`, ':', p.`description`, ':', p.`price`, ':', p.`price_fixed`, ':', p.`element_flags`, ':', p.`quantity_prompt`)))) FROM `procedures` p JOIN `procedure_categories` c ON c.`id` = p.`procedure_category_id` WHERE p.`procedure_list_id` = ?p0", id);
				Assert.Equal(procedures(listId), procedures(imported));
				Assert.Equal(1L, Convert.ToInt64(db.Scalar("SELECT COUNT(*) FROM `procedures` WHERE `procedure_list_id` = ?p0 AND `code` = 'V30' AND `price` = 33.76 AND `element_flags` = 8 AND `quantity_prompt` = 1", imported)));
			}
		}

		[Fact]
		public void DpsiCategoryFollowsTheWorstSextantAndIsStored()
		{
			using (var db = SignedIn())
			{
				using (var dialog = new DialogDpsi())
				{
					dialog.LoadPatient(PatientId);
					// With sextant 1 at index 1 the category is B. Raising sextant 4 to index 2
					// lifts it to C, the worse value.
					Field<ComboBox>(dialog, "s1ComboBox").SelectedIndex = 1;
					Assert.Equal("B", Field<Label>(dialog, "categoryLabel").Text);
					Field<ComboBox>(dialog, "s4ComboBox").SelectedIndex = 2;
					Assert.Equal("C", Field<Label>(dialog, "categoryLabel").Text);
					Click(dialog, "acceptButton_Click");
				}
				// The stored row holds the category and six comma-separated sextant values.
				Assert.Equal("C|0,1,0,0,2,0", db.Scalar("SELECT CONCAT(`category`, '|', `values`) FROM `patient_dpsi` WHERE `patient_id` = ?p0", PatientId));
				using (var dialog = new DialogDpsi())
				{
					dialog.LoadPatient(PatientId);
					// Reloading the patient lists the single record that was just saved.
					Assert.Single(Field<ListBox>(dialog, "dpsiListBox").Items);
				}
			}
		}

		private static void Answer(DialogDeti dialog, int question, int answer)
		{
			// The Show overload is chosen by its int parameter type, not by argument count as in
			// Call.
			dialog.GetType().GetMethod("Show", Private, null, new[] { typeof(int) }, null).Invoke(dialog, new object[] { question });
			((RadioButton)Field<FlowLayoutPanel>(dialog, "answersFlowLayoutPanel").Controls[answer]).Checked = true;
		}

		[Fact]
		public void DetiClassFollowsScoreAndCriticalAnswers()
		{
			using (var dialog = new DialogDeti())
			{
				// The first answer to all 12 questions scores 14, which is class I.
				for (int q = 0; q < 12; q++)
					Answer(dialog, q, 0);
				Assert.Equal(14, dialog.Score);
				Assert.Equal("I", dialog.Class);
				for (int q = 0; q < 4; q++)
					Answer(dialog, q, 1);
				Answer(dialog, 4, 2);
				Assert.Equal(19, dialog.Score);
				Assert.Equal("II", dialog.Class);
				// Resetting question 4 and moving question 11 to its second answer gives 21 and
				// class III.
				Answer(dialog, 4, 0);
				Answer(dialog, 11, 1);
				Assert.Equal(21, dialog.Score);
				Assert.Equal("III", dialog.Class);
			}
		}

		[Fact]
		public void OrthodonticCodesCarryPatientCategoryAndBraceCategory()
		{
			using (var db = SignedIn())
			{
				// Each code is inserted at price 100 into the first category of the active list;
				// ?p1 is that list's id.
				foreach (string code in new[] { "C90", "F431B", "F532B", "F612B", "F724B" })
					db.Scalar("INSERT INTO `procedures` (`procedure_category_id`, `procedure_list_id`, `code`, `description`, `price`) SELECT MIN(`id`), ?p1, ?p0, ?p0, 100 FROM `procedure_categories`", code, db.Scalar("SELECT `value` FROM `settings` WHERE `key` = 'procedure_list_id'"));
				Func<string, object> total = code => db.Scalar("SELECT SUM(pp.`total_price`) FROM `patient_procedures` pp JOIN `procedures` p ON p.`id` = pp.`procedure_id` WHERE p.`code` = ?p0", code);

				using (var dialog = new DialogTreatmentOrthodontics(PatientId, null, false))
				{
					Field<ComboBox>(dialog, "categoryComboBox").SelectedIndex = 1;
					Field<ComboBox>(dialog, "braceCategoryComboBox").SelectedIndex = 3;
					Field<CheckBox>(dialog, "F401CheckBox").Checked = true;
					Field<TextBox>(dialog, "F401TechnicalCostTextBox").Text = "40";
					Field<CheckBox>(dialog, "C90").Checked = true;
					Field<TextBox>(dialog, "txtF612").Text = "250";
					Field<CheckBox>(dialog, "chkF724").Checked = true;
					Field<TextBox>(dialog, "txtTechnicalCost").Text = "15";
					Click(dialog, "acceptButton_Click");
					Assert.Equal(4, dialog.Procedures.Count);
				}
				// F724B is 100 plus the 15 technical cost, and F431B is 100 plus 40. With category
				// index 1 and brace index 3, the F401 box is booked as F431B.
				Assert.Equal(115m, total("F724B"));
				Assert.Equal(140m, total("F431B"));
				Assert.Equal(100m, total("C90"));
				Assert.Equal(250m, total("F612B"));

				using (var dialog = new DialogTreatmentOrthodontics(PatientId, null, false))
				{
					Field<ComboBox>(dialog, "categoryComboBox").SelectedIndex = 1;
					Field<ComboBox>(dialog, "braceCategoryComboBox").SelectedIndex = 5;
					Field<CheckBox>(dialog, "F531CheckBox").Checked = true;
					Click(dialog, "acceptButton_Click");
				}
				// With brace index 5, the F531 box is booked as F532B at its catalogue price.
				Assert.Equal(100m, total("F532B"));
			}
		}
	}
}
