using System;
using System.Diagnostics;
using System.IO;
using Dalritor;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using Xunit;

namespace TelteTia.Tests
{
    public class PrintingTests
    {
        /// <summary>Renders the document to PDF with MigraDocCore and reads its text back with pdftotext.</summary>
        private static string PdfText(Document document)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            var renderer = new PdfDocumentRenderer { Document = document };
            renderer.RenderDocument();
            renderer.Save(file);
            using (var p = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                File.Delete(file);
                return text;
            }
        }

        [Fact]
        public void InvoicePdfHoldsPatientNumberLinesAndTotal()
        {
            using (var db = new TestDb())
            {
                Program.User = new User(1, "Dr. Test", "", true, true, true, TestDb.AdminUsername);
                int patient = FinancialTests.AddPatient(db);
                int invoiceId = InvoiceHelper.CreateInvoice(patient, new[] { FinancialTests.AddProcedure(db, patient, 1, 40m, 5m, 2) });
                InvoiceHelper.ProcessPayment(patient, invoiceId, 30m, "part");

                string text = PdfText(PrintHelper.BuildInvoiceDocument(invoiceId, "Invoice"));

                Assert.Contains("J. Jansen", text);
                Assert.Contains(Dalritor.Data.Dental.Invoice.GetByID(invoiceId).Number, text);
                Assert.Contains("C11", text);
                // Fee per line, material and technical cost times quantity, invoice total, paid and remaining.
                Assert.Contains(40m.ToString("N2"), text);
                Assert.Contains(10m.ToString("N2"), text);
                Assert.Contains(90m.ToString("N2"), text);
                Assert.Contains(60m.ToString("N2"), text);
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task IncomeReportSumsTheProcedures()
        {
            using (var db = new TestDb())
            {
                int patient = FinancialTests.AddPatient(db);
                FinancialTests.AddProcedure(db, patient, 1, 40m, 5m, 2);
                FinancialTests.AddProcedure(db, patient, 1, 12.5m, 0m, 1);

                string text = PdfText(await PrintHelper.BuildIncomeReportDocument("", null, null, null));

                Assert.Contains("Jansen", text);
                Assert.Contains(102.5m.ToString("N2"), text);
            }
        }
    }
}
