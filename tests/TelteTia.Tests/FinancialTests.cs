/*
 * Exercises invoicing, payments and insurance claims end to end against a throwaway database. Raw
 * SQL helpers seed one patient and some procedures, then `InvoiceHelper`, `MZ301Claim` and
 * `MZ301ClaimProcessor` do the work, and the results are read back from the tables with
 * `db.Scalar`. Each test owns its `TestDb` in a using block and passes it to the helpers. Two
 * tests end by renaming a table away and calling a financial page's private async loader through
 * reflection, to check that the page recovers its buttons and cursor. The last test drives
 * `MZ301FileWriter` in memory and reads fixed-width fields and the closing record back by
 * position.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dalritor;
using Dalritor.MZ301;
using Dalritor.Plugins.MZ301;
using Xunit;

namespace TelteTia.Tests
{
    public class FinancialTests
    {
        /// <summary>Inserts a row and returns its id.</summary>
        internal static int Insert(TestDb db, string sql, params object[] args) => Convert.ToInt32(db.Scalar(sql + "; SELECT LAST_INSERT_ID()", args));

        /// <summary>A Dutch patient with BSN, a shipped insurer and policy, so it may be claimed.</summary>
        internal static int AddPatient(TestDb db)
        {
            // Seeds a fresh country and patient type so the patient row below can point at real
            // ids.
            int country = Insert(db, "INSERT INTO countries (description, code) VALUES ('Nederland', 'NL')");
            int type = Insert(db, "INSERT INTO patient_types (description, `default`) VALUES ('Standard', 0)");
            // Arguments fill the placeholders in order: ?p0 is the patient type and ?p1 the
            // country. The insurer code comes from a subquery on the seeded insurers table, and it
            // yields NULL if no insurer row has that name.
            return Insert(db, "INSERT INTO patients (patient_type_id, user_id, country_id, referrer_id, ssn, last_name, initials, display_name, gender, date_of_birth, " +
                "postal_code, house_number, street, city, insurance_policy, uzovi) VALUES (?p0, 1, ?p1, 0, '123456782', 'Jansen', 'J', 'J. Jansen', 1, '1980-05-01', " +
                "'1234 AB', '12', 'Dorpsstraat', 'Utrecht', 'POL123', (SELECT uzovi FROM insurers WHERE name = 'Zilveren Kruis'))", type, country);
        }

        /// <summary>A procedure of user 1: price, material, technical and quantity; total_price as the treatment view stores it.</summary>
        internal static int AddProcedure(TestDb db, int patientId, int status, decimal price, decimal extra, int quantity)
        {
            // A catalogue procedure with the given unit price; the category and list ids are left
            // at 0.
            int procedure = Insert(db, "INSERT INTO procedures (procedure_category_id, procedure_list_id, code, description, price) VALUES (0, 0, 'C11', 'Consult', ?p0)", price);
            // price_total is price plus extra per unit, and total_price multiplies that by
            // quantity. For example 25 + 5 at quantity 2 stores 30 and 60; the invoice and claim
            // totals asserted later rest on total_price.
            return Insert(db, "INSERT INTO patient_procedures (patient_id, user_id, procedure_id, description, price, price_material, quantity, price_total, total_price, status, date_added, date_performed, invoice_description) " +
                "VALUES (?p0, 1, ?p1, 'Consult', ?p2, ?p3, ?p4, ?p2 + ?p3, (?p2 + ?p3) * ?p4, ?p5, CURDATE(), CURDATE(), '')", patientId, procedure, price, extra, quantity, status);
        }

        /// <summary>Loads a financial page while its table is missing: the load fails, and Refresh comes back.</summary>
        static void LoadFails(TestDb db, Control page, string table, string load)
        {
            // The loader and the refresh button are private instance members of the page, so
            // reflection needs these flags.
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            // With the table renamed, the loader's query fails. The finally below renames it back
            // even when the assertion throws, so later steps and tests see the table again.
            db.Scalar("RENAME TABLE `" + table + "` TO `gone`");
            // Constructing a WinForms control installs a WinForms synchronization context on this
            // thread. Blocking on the loader's task while its continuations wait for a message
            // loop that never runs would hang, so the context is cleared for the call and restored
            // afterwards.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            // `Invoke` returns the loader's `Task`; `GetResult` rethrows its failure unwrapped,
            // and `ThrowsAny` accepts any exception type.
            try { Assert.ThrowsAny<Exception>(() => ((Task)page.GetType().GetMethod(load, Private).Invoke(page, null)).GetAwaiter().GetResult()); }
            finally { SynchronizationContext.SetSynchronizationContext(context); db.Scalar("RENAME TABLE `gone` TO `" + table + "`"); }
            // After the failed load, the page must have re-enabled its refresh button and dropped
            // the wait cursor.
            Assert.True(((Control)page.GetType().GetField("refreshButton", Private).GetValue(page)).Enabled);
            Assert.False(page.UseWaitCursor);
        }

        [Fact]
        public void InvoiceIsCreatedFromPerformedProcedures()
        {
            using (var db = new TestDb())
            {
                // Procedures a and b are performed (status 1): 40 × 1 = 40 and (25 + 5) × 2 = 60.
                // The third is still open (status 0).
                int patient = AddPatient(db);
                int a = AddProcedure(db, patient, 1, 40m, 0m, 1);
                int b = AddProcedure(db, patient, 1, 25m, 5m, 2);
                int open = AddProcedure(db, patient, 0, 99m, 0m, 1);

                // All three ids are offered, but only the performed ones are billed: the amount is
                // 40 + 60 = 100, and exactly two rows end up linked and set to status 2.
                int invoiceId = InvoiceHelper.CreateInvoice(patient, new[] { a, b, open });

                var invoice = Dalritor.Data.Dental.Invoice.GetByID(invoiceId);
                Assert.Equal(100m, invoice.Amount);
                Assert.Equal(100m, invoice.AmountPending);
                Assert.Equal(2L, Convert.ToInt64(db.Scalar("SELECT COUNT(*) FROM patient_procedures WHERE invoice_id = ?p0 AND status = 2", invoiceId)));
                // The due date is fourteen days after today.
                Assert.Equal(DateTime.Today.AddDays(14), (DateTime)db.Scalar("SELECT due_date FROM invoices WHERE id = ?p0", invoiceId));
                // Billed procedures are not billed twice.
                Assert.Equal(0, InvoiceHelper.CreateInvoice(patient, new[] { a, b }));
                // The invoices page must survive a missing invoices table.
                using (var page = new FinancialPageInvoices())
                    LoadFails(db, page, "invoices", "LoadInvoices");
            }
        }

        [Fact]
        public void PaymentsSettleTheInvoiceAndTheExcessBecomesCredit()
        {
            using (var db = new TestDb())
            {
                int patient = AddPatient(db);
                int invoiceId = InvoiceHelper.CreateInvoice(patient, new[] { AddProcedure(db, patient, 1, 100m, 0m, 1) });

                // A partial payment of 60 on 100 leaves 40 pending, and the invoice keeps status
                // 0.
                InvoiceHelper.ProcessPayment(patient, invoiceId, 60m, "part");
                var invoice = Dalritor.Data.Dental.Invoice.GetByID(invoiceId);
                Assert.Equal(40m, invoice.AmountPending);
                Assert.False(invoice.Paid);
                Assert.Equal(0, Convert.ToInt32(db.Scalar("SELECT status FROM invoices WHERE id = ?p0", invoiceId)));

                // 70 against the remaining 40 overpays by 30. The invoice becomes paid with status
                // 1, and its own transactions sum to exactly 100 (60 + 40).
                InvoiceHelper.ProcessPayment(patient, invoiceId, 70m, "rest");
                invoice = Dalritor.Data.Dental.Invoice.GetByID(invoiceId);
                Assert.Equal(0m, invoice.AmountPending);
                Assert.True(invoice.Paid);
                Assert.Equal(1, Convert.ToInt32(db.Scalar("SELECT status FROM invoices WHERE id = ?p0", invoiceId)));
                Assert.Equal(100m, (decimal)db.Scalar("SELECT SUM(amount) FROM transactions WHERE invoice_id = ?p0", invoiceId));
                // The 30 excess is booked as a transaction on the patient with no invoice
                // attached.
                Assert.Equal(30m, (decimal)db.Scalar("SELECT amount FROM transactions WHERE invoice_id IS NULL AND patient_id = ?p0", patient));
            }
        }

        [Fact]
        public void ClaimWritesTheMZ301FileAndIsAccepted()
        {
            using (var db = new TestDb())
            {
                int patient = AddPatient(db);
                // 45 + 5 at quantity 2 gives a stored total_price of 100.
                int pp = AddProcedure(db, patient, 1, 45m, 5m, 2);
                var claim = new MZ301Claim(1);
                // The claim line carries the per-unit amount 50 and quantity 2, so the claim total
                // below is 50 × 2 = 100.
                claim.Add(new ClaimPatient { Id = patient }, new[] { new ClaimPatientProcedure { Id = pp, PatientId = patient, UserId = 1, Amount = 50m, Quantity = 2 } });
                Assert.True(claim.Save());

                Assert.Equal(100m, (decimal)db.Scalar("SELECT total FROM claims WHERE id = ?p0", claim.Id));
                // Saving books the claim as a negative transaction of the same size and moves the
                // procedure to status 2.
                Assert.Equal(-100m, (decimal)db.Scalar("SELECT amount FROM transactions WHERE claim_id = ?p0", claim.Id));
                Assert.Equal(2, Convert.ToInt32(db.Scalar("SELECT status FROM patient_procedures WHERE id = ?p0", pp)));

                // The folder is named after this test database, so `Single` on the file listing
                // only sees the file this test writes.
                string dir = Path.Combine(Path.GetTempPath(), db.Name);
                Directory.CreateDirectory(dir);
                claim.SaveMZ301(dir);
                string[] lines = File.ReadAllLines(Directory.GetFiles(dir, "MZ301-*.asc").Single());
                // `ReadAllLines` drops line endings, so the lines are rejoined with CRLF plus a
                // trailing CRLF to match the copy stored in claim_mz301 byte for byte.
                Assert.Equal((string)db.Scalar("SELECT mz301 FROM claim_mz301 WHERE claim_id = ?p0", claim.Id), string.Join("\r\n", lines) + "\r\n");
                // Record codes in order: header 01, 02, 03, two 04 records, and closing 99.
                Assert.Equal(new[] { "01", "02", "03", "04", "04", "99" }, lines.Select(l => l.Substring(0, 2)));
                Assert.Contains("Jansen", lines[1]);
                // Four characters at offset 23, just after the nine-digit BSN field (see the
                // writer test), hold the insurer code the patient got from the seeded insurers
                // row.
                Assert.Equal("3311", lines[1].Substring(23, 4));

                var processor = new MZ301ClaimProcessor();
                // Actions in the list may be null, so the search skips them; `Execute` must report
                // success.
                Assert.True(processor.GetActionsForClaim(claim.Id).First(a => a != null && a.Description == "Accepteren").Execute());
                // Accepting sets the claim to status 1, grants the full 100 and books +100,
                // bringing the claim's transactions to a sum of 0.
                Assert.Equal(1, Convert.ToInt32(db.Scalar("SELECT status FROM claims WHERE id = ?p0", claim.Id)));
                Assert.Equal(100m, (decimal)db.Scalar("SELECT total_granted FROM claims WHERE id = ?p0", claim.Id));
                Assert.Equal(0m, (decimal)db.Scalar("SELECT SUM(amount) FROM transactions WHERE claim_id = ?p0", claim.Id));
                Directory.Delete(dir, true);
                // The claims page must survive a missing claims table.
                using (var page = new FinancialPageClaims())
                    LoadFails(db, page, "claims", "LoadClaims");
            }
        }

        [Fact]
        public void MZ301RecordsHaveFixedWidthsAndTheClosingRecordCountsAndTotals()
        {
            // Writes one record of each kind in order: header, insured, service, an over-long
            // comment, then the closing record.
            var writer = new MZ301FileWriter();
            writer.WriterHeader(procedurecode: 0, ontvangerAGB: "1234", soortAGBcode: SoortAgbCode.Praktijk, AGBCodeDigibeteel: "55", AGBCodeBehandelaar: "77",
                controleNummer: "SL000000001", vekt: COD833_VEKT.Praktijk);
            writer.WritePatient(clientKenmerk: "SL000000007", volgnummer: "SL000000007", BSN: "12345", geboortedatum: new DateTime(1980, 5, 1), geslacht: 2, UZOVI: 3311,
                landCode: "NL", verzekerdenKnummer: "POL", achternaam: "Achternaam-die-veel-te-lang-is-voor-het-veld", tussenvoegsel: "van", voorletter: "AB",
                adres: "Straat", adresnummer: "12", adresnummerToevoeging: "a", postcode: "1234 AB", woonplaats: "Utrecht", emailadres: "", overleden: false, prive: false);
            writer.WritePrestatie(BSN: "12345", UZOVI: 3311, verzekerdenKnummer: "POL", autorisatieNummer: "", datumUitvoering: new DateTime(2024, 3, 5), bijzondereZorg: "002",
                verrichtingscode: "C11", gebit: 1, element: "7", tandvlakken: "MO", agbCodeUitvoerder: "77", agbCodeAanvrager: "", bedrag: 12.34m, aantal: 3,
                controlenummer: "9", bedragExtra: 0m);
            writer.WriteComment(new string('x', 150));
            writer.WriterFooter();

            // `Content` uses CRLF between records; empty entries are dropped so the trailing CRLF
            // adds no line.
            string[] lines = writer.Content.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.All(lines, l => Assert.Equal(310, l.Length));
            // Insured record: BSN padded to nine digits after code and line number, name cut to 25.
            Assert.Equal("000012345", lines[1].Substring(14, 9));
            Assert.Equal("Achternaam-die-veel-te-la", lines[1].Substring(63, 25));
            // Service record: rate in eight digits of cents, quantity in four, declared amount 3 x 12.34.
            Assert.Contains("00001234" + "0003" + "00003702D", lines[2]);
            // A comment longer than 140 characters takes two lines of the same service record.
            Assert.Equal(new[] { "98", "98" }, lines.Skip(3).Take(2).Select(l => l.Substring(0, 2)));
            // Characters 2 to 13 of the second comment line repeat those of the service record,
            // tying the comment to that service.
            Assert.Equal(lines[2].Substring(2, 12), lines[4].Substring(2, 12));

            // The closing record is parsed back from its fixed-width text.
            var closing = new MZ301SluitRecord(lines.Last());
            Assert.Equal(1, closing.AantalVerzekerden);
            Assert.Equal(0, closing.AantalDebiteuren);
            Assert.Equal(1, closing.AantalPrestaties);
            Assert.Equal(2, closing.AantalCommentaar);
            // Six lines in total minus header and closing leaves the 4 records counted: one
            // insured, one service and two comment lines; no debtor record was written.
            Assert.Equal(4, closing.TotaalRecords);
            // The total is the service's declared amount, 3 × 12.34 = 37.02.
            Assert.Equal(37.02m, closing.TotaalBedrag);
        }
    }
}
