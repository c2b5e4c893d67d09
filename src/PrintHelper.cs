/*
 * Builds MigraDoc documents for the clinic's printouts and opens a print dialog for each one. The
 * printouts are patient letters, treatment-plan estimates, invoices and reminders, a consent form,
 * a day agenda, income, code, insurance and medical reports, and a combined patient file. Most
 * builders read rows through Data.Database.Connection or the Data.Dental loaders and pull clinic
 * details from Preferences and labels from Strings. They lay out text frames and tables, then
 * either serialize the Document to DDL text for DialogPrintDocument or, for invoices, pass the
 * Document itself to DialogPrintPdf. The report builders share a colour palette and styling
 * helpers. They put the column titles in a page-header table whose widths match the body table, so
 * the titles repeat on every page. The internal Build methods return the finished Document without
 * showing any dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.IO;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using Newtonsoft.Json;

namespace Dalritor
{
    /// <summary>
    /// Holds no instance state. Besides the methods, the only members are the static readonly
    /// report colours, which never change after type initialization.
    /// </summary>
    static class PrintHelper
    {
        /// <summary>
        /// Joins three parts with " / ": display name, short birth date in the current culture, and
        /// a gender abbreviation. A female patient gives "DisplayName / date / female_short".
        /// </summary>
        private static string FormatPatientName(Data.Dental.Patient patient)
        {
            // Despite its name, the variable holds the gender abbreviation. It starts as the male
            // form, so every gender value other than Female prints the male abbreviation.
            var age = Strings.male_short;
            if (patient.Gender == Data.Dental.PatientGender.Female)
                age = Strings.female_short;

            return patient.DisplayName + " / " + patient.BirthDate.ToShortDateString() +
                " / " + age;
        }

        /// <summary>
        /// Draws the outline of rect as four separate lines with the same pen: top edge, left edge,
        /// right edge and bottom edge. The bottom is computed as Top + Height.
        /// </summary>
        private static void DrawBorder(XGraphics gfx, XPen pen, XRect rect)
        {
            gfx.DrawLine(pen, new XPoint(rect.Left, rect.Top), new XPoint(rect.Right, rect.Top));
            gfx.DrawLine(pen, new XPoint(rect.Left, rect.Top), new XPoint(rect.Left, rect.Top + rect.Height));
            gfx.DrawLine(pen, new XPoint(rect.Right, rect.Top), new XPoint(rect.Right, rect.Top + rect.Height));
            gfx.DrawLine(pen, new XPoint(rect.Left, rect.Top + rect.Height), new XPoint(rect.Right, rect.Top + rect.Height));
        }

        /// <summary>
        /// Insets the rectangle by amount on every side, so width and height each lose twice the
        /// amount. For example, (10,10) 100x50 shrunk by 5 becomes (15,15) 90x40. A negative amount
        /// grows the rectangle instead.
        /// </summary>
        private static XRect Shrink(XRect rect, double amount)
        {
            return new XRect(rect.X + amount, rect.Y + amount, rect.Width - (2 * amount), rect.Height - (2 * amount));
        }

        /// <summary>
        /// Only adds a header. It puts the clinic name as a right-aligned 9pt paragraph into the
        /// section's primary header, so the name repeats on each page of that section. Each section
        /// that should show the name needs its own call.
        /// </summary>
        private static void PrintHeaderAndFooter(Section section)
        {
            // Add Header
            var headerTable = section.Headers.Primary.AddParagraph();
            headerTable.AddText(Preferences.GetString("clinic.name"));
            headerTable.Format.Font.Size = 9;
            headerTable.Format.Alignment = ParagraphAlignment.Right;
        }

        /// <summary>
        /// Central factory for every printout's Document. A fresh MigraDoc Document carries the
        /// library's default styles, which builders later adjust (Normal in PrintAgreement) or
        /// extend with AddStyle. Because every call returns a new instance, adding "FooterDate" and
        /// the other style names in each builder never meets an existing style.
        /// </summary>
        private static Document NewDocument()
        {
            var document = new Document();
            return document;
        }

        /// <summary>
        /// Prints free text under a clinic address block. The steps are: header with clinic name,
        /// address frame at the top right, then the content paragraph. The document is then
        /// serialized to DDL and shown in DialogPrintDocument.
        /// </summary>
        public static void PrintPatientDocument(string address, string content)
        {
            var document = NewDocument();
            var section = document.AddSection();
            PrintHeaderAndFooter(section);

            // Builds a multi-line address from Preferences. The first line is street, a space and
            // house number. Next comes a line break, the postal code, two spaces and the
            // upper-cased city, and an optional phone line follows.
            var clinicAddress = Preferences.GetString("clinic.address.street") + " " +
                Preferences.GetString("clinic.address.house_no");
            var houseNoExt = Preferences.GetString("clinic.address.house_no_ext");
            // The house-number extension is appended with a hyphen only when non-empty, so house
            // number 12 with extension "A" becomes "12-A", and with no extension stays "12".
            if (houseNoExt.Length > 0) clinicAddress = clinicAddress + "-" + houseNoExt;
            clinicAddress = clinicAddress + "\r\n" + Preferences.GetString("clinic.address.postal_code") + "  " +
                Preferences.GetString("clinic.address.city").ToUpper();
            var clinicPhone = Preferences.GetString("clinic.phone");
            // The phone line is added only for a non-empty phone preference, prefixed by the short
            // phone label and a colon.
            if (clinicPhone.Length > 0) clinicAddress = clinicAddress + "\r\n" + Strings.phone_number_short + ": " + clinicPhone;

            // The frame is 8cm wide and 3cm high. It is anchored to the right edge of the margin
            // area horizontally and sits 3cm below the top of the page, independent of where body
            // text is.
            var clinicInfoFrame = section.AddTextFrame();
            clinicInfoFrame.Height = "3.0cm";
            clinicInfoFrame.Width = "8.0cm";
            clinicInfoFrame.Left = ShapePosition.Right;
            clinicInfoFrame.RelativeHorizontal = RelativeHorizontal.Margin;
            clinicInfoFrame.Top = "3.0cm";
            clinicInfoFrame.RelativeVertical = RelativeVertical.Page;
            clinicInfoFrame.AddParagraph(clinicAddress);

            var paragraph = section.AddParagraph();
            paragraph.AddText(content);
            // The 4cm space before the content paragraph starts the letter text below the level of
            // the address frame placed at 3cm.
            paragraph.Format.SpaceBefore = "4cm";
            // A fixed-width font keeps spacing inside content aligned as typed, so column-like
            // text in the caller's string lines up on paper.
            paragraph.Format.Font = new Font("Consolas", 11);

            // DdlWriter turns the Document object into MigraDoc DDL text. The dialog is
            // constructed from that string, not from the Document.
            var ddl = DdlWriter.WriteToString(document);
            // The using block disposes the dialog as soon as ShowDialog returns.
            using (var dlg = new DialogPrintDocument(ddl))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Returns an empty string for a missing element, so table cells stay blank. Otherwise it
        /// returns the number's default ToString, for example 36 gives "36".
        /// </summary>
        private static string FormatElement(int? element)
        {
            if (!element.HasValue)
                return "";
            return element.Value.ToString();
        }

        /// <summary>
        /// Prints a treatment-plan estimate. It places the clinic block at top left and the plan
        /// code and patient address at top right, then fills a six-column table of the plan's
        /// procedures, a total, a date line and a signature line. The resulting DDL goes to
        /// DialogPrintDocument.
        /// </summary>
        public static void Print(Data.Dental.TreatmentPlan treatmentPlan)
        {
            Document document = NewDocument();
            Section section = document.AddSection();

            // The clinic name paragraph, with its address frame at 4cm from the page top, comes
            // first in the flow. The header with the clinic name is then added to the same
            // section.
            CreateParagraph_Clinic(section);
            PrintHeaderAndFooter(section);

            // The right-hand frame sits 7cm below the page top, beside and below the clinic
            // address frame, and holds the plan code and the patient's postal block.
            TextFrame textFrame = section.AddTextFrame();
            textFrame.Height = "3.0cm";
            textFrame.Width = "8.0cm";
            textFrame.Left = ShapePosition.Right;
            textFrame.RelativeHorizontal = RelativeHorizontal.Margin;
            textFrame.Top = "7.0cm";
            textFrame.RelativeVertical = RelativeVertical.Page;

            // Strings.treatment_plan is a format string whose {0} receives the plan's Code.
            Paragraph treatmentPlanCode = textFrame.AddParagraph(String.Format(Strings.treatment_plan, treatmentPlan.Code));
            treatmentPlanCode.Style = "Heading2";
            treatmentPlanCode.Format.Font.Size = "11pt";
            treatmentPlanCode.Format.Font.Bold = true;

            var p = Data.Dental.Patient.GetByID(treatmentPlan.PatientID);
            // Patient block lines are display name, address, and postal code followed by two
            // spaces and the city in upper case, separated by CRLF line breaks.
            Paragraph paragraph = textFrame.AddParagraph(p.DisplayName + "\r\n" + p.Address + "\r\n" + p.PostalCode + "  " + p.City.ToUpper());
            paragraph.Style = "Heading2";
            paragraph.Format.Font.Size = "11pt";

            // An empty paragraph with 7cm space before acts as a spacer, so the procedure table
            // starts below the frames.
            section.AddParagraph().Format.SpaceBefore = "7cm";

            // Add Table
            Table table = section.AddTable();
            // The six columns add up to 16.2cm. Their order is provider code, procedure code,
            // element, quantity, description and amount, and every row below fills cells 0 to 5 in
            // that order.
            table.AddColumn("2.4cm"); // Provider
            table.AddColumn("1cm"); // Procedure code
            table.AddColumn("1.2cm"); // Element
            table.AddColumn("1.4cm"); // Quantity
            table.AddColumn("8.2cm"); // Description
            table.AddColumn("2cm"); // Amount

            // Row 0 of the table is the column header. It is boxed with a 1pt single border and
            // shaded light grey; only the amount title is right-aligned, to match the numbers
            // below it.
            Row row = table.AddRow();
            row.Cells[0].AddParagraph(Strings.provider);
            row.Cells[1].AddParagraph(Strings.procedure_code);
            row.Cells[2].AddParagraph(Strings.element_short);
            row.Cells[3].AddParagraph(Strings.quantity);
            row.Cells[4].AddParagraph(Strings.description);
            row.Cells[5].AddParagraph(Strings.amount);
            row.Cells[5].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            // SetEdge takes start column, start row, column count and row count. Here (0, 0, 6, 1)
            // is the full width of the header row only.
            table.SetEdge(0, 0, 6, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetShading(0, 0, 6, 1, new Color(200, 200, 200));

            // rowIndex always holds the MigraDoc index of the next row to be added. It starts at 1
            // because the header row occupies index 0, and SetEdge calls use it to reach the row
            // just created.
            int rowIndex = 1;
            decimal totalCost = 0;

            // Add body rows
            foreach (var d in Data.Dental.PatientProcedure.GetByTreatmentPlan(treatmentPlan.ID))
            {
                // Row amount is unit cost times quantity, forced to 0 for free procedures. For
                // example, Cost 40 and Quantity 3 print 120.00, or 0.00 when Free is set.
                decimal rowCost = d.Cost * d.Quantity;
                if (d.Free)
                    rowCost = 0;

                row = table.AddRow();
                // GetUserCode runs one database query per call, so this loop issues one query per
                // procedure row.
                row.Cells[0].AddParagraph(GetUserCode(d.UserID));
                row.Cells[1].AddParagraph(d.ProcedureCode);
                row.Cells[2].AddParagraph(FormatElement(d.Element));
                row.Cells[3].AddParagraph(d.Quantity.ToString());
                row.Cells[4].AddParagraph(d.Description);
                // A non-empty invoice description becomes a second, italic paragraph in the same
                // description cell, under the plain description.
                if (!string.IsNullOrEmpty(d.InvoiceDescription))
                {
                    row.Cells[4].AddParagraph(d.InvoiceDescription).Format.Font.Italic = true;
                }
                // "N2" formats with two decimals and culture group separators; for example 1234.5
                // becomes 1,234.50 under an English culture.
                row.Cells[5].AddParagraph(rowCost.ToString("N2"));
                row.Cells[5].Format.Alignment = ParagraphAlignment.Right;
                row.Format.Font.Size = "8pt";
                row.Format.Font.Bold = false;
                row.VerticalAlignment = VerticalAlignment.Center;
                row.Height = "0.6cm";
                table.SetEdge(0, rowIndex, 6, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                ++rowIndex;

                // Only non-free procedures that have technical or material cost get an extra line.
                // That line is joined to the procedure row by removing the procedure row's bottom
                // border and the new row's top border, so the pair reads as one boxed block.
                if (!d.Free)
                {
                    if (d.CostTechnical > 0 || d.CostMaterial > 0)
                    {
                        table.SetEdge(0, rowIndex - 1, 6, 1, Edge.Bottom, BorderStyle.None, Unit.FromPoint(0));

                        row = table.AddRow();
                        row.Cells[4].AddParagraph(Strings.financial_technical_and_material_cost);
                        // The extra line shows (material + technical) times quantity; for example
                        // material 5, technical 10 and quantity 3 print 45.00.
                        row.Cells[5].AddParagraph(((d.CostMaterial + d.CostTechnical) * d.Quantity).ToString("N2"));
                        row.Cells[5].Format.Alignment = ParagraphAlignment.Right;
                        row.Format.Font.Size = "8pt";
                        row.Format.Font.Bold = false;
                        row.VerticalAlignment = VerticalAlignment.Center;
                        row.Height = "0.6cm";
                        table.SetEdge(0, rowIndex, 6, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                        table.SetEdge(0, rowIndex, 6, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
                        ++rowIndex;
                    }
                }

                // The plan total adds each non-free procedure's CostTotal as stored; it is not
                // computed from the amounts printed in the rows.
                if (!d.Free)
                {
                    totalCost += d.CostTotal;
                }
            }

            table = section.AddTable();
            table.AddColumn("2cm"); // Total
            table.AddColumn("2cm"); // Total Amount

            // The total appears as currency code, a space and the N2 amount, bold and
            // right-aligned under the table.
            paragraph = section.AddParagraph(Strings.currency_code + " " + totalCost.ToString("N2"));
            paragraph.Format.SpaceBefore = "0.4cm";
            paragraph.Style = "Heading2";
            paragraph.Format.Font.Size = "10pt";
            paragraph.Format.Font.Bold = true;
            paragraph.Format.Alignment = ParagraphAlignment.Right;

            // FooterDate and FooterPrimary derive from Normal and FooterText from Footer. All
            // three reset the first-line indent. The two SpaceBefore values set the gaps before
            // the date line and before the signature rule.
            var styleFooterDate = document.AddStyle("FooterDate", "Normal");
            styleFooterDate.ParagraphFormat.FirstLineIndent = 0;
            styleFooterDate.ParagraphFormat.SpaceBefore = "1.5cm";

            Style footerPrimary = document.AddStyle("FooterPrimary", "Normal");
            footerPrimary.ParagraphFormat.FirstLineIndent = 0;
            footerPrimary.ParagraphFormat.SpaceBefore = "1.6cm";

            Style footer = document.AddStyle("FooterText", "Footer");
            footer.ParagraphFormat.FirstLineIndent = 0;
            footer.Font.Size = 10;

            // Prints the date label with today's date in the current culture's short format,
            // styled by FooterDate.
            section.AddParagraph(Strings.date + " " + DateTime.Today.ToShortDateString(), "FooterDate");

            // The underscores form the signature rule. The caption from
            // Strings.signature_help_text follows directly below it in the smaller FooterText
            // style.
            section.AddParagraph("_________________________________", "FooterPrimary");
            section.AddParagraph(Strings.signature_help_text, "FooterText");

            var ddl = DdlWriter.WriteToString(document);
            using (var dlg = new DialogPrintDocument(ddl))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Returns the clinic address block used in the treatment-plan print. The lines are street
        /// and house number (with "-extension" when set), postal code and upper-cased city, and an
        /// optional phone line. An optional "IBAN: " line follows after a blank line when a bank
        /// account preference exists.
        /// </summary>
        private static string GetClinicAddress()
        {
            var clinicAddress = Preferences.GetString("clinic.address.street") + " " + 
                Preferences.GetString("clinic.address.house_no");
            var houseNoExt = Preferences.GetString("clinic.address.house_no_ext");
            if (houseNoExt.Length > 0) clinicAddress = clinicAddress + "-" + houseNoExt;

            clinicAddress = clinicAddress + "\r\n" + Preferences.GetString("clinic.address.postal_code") + "  " +
                Preferences.GetString("clinic.address.city").ToUpper();
            var clinicPhone = Preferences.GetString("clinic.phone");
            if (clinicPhone.Length > 0) clinicAddress = clinicAddress + "\r\n" + Strings.phone_number_short + ": " +
                clinicPhone;

            var clinicBankAccount = Preferences.GetString("clinic.bank.account");
            // The double CRLF leaves an empty line between the contact lines and the bank account
            // line.
            if (clinicBankAccount.Length > 0) clinicAddress = clinicAddress + "\r\n\r\n" + "IBAN: " + clinicBankAccount;

            return clinicAddress;
        }

        /// <summary>
        /// Adds the clinic name as a 14pt bold paragraph in the text flow, then a 2cm by 8cm frame
        /// anchored to the left margin 4cm below the page top. The frame holds GetClinicAddress.
        /// The returned paragraph is the address paragraph inside the frame.
        /// </summary>
        private static Paragraph CreateParagraph_Clinic(Section section)
        {
            var paragraph = section.AddParagraph(Preferences.GetString("clinic.name"));
            paragraph.Format.SpaceAfter = "0cm";
            paragraph.Style = "Heading1";
            paragraph.Style = "Heading2";
            paragraph.Format.Font.Size = "14pt";
            paragraph.Format.Font.Bold = true;
            var textFrame = section.AddTextFrame();
            textFrame.Height = "2.0cm";
            textFrame.Width = "8.0cm";
            textFrame.Left = ShapePosition.Left;
            textFrame.RelativeHorizontal = RelativeHorizontal.Margin;
            textFrame.Top = "4.0cm";
            textFrame.RelativeVertical = RelativeVertical.Page;
            var paragraph2 = textFrame.AddParagraph(GetClinicAddress());
            paragraph2.Style = "Heading2";
            paragraph2.Format.Font.Size = "11pt";
            return paragraph2;
        }

        /// <summary>
        /// Looks up users.code for one user id with a parameterized query. It returns "" when the
        /// query yields no row, which keeps the provider cell empty rather than failing.
        /// </summary>
        private static string GetUserCode(int userId)
        {
            using (var conn = Data.Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                // The ?userId placeholder is bound by name from the Parameters collection, so the
                // id is never spliced into the SQL text.
                cmd.CommandText = "SELECT `code` FROM `users` WHERE `id` = ?userId";
                cmd.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId;

                var code = cmd.ExecuteScalar();
                // ExecuteScalar returns null when no users row matches the id; that case falls
                // through to the empty string.
                if (code != null)
                {
                    return (string)code;
                }
            }

            return "";
        }

        /// <summary>
        /// A reminder is the invoice document under a reminder heading.
        /// </summary>
        public static void PrintInvoiceReminder(int invoiceId)
        {
            // The title passed here becomes the bold centred heading in the page header. A missing
            // invoice makes the builder return null, and the method then returns without opening
            // any dialog.
            var document = BuildInvoiceDocument(invoiceId, "Reminder");
            if (document == null) return;
            // DialogPrintPdf receives the Document object itself plus the "printer.finance"
            // preference key, unlike the other print paths that pass DDL text.
            using (var dlg = new DialogPrintPdf(document, "printer.finance"))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Same flow as the reminder, with "Invoice" as the page-header title.
        /// </summary>
        public static void PrintInvoice(int invoiceId)
        {
            var document = BuildInvoiceDocument(invoiceId, "Invoice");
            if (document == null) return;
            using (var dlg = new DialogPrintPdf(document, "printer.finance"))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Builds the invoice document or returns null when the invoice does not exist. The page
        /// header holds city and date plus the title. Below come patient and reference frames, a
        /// seven-column procedure table with optional lab/material lines, the stored amount, the
        /// paid/remaining and payment-condition paragraphs, a three-part clinic info block, and
        /// footer lines.
        /// </summary>
        internal static Document BuildInvoiceDocument(int invoiceId, string title)
        {
            Document document = NewDocument();
            Section section = document.AddSection();

            var inv = Data.Dental.Invoice.GetByID(invoiceId);
            // First existence check: Data.Dental.Invoice.GetByID returning null ends the build
            // before anything else reads the invoice.
            if (inv == null) return null;

            using (var conn = Data.Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                // Second existence check against the invoices table. The reader is only used to
                // test for a row and is closed immediately, so a missing row also yields null.
                cmd.CommandText = "SELECT * FROM invoices WHERE id = ?invoiceId";
                cmd.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;

                using (var reader = cmd.ExecuteReader())
                {
                    if (!reader.Read()) return null;
                }
            }

            // The page header holds two paragraphs that repeat on each page: the upper-cased
            // clinic city with the invoice date in 8pt, then the title in 14pt bold, centred.
            var headerInvoiceDetails = section.Headers.Primary.AddParagraph();
            headerInvoiceDetails.AddText(Preferences.GetString("clinic.address.city").ToUpper() + ", " + inv.Date.ToShortDateString());
            headerInvoiceDetails.Format.Font.Size = 8;
            headerInvoiceDetails.Format.Alignment = ParagraphAlignment.Left;
            headerInvoiceDetails.Format.SpaceAfter = "0.1cm";

            var headerInvoice = section.Headers.Primary.AddParagraph();
            headerInvoice.AddText(title);
            headerInvoice.Format.Font.Size = 14;
            headerInvoice.Format.Font.Bold = true;
            headerInvoice.Format.Alignment = ParagraphAlignment.Center;
            headerInvoice.Format.SpaceAfter = "0.2cm";

            // The left frame, 4cm below the page top, stacks the patient postal block, the invoice
            // number as reference, and the print date. Each later paragraph has 0.4cm space before
            // it.
            var textFrame = section.AddTextFrame();
            textFrame.Height = "3.0cm";
            textFrame.Width = "8.0cm";
            textFrame.Left = ShapePosition.Left;
            textFrame.RelativeHorizontal = RelativeHorizontal.Margin;
            textFrame.Top = "4.0cm";
            textFrame.RelativeVertical = RelativeVertical.Page;

            var patient = Data.Dental.Patient.GetByID(inv.PatientID);
            Paragraph paragraph = textFrame.AddParagraph(patient.DisplayName + "\r\n" + patient.Address + "\r\n" + 
                patient.PostalCode + "  " + patient.City.ToUpper());
            paragraph.Style = "Heading2";
            paragraph.Format.Font.Size = "11pt";
            paragraph.Format.Alignment = ParagraphAlignment.Left;

            Paragraph paragraph2 = textFrame.AddParagraph("Reference: " + inv.Number);
            paragraph2.Style = "Heading2";
            paragraph2.Format.Font.Size = "11pt";
            paragraph2.Format.Alignment = ParagraphAlignment.Left;
            paragraph2.Format.SpaceBefore = "0.4cm";

            // This date is DateTime.Now at print time, while the header shows the invoice's own
            // Date; the two can differ for reprints and reminders.
            Paragraph paragraph3 = textFrame.AddParagraph("Date: " + DateTime.Now.ToShortDateString());
            paragraph3.Style = "Heading2";
            paragraph3.Format.Font.Size = "11pt";
            paragraph3.Format.Alignment = ParagraphAlignment.Left;
            paragraph3.Format.SpaceBefore = "0.4cm";

            // The right frame starts lower, at 5.4cm, and holds the "Treated by" line with the
            // name from Program.User and a fixed subject line.
            var textFrame2 = section.AddTextFrame();
            textFrame2.Height = "3.0cm";
            textFrame2.Width = "8.0cm";
            textFrame2.Left = ShapePosition.Right;
            textFrame2.RelativeHorizontal = RelativeHorizontal.Margin;
            textFrame2.Top = "5.4cm";
            textFrame2.RelativeVertical = RelativeVertical.Page;

            Paragraph paragraph5 = textFrame2.AddParagraph("Treated by: " + Program.User.Name);
            paragraph5.Style = "Heading2";
            paragraph5.Format.Font.Size = "11pt";
            paragraph5.Format.Alignment = ParagraphAlignment.Left;
            paragraph5.Format.SpaceBefore = "0.4cm";

            Paragraph paragraph6 = textFrame2.AddParagraph("Subject: Invoice / Estimate");
            paragraph6.Style = "Heading2";
            paragraph6.Format.Font.Size = "11pt";
            paragraph6.Format.Alignment = ParagraphAlignment.Left;
            paragraph6.Format.SpaceBefore = "0.4cm";

            // Spacer paragraph so the procedure table begins 7cm down, below both frames.
            section.AddParagraph().Format.SpaceBefore = "7cm";

            // The seven columns add up to 16.2cm. Their order is provider name, date performed,
            // code, element, quantity, description and amount.
            Table table = section.AddTable();
            table.AddColumn("2cm"); // Provider
            table.AddColumn("2cm"); // Date
            table.AddColumn("1cm"); // Procedure code
            table.AddColumn("1cm"); // Element
            table.AddColumn("1cm"); // Quantity
            table.AddColumn("7.2cm"); // Description
            table.AddColumn("2cm"); // Amount

            Row row = table.AddRow();
            row.Cells[0].AddParagraph(Strings.provider);
            row.Cells[1].AddParagraph(Strings.date);
            row.Cells[2].AddParagraph(Strings.procedure_code);
            row.Cells[3].AddParagraph(Strings.element_short);
            row.Cells[4].AddParagraph(Strings.quantity);
            row.Cells[5].AddParagraph(Strings.description);
            row.Cells[6].AddParagraph(Strings.amount);
            row.Cells[6].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, 0, 7, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetShading(0, 0, 7, 1, new Color(200, 200, 200));

            // Starts at 1 because row 0 of this table is the header row; it tracks the index of
            // the next data row for SetEdge.
            int rowIndex = 1;

            using (var conn = Data.Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                // Joins each invoiced procedure to its procedure row for the code and to its user
                // row for the provider name. Because these are inner joins, a procedure without a
                // matching procedure or user row is not listed. extra_cost is computed in SQL as
                // (material + technical) * quantity, for example (5 + 10) * 3 = 45.
                cmd.CommandText = "SELECT u.`name` AS `user_name`, pp.`date_performed`, p.`code`, pp.`element`, " +
                    "pp.`quantity`, pp.`description`, pp.`invoice_description`, pp.`price`, ((pp.`price_material` + pp.`price_technical`) * " +
                    "pp.`quantity`) AS `extra_cost` FROM `patient_procedures` pp JOIN `procedures` p ON p.`id` = pp.`procedure_id` JOIN " +
                    "`users` u ON u.`id` = pp.`user_id` WHERE pp.`invoice_id` = ?invoiceId";
                cmd.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var element = string.Empty;
                        // A NULL element column leaves the element cell empty; otherwise the int
                        // is printed as digits.
                        if (reader["element"] != DBNull.Value)
                        {
                            element = ((int)reader["element"]).ToString();
                        }

                        row = table.AddRow();
                        row.Cells[0].AddParagraph((string)reader["user_name"]);
                        row.Cells[1].AddParagraph(((DateTime)reader["date_performed"]).ToShortDateString());
                        row.Cells[2].AddParagraph((string)reader["code"]);
                        row.Cells[3].AddParagraph(element);
                        row.Cells[4].AddParagraph(((int)reader["quantity"]).ToString());
                        row.Cells[5].AddParagraph((string)reader["description"]);
                        var invoiceDescription = (string)reader["invoice_description"];
                        // The invoice description is added as an italic second paragraph only when
                        // it has visible characters.
                        if (!string.IsNullOrWhiteSpace(invoiceDescription))
                        {
                            row.Cells[5].AddParagraph(invoiceDescription).Format.Font.Italic = true;
                        }
                        // The amount cell prints the stored price column as read. Quantity is
                        // shown separately and is not multiplied in here.
                        row.Cells[6].AddParagraph(((decimal)reader["price"]).ToString("N2"));
                        row.Cells[6].Format.Alignment = ParagraphAlignment.Right;
                        row.Format.Font.Size = "8pt";
                        row.Format.Font.Bold = false;
                        row.VerticalAlignment = VerticalAlignment.Center;
                        row.Height = "0.6cm";
                        table.SetEdge(0, rowIndex, 7, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                        ++rowIndex;

                        var extraCost = (decimal)reader["extra_cost"];
                        // When extra_cost is positive, the provider row's bottom border is removed
                        // and a linked row is added. That row carries the technical/material label
                        // in the description column and the amount in the last column, boxed
                        // without a top border so both rows read as one block.
                        if (extraCost > 0)
                        {
                            table.SetEdge(0, rowIndex - 1, 7, 1, Edge.Bottom, BorderStyle.None, Unit.FromPoint(0));

                            row = table.AddRow();
                            row.Cells[5].AddParagraph(Strings.financial_technical_and_material_cost);
                            row.Cells[6].AddParagraph(extraCost.ToString("N2"));
                            row.Cells[6].Format.Alignment = ParagraphAlignment.Right;
                            row.Format.Font.Size = "8pt";
                            row.Format.Font.Bold = false;
                            row.VerticalAlignment = VerticalAlignment.Center;
                            row.Height = "0.6cm";
                            table.SetEdge(0, rowIndex, 7, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                            table.SetEdge(0, rowIndex, 7, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
                            ++rowIndex;
                        }
                    }
                }

            }

            table = section.AddTable();
            table.AddColumn("2cm"); // Total
            table.AddColumn("2cm"); // Total Amount

            // The printed total is the invoice's stored Amount, not a sum of the rows listed
            // above.
            var paragraph4 = section.AddParagraph(Strings.currency_code + " " + inv.Amount.ToString("N2"));
            paragraph4.Format.SpaceBefore = "0.4cm";
            paragraph4.Style = "Heading2";
            paragraph4.Format.Font.Size = "10pt";
            paragraph4.Format.Font.Bold = true;
            paragraph4.Format.Alignment = ParagraphAlignment.Right;

            // Third query on the same invoice. It reads the paid and pending amounts only to
            // decide whether the paid/remaining sentence appears.
            using (var conn = Data.Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT `amount`, `amount_pending`, `amount_paid` FROM `invoices` WHERE `id` = ?invoiceId";
                cmd.Parameters.Add("?invoiceId", MySqlDbType.Int32).Value = invoiceId;

                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        var amountPaid = (decimal)reader["amount_paid"];
                        var pending = (decimal)reader["amount_pending"];

                        // The sentence appears only when something has been paid. For example,
                        // paid 50 and pending 70 fill the format string's {0} and {1} with "50.00"
                        // and "70.00".
                        if (amountPaid > 0)
                        {
                            var paragraphPaid = section.AddParagraph(string.Format(Strings.invoice_amount_paid_and_remaining, amountPaid.ToString("N2"), pending.ToString("N2")));
                            paragraphPaid.Format.SpaceBefore = "1cm";
                            paragraphPaid.Style = "Heading2";
                            paragraphPaid.Format.Font.Size = "10pt";
                            paragraphPaid.Format.Font.Bold = false;
                        }
                    }
                }
            }

            // Read once and reused both in the payment-conditions sentence and in the bank-account
            // paragraph near the bottom.
            var bankAccount = Preferences.GetString("clinic.bank.account");

            // Format arguments map to placeholders {0} bank account, {1} account owner, {2}
            // invoice number and {3} clinic name of Strings.invoice_payment_conditions.
            var paragraphPaymentConditions = section.AddParagraph(string.Format(Strings.invoice_payment_conditions, bankAccount, Preferences.GetString("clinic.bank.owner"), inv.Number, Preferences.GetString("clinic.name")));
            paragraphPaymentConditions.Format.SpaceBefore = "0.6cm";
            paragraphPaymentConditions.Style = "Heading2";
            paragraphPaymentConditions.Format.Font.Size = "10pt";
            paragraphPaymentConditions.Format.Font.Bold = false;

            // Another 7cm spacer separates the payment text from the clinic information block
            // lower on the page.
            section.AddParagraph().Format.SpaceBefore = "7cm";
            var paragraphClinicInfo = section.AddParagraph(Preferences.GetString("clinic.name"));
            paragraphClinicInfo.Format.SpaceAfter = "0cm";
            paragraphClinicInfo.Style = "Heading1";
            paragraphClinicInfo.Style = "Heading2";
            paragraphClinicInfo.Format.Font.Size = "14pt";
            paragraphClinicInfo.Format.Font.Bold = true;

            // This address variant has only street, house number, optional extension, postal code
            // and city; contact details and bank data are printed in the paragraphs beside it.
            var clinicInfoAddress = Preferences.GetString("clinic.address.street") + " " +
                Preferences.GetString("clinic.address.house_no");
            var houseNoExt = Preferences.GetString("clinic.address.house_no_ext");
            if (houseNoExt.Length > 0) clinicInfoAddress = clinicInfoAddress + "-" + houseNoExt;

            clinicInfoAddress = clinicInfoAddress + "\r\n" + Preferences.GetString("clinic.address.postal_code") + "  " +
                Preferences.GetString("clinic.address.city").ToUpper();
            var paragraphClinicAddress = section.AddParagraph(clinicInfoAddress);
            paragraphClinicAddress.Style = "Heading2";
            paragraphClinicAddress.Format.Font.Size = "11pt";
            paragraphClinicAddress.Format.Alignment = ParagraphAlignment.Left;


            // Collects labelled contact lines "T:", "E:" and "W:". Each is added only when its
            // preference has visible characters.
            var paragraphClinicContactInfo = "";
            var phoneNo = Preferences.GetString("clinic.phone");
            var email = Preferences.GetString("clinic.email");
            var website = Preferences.GetString("clinic.website");

            if (!string.IsNullOrWhiteSpace(phoneNo))
            {
                paragraphClinicContactInfo += "T: " + phoneNo;
            }
            if (!string.IsNullOrWhiteSpace(email))
            {
                paragraphClinicContactInfo += "\r\nE: " + email;
            }
            if (!string.IsNullOrWhiteSpace(website))
            {
                paragraphClinicContactInfo += "\r\nW: " + website;
            }

            var paragraphClinicInfo2 = section.AddParagraph(paragraphClinicContactInfo);
            paragraphClinicInfo2.Style = "Heading2";
            paragraphClinicInfo2.Format.Font.Size = "11pt";
            paragraphClinicInfo2.Format.Alignment = ParagraphAlignment.Center;
            // The negative 1.5cm space before pulls the centred contact paragraph up to sit level
            // with the left-aligned address. The bank paragraph below does the same with right
            // alignment, so the three blocks print side by side.
            paragraphClinicInfo2.Format.SpaceBefore = "-1.5cm";

            var paragraphBankAccountInfo = section.AddParagraph($"Bank account in the name of \r\n{Preferences.GetString("clinic.name")}\r\n{bankAccount}");
            paragraphBankAccountInfo.Style = "Heading2";
            paragraphBankAccountInfo.Format.Font.Size = "11pt";
            paragraphBankAccountInfo.Format.Alignment = ParagraphAlignment.Right;
            paragraphBankAccountInfo.Format.SpaceBefore = "-1.5cm";

            // The footer's first paragraph is the left-aligned bottom line text, repeated on each
            // page of the section.
            var paragraph7 = section.Footers.Primary.AddParagraph();
            paragraph7.AddText(Strings.invoice_bottom_line);
            paragraph7.Style = "Heading2";
            paragraph7.Format.Alignment = ParagraphAlignment.Left;

            var registration = Preferences.GetString("clinic.registration");
            // The registration line is added only when the preference is not blank. Its -0.3cm
            // space before lifts it onto the same line as the bottom-line text, where right
            // alignment places it at the opposite edge.
            if (!string.IsNullOrWhiteSpace(registration))
            {
                var paragraph8 = section.Footers.Primary.AddParagraph();
                paragraph8.AddText("Kvk nummer: " + registration);
                paragraph8.Style = "Heading2";
                paragraph8.Format.Alignment = ParagraphAlignment.Right;
                paragraph8.Format.SpaceBefore = "-0.3cm";
            }

            return document;
        }

        /// <summary>
        /// Prints a fixed-wording consent form for one patient. It sets up document-wide styles,
        /// fills an introductory sentence from the patient row, and lists the given procedures with
        /// a total. Fixed clauses, a bulleted risk list, and the date and signature lines follow.
        /// </summary>
        public static void PrintAgreement(int patient_id, IEnumerable<Data.Dental.PatientProcedure> patientProcedures)
        {
            Document document = NewDocument();

            // Changing Normal affects every paragraph and every style derived from it in this
            // document: 1cm first-line indent, Times New Roman 13pt and 10mm line spacing.
            Style normalStyle = document.Styles["Normal"];
            normalStyle.ParagraphFormat.FirstLineIndent = "1cm";
            normalStyle.ParagraphFormat.SpaceBefore = 0;
            normalStyle.ParagraphFormat.Font.Name = "Times New Roman";
            normalStyle.ParagraphFormat.Font.Size = 13;
            normalStyle.ParagraphFormat.LineSpacing = "10mm";

            // Bulletlist gives a hanging indent. The left indent is 2.5cm and the first line
            // starts 0.3cm further left, so the leading "- " hangs before the wrapped lines. There
            // is no space before or after, so list items sit tightly.
            Style style = document.Styles.AddStyle("Bulletlist", "Normal");
            style.ParagraphFormat.RightIndent = 12;
            style.ParagraphFormat.TabStops.ClearAll();
            style.ParagraphFormat.TabStops.AddTabStop(Unit.FromCentimeter(2.5), TabAlignment.Left);
            style.ParagraphFormat.LeftIndent = "2.5cm";
            style.ParagraphFormat.FirstLineIndent = "-0.3cm";
            style.ParagraphFormat.SpaceBefore = 0;
            style.ParagraphFormat.SpaceAfter = 0;

            // The table styles reset the inherited 1cm first-line indent to 0 and add 1mm above
            // and below, so cell text starts flush. TableHeader additionally sets bold.
            Style tableCellStyle = document.Styles.AddStyle("TableCell", "Normal");
            tableCellStyle.ParagraphFormat.FirstLineIndent = 0;
            tableCellStyle.ParagraphFormat.SpaceBefore = "1mm";
            tableCellStyle.ParagraphFormat.SpaceAfter = "1mm";

            Style tableHeaderStyle = document.Styles.AddStyle("TableHeader", "Normal");
            tableHeaderStyle.ParagraphFormat.FirstLineIndent = 0;
            tableHeaderStyle.ParagraphFormat.Font.Bold = true;
            tableHeaderStyle.ParagraphFormat.SpaceBefore = "1mm";
            tableHeaderStyle.ParagraphFormat.SpaceAfter = "1mm";

            Section section = document.AddSection();
            PrintHeaderAndFooter(section);

            // The title and subtitle are fixed Romanian strings, centred and bold. The subtitle's
            // 0.5cm space after separates them from the introductory paragraph.
            Paragraph paragraph = section.AddParagraph("FORMULAR DE CONSIMŢĂMÂNT INFORMAT");
            paragraph.Format.Alignment = ParagraphAlignment.Center;
            paragraph.Format.Font.Size = 14;
            paragraph.Format.Font.Bold = true;
            paragraph.Format.SpaceAfter = "0cm";

            Paragraph paragraph2 = section.AddParagraph("ÎN VEDEREA EFECTUĂRII TRATAMENTELOR CHIRUGICALE ÎN CABINETUL DE MEDICINĂ DENTARĂ");
            paragraph2.Format.Alignment = ParagraphAlignment.Center;
            paragraph2.Format.Font.Size = 10;
            paragraph2.Format.Font.Bold = true;
            paragraph2.Format.SpaceAfter = "0.5cm";

            // Fetches the provider name for Program.User.Id. It is inserted into the introductory
            // sentence next to the clinic name.
            string userName = "";
            using (var conn = Data.Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT Name FROM users WHERE ID = ?user_id";
                cmd.Parameters.Add("?user_id", MySqlDbType.Int32).Value = Program.User.Id;
                userName = (string)cmd.ExecuteScalar();
            }

            using (var conn = Data.Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                // The countries join is an inner join, so a patient without a matching country row
                // returns no row. In that case the introductory paragraph is omitted and the
                // procedure table follows the headings directly.
                cmd.CommandText = "SELECT p.*, c.description AS Country FROM patients p JOIN countries c ON c.ID = p.ID_Country WHERE p.ID = ?patient_id";
                cmd.Parameters.Add("?patient_id", MySqlDbType.Int32).Value = patient_id;
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // The name is printed as "LastName, FirstName", or just the last name when
                        // the first name is empty.
                        string name = (string)reader["LastName"];
                        string firstName = (string)reader["FirstName"];
                        if (!string.IsNullOrEmpty(firstName))
                            name = name + ", " + firstName;
                        // Each string.Format inserts a raw reader value. A NULL column arrives as
                        // DBNull, whose text is empty, so that field prints blank inside the fixed
                        // sentence.
                        section.AddParagraph("Subsemnatul(a) " + name + ", " + string.Format("având domiciliul / reședința situat(ă) în(localitatea) {0}, ", reader["AddressCity"]) +
                            string.Format("(b-dul, str., aleea, intrarea etc.) {0} nr. {1}, ", reader["AddressStreet"], reader["AddressHouseNo"]) +
                            "bl. 0, sc. 0, et. 0, ap. 0, (sector/județ) 0, " +
                            string.Format("(țara) {0}, ", reader["Country"]) +
                            string.Format("legitimat(ă) cu {0} (B.I./C.I./pașaport) seria {1}, ", reader["IdentityType"], reader["IdentityDocumentSerial"]) +
                            string.Format("nr. {0}, tel. {1}, ", reader["IdentityDocumentNo"], reader["PhonePrivate"]) +
                            string.Format("în calitate de pacient/reprezentant legal al pacientului {0}, ", reader["LegalRepresentative"]) +
                            string.Format("cod numeric personal (al pacientului) {0}, ", reader["SSN"]) +
                            "autorizez și permit " + Preferences.GetString("clinic.name") + " (denumire cabinet de medicină dentară) și dr " + userName + " (prenume și nume medic dentist), precum și colaboratorilor " +
                            "coordonați de acesta să realizeze următoarea intervenție chirurgicală:");
                    }
                }
            }

            // Add Table with description of intervention
            Table table = section.AddTable();
            table.AddColumn("2cm"); // Code
            table.AddColumn("11cm"); // Description
            table.AddColumn("1cm"); // Element
            table.AddColumn("2.2cm"); // Cost

            Row row = table.AddRow();
            row.Cells[0].AddParagraph(Strings.procedure_code).Style = "TableHeader";
            row.Cells[1].AddParagraph(Strings.description).Style = "TableHeader";
            row.Cells[2].AddParagraph(Strings.element_short).Style = "TableHeader";
            row.Cells[3].AddParagraph(Strings.amount).Style = "TableHeader";
            row.Cells[3].Format.Alignment = ParagraphAlignment.Right;
            // The header row is shaded grey and boxed at 1pt. Its bottom edge is then redrawn at
            // 2pt, giving a heavier rule under the titles.
            row.Shading.Color = new Color(200, 200, 200);
            row.Format.Font.Bold = true;
            table.SetEdge(0, 0, 4, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, 0, 4, 1, Edge.Bottom, BorderStyle.Single, Unit.FromPoint(2));

            int rowIndex = 1;
            decimal totalCost = 0;
            // Each procedure becomes one boxed row. The total sums CostTotal for all procedures as
            // passed, with no separate handling of free items here.
            foreach (var d in patientProcedures)
            {
                row = table.AddRow();
                row.Cells[0].AddParagraph(d.ProcedureCode).Style = "TableCell";
                row.Cells[1].AddParagraph(d.Description).Style = "TableCell";
                row.Cells[2].AddParagraph(FormatElement(d.Element)).Style = "TableCell";
                row.Cells[3].AddParagraph(d.CostTotal.ToString("N2")).Style = "TableCell";
                row.Cells[3].Format.Alignment = ParagraphAlignment.Right;
                table.SetEdge(0, rowIndex, 4, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                ++rowIndex;
                totalCost += d.CostTotal;
            }

            // "Total " and the amount are added as two text runs of one bold, right-aligned
            // paragraph.
            var paragraph3 = section.AddParagraph(Strings.total + " ");
            paragraph3.Format.Alignment = ParagraphAlignment.Right;
            paragraph3.Format.SpaceBefore = "0.2cm";
            paragraph3.Format.SpaceAfter = "0.5cm";
            paragraph3.Format.Font.Bold = true;
            paragraph3.AddText(totalCost.ToString("N2"));

            // The fixed consent clauses use the modified Normal style; the risk items that follow
            // use Bulletlist so their leading hyphens hang.
            section.AddParagraph("Menționez că am fost informat(ă) cu privire la natura, scopul, beneficiile și riscurile neefectuării " +
              "intervenției chirurgicale și a celorlalte opțiuni terapeutice care mi-au fost explicate pe înțelesul meu, inclusiv faptul că " +
              "am dreptul de a solicita și o altă opinie medicală.");
            section.AddParagraph("Mi s-au prezentat și am înțeles riscurile asociate, respectiv consecințele pe care le presupune intervenția " +
              "chirurgicală (anticipate sau prevăzute), cât și riscurile pe care le impun investigațiile necesare intervenției chirurgicale " +
              "mai sus-menționată.");
            section.AddParagraph("Înțeleg și că toate procedurile specifice intervenției chirurgicale și cele corespunzătoare " +
              "investigațiilor asociate pot implica și riscuri imprevizibile (inclusiv riscul de deces).");

            section.AddParagraph("Totodată, mi s-a explicat și am înțeles că toate procedurile de chirurgie efectuate în cabinetul de " +
              "medicină dentară presupun o serie de riscuri, unele inevitabile:");
            section.AddParagraph("- reacții alergice/toxice la medicamente și substanțe anestezice pre-, intra- și postoperator;", "Bulletlist");
            section.AddParagraph("- hemoragie intra- și postoperatorie;", "Bulletlist");
            section.AddParagraph("- hematoame, echimoze, edeme postoperatorii;", "Bulletlist");
            section.AddParagraph("- dureri în teritoriul oro-maxilo-facial;", "Bulletlist");
            section.AddParagraph("- dehiscența plăgilor;", "Bulletlist");
            section.AddParagraph("- lezarea dinților învecinați;", "Bulletlist");
            section.AddParagraph("- hipoestezia/anestezia nervului alveolar inferior, mentonier, lingual, infraorobitar;", "Bulletlist");
            section.AddParagraph("- infecții ale spațiilor fasciale cervico-faciale;", "Bulletlist");
            section.AddParagraph("- osteita/osteomileita oaselor maxilare;", "Bulletlist");
            section.AddParagraph("- sinuzite maxilare;", "Bulletlist");
            section.AddParagraph("- comunicare oro-sinuzală sau oro-nazală;", "Bulletlist");
            section.AddParagraph("- fracturi ale oaselor maxilare;", "Bulletlist");
            section.AddParagraph("- accidente prin ruperea instrumentarului în timpul manevrelor chirurgicale;", "Bulletlist");
            section.AddParagraph("- escoriații, plăgi, ulcerații produse prin contactul mucoaselor cu instrumentarul chirurgical sau cu " +
              "substanțe medicamentoase", "Bulletlist");
            section.AddParagraph("De asemenea, înțeleg necesitatea consultului interdisciplinar însoțit de avizul de specialitate pentru " +
              "efectuarea intervenției chirurgicale.");

            section.AddParagraph("Declar că sunt conștient(ă) de aceste riscuri și le accept fără a solicita ulterior daune materiale sau " +
              "morale medicului dentist curant sau cabinetului de medicină dentară.");
            section.AddParagraph("Ca urmare, înțeleg necesitatea acestei intervenții chirurgicale pe care doresc să o efectuez și declar " +
              "că nu am primit nici o garanție sau asigurare în ceea ce privește rezultatul final.");
            section.AddParagraph("În scopul realizării intervenției chirurgicale consimt la administrarea anesteziei locoregionale, fiind " +
              "informat(ă), pe înțelesul meu, asupra riscurilor administrării substanțelor anestezice în corelație cu starea generală, " +
              "fiind conștient (ă) de riscurile pe care le presupune.");
            section.AddParagraph("În consecință și în condițiile precizate îmi dau liber și în cunoștință de cauză consimțământul pentru " +
              "intervenția chirurgicală prezentată.");
            section.AddParagraph("În conformitate cu art. 19 și 20 din Legea nr. 46/2003 privind drepturile pacientului, îmi/nu îmi exprim " +
              "acordul de a participa în calitate de pacient la învățământul medical clinic și la cercetarea științifică, precum și " +
              "cu privire la fotografierea/filmarea mea pre-, intra- și post-operator, toate aceste informații putând fi folosite în " +
              "scop didactic, medical și științific. Înțeleg că în timpul realizării intervenției chirurgicale/investigației pot fi prezente " +
              "în spațiul afectat efectuării acesteia și alți membri ai personalului medical sau alte persoane autorizate, în scopurile " +
              "mai sus arătate, și consimt/nu consimt la prezența acestora.");
            section.AddParagraph("Certific că am citit, am înțeles și accept pe deplin cele de mai sus și ca urmare semnez prezentul consimțământ informat.");

            // These footer styles repeat the definitions from the treatment-plan print, because
            // each Document starts with only the default styles.
            var styleFooterDate = document.AddStyle("FooterDate", "Normal");
            styleFooterDate.ParagraphFormat.FirstLineIndent = 0;
            styleFooterDate.ParagraphFormat.SpaceBefore = "1.5cm";

            Style footerPrimary = document.AddStyle("FooterPrimary", "Normal");
            footerPrimary.ParagraphFormat.FirstLineIndent = 0;
            footerPrimary.ParagraphFormat.SpaceBefore = "1.6cm";

            Style footer = document.AddStyle("FooterText", "Footer");
            footer.ParagraphFormat.FirstLineIndent = 0;
            footer.Font.Size = 10;

            // The date line uses a fixed Romanian label rather than Strings.date, followed by
            // today's short date.
            section.AddParagraph("Data " + DateTime.Today.ToShortDateString(), "FooterDate");
            section.AddParagraph("_________________________________", "FooterPrimary");
            section.AddParagraph("(semnătura pacientului/reprezentantului legal)", "FooterText");

            var ddl = DdlWriter.WriteToString(document);
            using (var dlg = new DialogPrintDocument(ddl))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Appends a row whose first two cells each hold an empty paragraph. The target table needs
        /// at least two columns, otherwise Cells[1] does not exist.
        /// </summary>
        public static void AddTableRow(Table summaryTable)
        {
            Row row = summaryTable.AddRow();
            row.Cells[0].AddParagraph("");
            row.Cells[1].AddParagraph("");
        }

        /// <summary>
        /// Prints one appointment book's agenda for a date: a title and a five-column table of
        /// appointments ordered by start. Notes appear under an appointment on a joined row. An
        /// optional userId restricts the list to one provider.
        /// </summary>
        public static void PrintAppointmentBook(int appointmentBookId, DateTime date, int? userId = null)
        {
            Document document = NewDocument();
            Section section = document.AddSection();

            PrintHeaderAndFooter(section);
            Paragraph paragraph = section.AddParagraph(Strings.day_agenda + " " + date.ToShortDateString());
            paragraph.Format.Font.Size = 14;
            paragraph.Format.Font.Bold = true;
            paragraph.Format.SpaceAfter = "0.4cm";

            Table summaryTable = section.AddTable();
            summaryTable.AddColumn("1cm"); // Column 1
            summaryTable.AddColumn("5cm"); // Column 2

            // The five columns add up to 16.2cm: time, duration, provider, patient and category.
            Table table = section.AddTable();
            table.AddColumn("1.5cm"); // Time
            table.AddColumn("2.7cm"); // Duration
            table.AddColumn("4.0cm"); // Provider
            table.AddColumn("4.8cm"); // Patient
            table.AddColumn("3.2cm"); // Category

            // The header row gets 2mm top and bottom padding, bold text and light grey shading. It
            // is boxed as row 0, so data rows start at index 1.
            Row row = table.AddRow();
            row.BottomPadding = "2mm";
            row.TopPadding = "2mm";
            row.Cells[0].AddParagraph(Strings.time);
            row.Cells[1].AddParagraph(Strings.duration);
            row.Cells[2].AddParagraph(Strings.provider);
            row.Cells[3].AddParagraph(Strings.patient);
            row.Cells[4].AddParagraph(Strings.category);
            row.Format.Font.Bold = true;
            row.Format.Alignment = ParagraphAlignment.Left;
            row.Shading.Color = new Color(230, 230, 230);
            table.SetEdge(0, 0, 5, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));

            using (var conn = Data.Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                // The first column adds start minutes to the appointment date, so a start of 540
                // on a midnight date yields 09:00. Only status values 0 and 1 are listed. Inner
                // joins to users, patients and categories mean appointments lacking any of those
                // rows are not printed.
                cmd.CommandText = "SELECT DATE_ADD(appt.`date`, INTERVAL `start` MINUTE) AS `date`, appt.`duration`, " +
                    "u.`name` AS `user`, p.`display_name`, c.`description`, appt.`notes` " +
                    "FROM `appointments` appt JOIN `users` u ON u.`id` = appt.`user_id` JOIN `patients` p ON p.`id` = appt.`patient_id` " +
                    "JOIN `appointment_categories` c ON c.`id` = appt.`appointment_category_id` WHERE appt.`appointment_book_id` = " +
                    "?appointmentBookId AND (appt.`status` = 0 OR appt.`status` = 1)" +
                    "AND appt.`date` = ?date ";
                // The provider filter is appended before ORDER BY so the clause order stays valid.
                // Parameters are matched by name, so adding ?userId before the others is fine.
                if (userId != null)
                {
                    cmd.CommandText += "AND appt.`user_id` = ?userId ";
                    cmd.Parameters.Add("?userId", MySqlDbType.Int32).Value = userId.Value;
                }

                cmd.Parameters.Add("?appointmentBookId", MySqlDbType.Int32).Value = appointmentBookId;
                // Bound as a MySQL DATE with the time part stripped by date.Date, so any time on
                // the passed DateTime is ignored.
                cmd.Parameters.Add("?date", MySqlDbType.Date).Value = date.Date;
                // ORDER BY is appended last, after every optional WHERE fragment.
                cmd.CommandText += "ORDER BY appt.`start`";


                int rowIndex = 1;
                using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                {
                    row = table.AddRow();
                    // Columns are read by position, so they must match the SELECT order: 0 start
                    // time, 1 duration, 2 provider, 3 patient display name, 4 category, 5 notes.
                    row.Cells[0].AddParagraph(((DateTime)reader[0]).ToShortTimeString());
                    // Duration prints as the raw integer from the appointments row, without a
                    // unit.
                    row.Cells[1].AddParagraph(((int)reader[1]).ToString());
                    row.Cells[2].AddParagraph((string)reader[2]);
                    row.Cells[3].AddParagraph((string)reader[3]);
                    row.Cells[4].AddParagraph((string)reader[4]);
                    row.BottomPadding = "1mm";
                    row.TopPadding = "1mm";
                    table.SetEdge(0, rowIndex, 5, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                    ++rowIndex;

                    var notes = (string)reader[5];
                    // For non-blank notes, the appointment row's bottom border is set to width 0
                    // and a notes row is added. Its cell 2 is merged right by 2, so the text spans
                    // provider, patient and category. The new row gets only left, bottom and right
                    // edges, so the pair forms one box.
                    if (!string.IsNullOrWhiteSpace(notes))
                    {
                        table.SetEdge(0, rowIndex - 1, 5, 1, Edge.Bottom, BorderStyle.Single, Unit.FromPoint(0));

                        row = table.AddRow();
                        row.Cells[2].AddParagraph(notes);
                        row.Cells[2].MergeRight = 2;
                        table.SetEdge(0, rowIndex, 5, 1, Edge.Left | Edge.Bottom | Edge.Right, BorderStyle.Single, Unit.FromPoint(1));
                        ++rowIndex;
                    }
                }
            }

            var ddl = DdlWriter.WriteToString(document);
            using (var dlg = new DialogPrintDocument(ddl))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Shared report palette: dark ink for body text, a softer ink for secondary text, petrol
        /// for titles and totals, a light line colour for row rules, and a paper tone for patient
        /// group shading.
        /// </summary>
        static readonly Color ReportInk = new Color(33, 38, 36);
        static readonly Color ReportInkSoft = new Color(90, 97, 94);
        static readonly Color ReportPetrol = new Color(14, 110, 110);
        static readonly Color ReportLine = new Color(226, 220, 207);
        static readonly Color ReportPaper = new Color(247, 244, 238);

        /// <summary>
        /// Describes the date filter in words. No bounds gives "All time". Only a start gives "From
        /// &lt;date&gt;" and only an end gives "Until &lt;date&gt;". Bounds on the same calendar
        /// day print one date, and otherwise both dates are joined by an en dash. Dates use the "d
        /// MMM yyyy" pattern.
        /// </summary>
        static string FormatReportPeriod(DateTime? fromDate, DateTime? toDate)
        {
            if (!fromDate.HasValue && !toDate.HasValue)
                return "All time";
            if (fromDate.HasValue && !toDate.HasValue)
                return "From " + fromDate.Value.ToString("d MMM yyyy");
            if (!fromDate.HasValue)
                return "Until " + toDate.Value.ToString("d MMM yyyy");
            if (fromDate.Value.Date == toDate.Value.Date)
                return fromDate.Value.ToString("d MMM yyyy");
            return fromDate.Value.ToString("d MMM yyyy") + " – " + toDate.Value.ToString("d MMM yyyy");
        }

        /// <summary>
        /// Builds the shared report header: clinic name, a title line with period and optional
        /// scope over a petrol rule, and a small gap paragraph. Callers add their column-title
        /// table to the same primary header afterwards, so it appears under the gap on each page.
        /// </summary>
        static void AddReportHeader(Section section, string reportTitle, string period, string scope)
        {
            // The 3.8cm top margin and 0.9cm header distance reserve room so the header block,
            // including the column-title table, sits above the body rows.
            section.PageSetup.TopMargin = "3.8cm";
            section.PageSetup.HeaderDistance = "0.9cm";

            var clinicName = Preferences.GetString("clinic.name");
            // A blank clinic name preference falls back to a fixed name, so the header never
            // starts with an empty line.
            if (string.IsNullOrWhiteSpace(clinicName))
                clinicName = "TelteTia";
            var clinicHeader = section.Headers.Primary.AddParagraph();
            clinicHeader.AddFormattedText(clinicName, TextFormat.Bold);
            clinicHeader.Format.Font.Size = 13;
            clinicHeader.Format.Font.Color = ReportInk;

            var titleHeader = section.Headers.Primary.AddParagraph();
            // The title is upper-cased with the invariant culture, giving the same letters
            // whatever the UI culture.
            var titleText = titleHeader.AddFormattedText(reportTitle.ToUpperInvariant());
            titleText.Bold = true;
            titleText.Color = ReportPetrol;
            // Non-breaking spaces around the middle dot keep each separator attached to its
            // neighbours. The scope part is skipped when blank, for example "INCOME REPORT  ·  All
            // time" with no scope.
            var detailText = titleHeader.AddFormattedText("\u00A0\u00A0·\u00A0\u00A0" + period +
                (string.IsNullOrWhiteSpace(scope) ? "" : "\u00A0\u00A0·\u00A0\u00A0" + scope));
            detailText.Bold = false;
            detailText.Color = ReportInkSoft;
            titleHeader.Format.Font.Size = 8.5f;
            titleHeader.Format.SpaceBefore = "0.08cm";
            titleHeader.Format.SpaceAfter = "0.14cm";
            titleHeader.Format.Borders.Bottom.Width = "1.2pt";
            titleHeader.Format.Borders.Bottom.Color = ReportPetrol;

            // A 5pt empty paragraph adds a small gap between the title rule and the column titles
            // added later.
            var gap = section.Headers.Primary.AddParagraph();
            gap.Format.Font.Size = 5;
        }

        /// <summary>
        /// Adds a right-aligned 8pt footer line with a thin top rule. The line is the clinic name
        /// and a dot separator when a name is set, then "Generated" with the current date and time.
        /// </summary>
        static void AddReportFooter(Section section)
        {
            var clinicName = Preferences.GetString("clinic.name");
            var footer = section.Footers.Primary.AddParagraph();
            footer.AddText((string.IsNullOrWhiteSpace(clinicName) ? "" : clinicName + "   ·   ") +
                "Generated " + DateTime.Now.ToString("d MMM yyyy HH:mm"));
            footer.Format.Font.Size = 8;
            footer.Format.Font.Color = ReportInkSoft;
            footer.Format.Alignment = ParagraphAlignment.Right;
            footer.Format.Borders.Top.Width = "0.5pt";
            footer.Format.Borders.Top.Color = ReportLine;
        }

        /// <summary>
        /// Column-title rows use 8pt bold soft ink, a 0.55cm height, vertical centring and a 0.75pt
        /// dark bottom rule.
        /// </summary>
        static void StyleReportColumnHeaderRow(Row row)
        {
            row.Format.Font.Size = 8;
            row.Format.Font.Bold = true;
            row.Format.Font.Color = ReportInkSoft;
            row.Height = "0.55cm";
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Borders.Bottom.Width = "0.75pt";
            row.Borders.Bottom.Color = ReportInk;
        }

        /// <summary>
        /// Body rows use 8pt regular ink, a 0.5cm height and a hairline light bottom rule. Callers
        /// may override bold, colour or shading afterwards, as the patient group rows do.
        /// </summary>
        static void StyleReportBodyRow(Row row)
        {
            row.Format.Font.Size = 8;
            row.Format.Font.Bold = false;
            row.Format.Font.Color = ReportInk;
            row.Height = "0.5cm";
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Borders.Bottom.Width = "0.25pt";
            row.Borders.Bottom.Color = ReportLine;
        }

        /// <summary>
        /// Prints the income totals block. When at least one procedure exists, a count line comes
        /// first, then four rows: revenue, lab work, materials and the emphasized net total.
        /// </summary>
        static void AddIncomeTotalsBlock(Section section, decimal total, decimal technical, decimal material, int procedureCount)
        {
            section.AddParagraph().Format.SpaceAfter = "0.3cm";

            if (procedureCount > 0)
            {
                // Singular and plural are chosen by count; "N0" adds group separators, so 1 gives
                // "1 procedure in this period" and 1234 gives "1,234 procedures" in an English
                // culture.
                var countLabel = section.AddParagraph(procedureCount.ToString("N0") +
                    (procedureCount == 1 ? " procedure" : " procedures") + " in this period");
                countLabel.Format.Font.Size = 8.5f;
                countLabel.Format.Font.Color = ReportInkSoft;
                countLabel.Format.SpaceAfter = "0.15cm";
            }

            // The first 10.2cm column stays empty in every totals row, pushing label and amount
            // toward the right edge.
            var totalsTable = section.AddTable();
            totalsTable.AddColumn("10.2cm");
            totalsTable.AddColumn("3.4cm");
            totalsTable.AddColumn("2.6cm");

            AddTotalsRow(totalsTable, "Revenue total", total, false);
            AddTotalsRow(totalsTable, "Lab work", technical, false);
            AddTotalsRow(totalsTable, "Materials", material, false);
            // Net total is revenue minus lab minus materials; for example 500 − 80 − 20 = 400.00.
            AddTotalsRow(totalsTable, $"Net total ({Strings.currency_code})", total - technical - material, true);
        }

        /// <summary>
        /// Adds one totals row with the label in column 1 and the N2 amount in column 2, leaving
        /// column 0 empty. Emphasized rows are 10pt bold petrol and carry a top rule; plain rows
        /// are 9pt ink.
        /// </summary>
        static Row AddTotalsRow(Table table, string label, decimal value, bool emphasized)
        {
            var row = table.AddRow();
            row.Cells[1].AddParagraph(label);
            row.Cells[2].AddParagraph(value.ToString("N2"));
            row.Cells[1].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[2].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = emphasized ? 10 : 9;
            row.Format.Font.Bold = emphasized;
            row.Format.Font.Color = emphasized ? ReportPetrol : ReportInk;
            row.Height = "0.55cm";
            row.VerticalAlignment = VerticalAlignment.Center;
            // The top rule is set on the two filled cells only, so it spans label and amount but
            // not the empty spacer column.
            if (emphasized)
            {
                row.Cells[1].Borders.Top.Width = "0.75pt";
                row.Cells[1].Borders.Top.Color = ReportInk;
                row.Cells[2].Borders.Top.Width = "0.75pt";
                row.Cells[2].Borders.Top.Color = ReportInk;
            }
            return row;
        }

        /// <summary>
        /// Filters income rows in memory by optional doctor and date bounds, then sorts by date.
        /// Both bounds are inclusive and compare full date-time values. Rows whose date is null
        /// fail any bound check, because lifted comparisons with null are false.
        /// </summary>
        static List<Data.Dental.IncomeReport> FilterIncomeRows(List<Data.Dental.IncomeReport> source, DateTime? fromDate, DateTime? toDate, int? doctorId)
        {
            IEnumerable<Data.Dental.IncomeReport> rows = source;
            if (doctorId.HasValue)
            {
                rows = rows.Where(x => x.DoctorId == doctorId.Value);
            }
            if (fromDate.HasValue)
            {
                rows = rows.Where(x => x.DateOfApp >= fromDate.Value);
            }
            if (toDate.HasValue)
            {
                rows = rows.Where(x => x.DateOfApp <= toDate.Value);
            }
            // OrderBy is a stable sort, so rows with equal dates keep the loader's order. ToList
            // runs the deferred filters once.
            return rows.OrderBy(x => x.DateOfApp).ToList();
        }

        /// <summary>
        /// Awaits the document build, serializes it to DDL and shows the print dialog; the dialog
        /// is disposed when it closes.
        /// </summary>
        public static async System.Threading.Tasks.Task PrintIncomeReport(string doctorName, DateTime? fromDate, DateTime? toDate, int? doctorId)
        {
            var document = await BuildIncomeReportDocument(doctorName, fromDate, toDate, doctorId);
            var ddl = DdlWriter.WriteToString(document);
            using (var dlg = new DialogPrintDocument(ddl)) dlg.ShowDialog();
        }

        /// <summary>
        /// Builds the detailed income report. The shared header, footer and a column-title table go
        /// in the page header. The body table groups filtered procedures by patient, each group
        /// under a shaded name row, and ends with the totals block.
        /// </summary>
        internal static async System.Threading.Tasks.Task<Document> BuildIncomeReportDocument(string doctorName, DateTime? fromDate, DateTime? toDate, int? doctorId)
        {
            Document document = NewDocument();
            Section section = document.AddSection();

            AddReportHeader(section, "Income report", FormatReportPeriod(fromDate, toDate), doctorName);
            AddReportFooter(section);

            // One width list feeds both the header table and the body table, so column titles line
            // up with body cells; the eight widths add up to 16.5cm.
            var widths = new[] { "2.6cm", "2.2cm", "1.2cm", "4.6cm", "1.4cm", "1.4cm", "1.4cm", "1.7cm" };
            // The title table lives in the page header, so column titles repeat on every page
            // while body rows flow below.
            var table = section.Headers.Primary.AddTable();
            foreach (var w in widths)
                table.AddColumn(w);
            var table2 = section.AddTable();
            foreach (var w in widths)
                table2.AddColumn(w);

            var row = table.AddRow();
            row.Cells[0].AddParagraph("Patient");
            row.Cells[1].AddParagraph("Date");
            row.Cells[2].AddParagraph("Code");
            row.Cells[3].AddParagraph("Description");
            row.Cells[4].AddParagraph("Fee");
            row.Cells[5].AddParagraph("Lab");
            row.Cells[6].AddParagraph("Materials");
            row.Cells[7].AddParagraph("Total");
            // Fee, lab, materials and total are right-aligned so the decimals line up.
            for (int i = 4; i <= 7; i++)
                row.Cells[i].Format.Alignment = ParagraphAlignment.Right;
            StyleReportColumnHeaderRow(row);

            // Add body rows
            decimal total = 0, totalTechnical = 0, totalMaterial = 0;
            // Every row the loader returns is fetched and then filtered in this process by
            // FilterIncomeRows.
            var list = FilterIncomeRows(await Data.Dental.IncomeReport.GetAllDataForIncomeReport(), fromDate, toDate, doctorId);
            int procedureCount = 0;

            // LINQ grouping keeps groups in order of each patient's first appearance, so patients
            // come out by earliest procedure date and each group's rows stay date-sorted.
            var groups = from x in list
                         group x by x.PatientId into g
                         select g;
            foreach (var g in groups)
            {
                var rows = g.Count();
                if (rows > 0)
                {
                    row = table2.AddRow();
                    // The patient-name row merges its first cell across the other seven columns
                    // and is drawn bold petrol on paper shading, set after StyleReportBodyRow so
                    // these override the defaults.
                    row.Cells[0].MergeRight = 7;
                    row.Cells[0].AddParagraph(g.ElementAt(0).PatientName);
                    StyleReportBodyRow(row);
                    row.Format.Font.Bold = true;
                    row.Format.Font.Color = ReportPetrol;
                    row.Shading.Color = ReportPaper;

                    // Detail rows leave the patient column empty because the name is already on
                    // the group row. A missing date, fee or total leaves its cell blank.
                    foreach (var r in g)
                    {
                        row = table2.AddRow();
                        if (r.DateOfApp.HasValue) row.Cells[1].AddParagraph(r.DateOfApp.Value.ToString("dd MMM yyyy"));
                        row.Cells[2].AddParagraph(r.ProcedureCode ?? "");
                        row.Cells[3].AddParagraph(r.ProcedureDescription ?? "");
                        if (r.ProcedurePrice.HasValue)
                            row.Cells[4].AddParagraph(r.ProcedurePrice.Value.ToString("N2"));
                        // Lab and material cells stay blank when the value is null or exactly
                        // zero, which keeps mostly-empty columns quiet.
                        if (r.PriceTechnical.HasValue && r.PriceTechnical.Value != 0)
                            row.Cells[5].AddParagraph(r.PriceTechnical.Value.ToString("N2"));
                        if (r.PriceMaterial.HasValue && r.PriceMaterial.Value != 0)
                            row.Cells[6].AddParagraph(r.PriceMaterial.Value.ToString("N2"));
                        if (r.TotalPrice.HasValue)
                            row.Cells[7].AddParagraph(r.TotalPrice.Value.ToString("N2"));
                        for (int i = 4; i <= 7; i++)
                            row.Cells[i].Format.Alignment = ParagraphAlignment.Right;
                        StyleReportBodyRow(row);

                        // Counters treat null amounts as 0, so the totals always equal the sum of
                        // the printed non-null values.
                        procedureCount++;
                        totalTechnical += r.PriceTechnical.GetValueOrDefault();
                        totalMaterial += r.PriceMaterial.GetValueOrDefault();
                        total += r.TotalPrice.GetValueOrDefault();
                    }
                }
            }
            // With no filtered rows, a short notice is printed. The totals block still follows
            // with zero values and without the count line.
            if (list.Count == 0)
            {
                var noData = section.AddParagraph("No procedures were recorded in this period.");
                noData.Format.Font.Size = 9;
                noData.Format.Font.Color = ReportInkSoft;
                noData.Format.SpaceBefore = "0.4cm";
            }

            AddIncomeTotalsBlock(section, total, totalTechnical, totalMaterial, procedureCount);

            return document;
        }

        /// <summary>
        /// Awaits the code report build and shows its DDL in the print dialog.
        /// </summary>
        public static async System.Threading.Tasks.Task PrintCodeReport(int? procedureListId, DateTime? fromDate, DateTime? toDate, int? dentistId, string dentistName = "")
        {
            var document = await BuildCodeReportDocument(procedureListId, fromDate, toDate, dentistId, dentistName);
            var ddl = DdlWriter.WriteToString(document);
            using (var dlg = new DialogPrintDocument(ddl)) dlg.ShowDialog();
        }

        /// <summary>
        /// Builds the procedure-codes report: shared header and footer, a column-title table in the
        /// page header, one body row per loader record and a single emphasized total row.
        /// </summary>
        internal static async System.Threading.Tasks.Task<Document> BuildCodeReportDocument(int? procedureListId, DateTime? fromDate, DateTime? toDate, int? dentistId, string dentistName = "")
        {
            Document document = NewDocument();
            Section section = document.AddSection();

            // The scope shows the dentist name only when an id is given and the name is not blank;
            // otherwise it reads "All providers".
            AddReportHeader(section, "Procedure codes report", FormatReportPeriod(fromDate, toDate),
                dentistId.HasValue && !string.IsNullOrWhiteSpace(dentistName) ? dentistName : "All providers");
            AddReportFooter(section);

            // Shared widths for title and body tables, 15.6cm in total: price list, code,
            // description, price, quantity and total.
            var widths = new[] { "3.0cm", "1.8cm", "6.0cm", "1.6cm", "1.2cm", "2.0cm" };
            var table = section.Headers.Primary.AddTable();
            foreach (var w in widths)
                table.AddColumn(w);
            var table2 = section.AddTable();
            foreach (var w in widths)
                table2.AddColumn(w);

            var row = table.AddRow();
            row.Cells[0].AddParagraph("Price list");
            row.Cells[1].AddParagraph("Code");
            row.Cells[2].AddParagraph("Description");
            row.Cells[3].AddParagraph("Price");
            row.Cells[4].AddParagraph("Qty");
            row.Cells[5].AddParagraph("Total");
            for (int i = 3; i <= 5; i++)
                row.Cells[i].Format.Alignment = ParagraphAlignment.Right;
            StyleReportColumnHeaderRow(row);

            // Add body rows
            decimal total = 0;
            int lineCount = 0;
            // Filtering here is done by the loader through its parameters, unlike the income
            // reports, which filter in memory.
            foreach (var r in await Data.Dental.CodesReport.GetAllDataForCodesReport(procedureListId, fromDate, toDate, dentistId))
            {
                row = table2.AddRow();
                row.Cells[0].AddParagraph(r.ProcedureListDescription ?? "");
                row.Cells[1].AddParagraph(r.Code ?? "");
                row.Cells[2].AddParagraph(r.Description ?? "");
                // Nullable price, quantity and total leave their cells blank when missing;
                // descriptive fields print "" for null.
                if (r.Price.HasValue) row.Cells[3].AddParagraph(r.Price.Value.ToString("N2"));
                if (r.No.HasValue) row.Cells[4].AddParagraph(r.No.Value.ToString());
                if (r.Total.HasValue) row.Cells[5].AddParagraph(r.Total.Value.ToString("N2"));
                for (int i = 3; i <= 5; i++)
                    row.Cells[i].Format.Alignment = ParagraphAlignment.Right;
                StyleReportBodyRow(row);

                ++lineCount;
                // The total adds each line's Total, with null counted as 0; lineCount only decides
                // whether the empty-period notice appears.
                total += r.Total.GetValueOrDefault();
            }
            if (lineCount == 0)
            {
                var noData = section.AddParagraph("No procedures were recorded in this period.");
                noData.Format.Font.Size = 9;
                noData.Format.Font.Color = ReportInkSoft;
                noData.Format.SpaceBefore = "0.4cm";
            }

            // A small spacer, then a totals table with the same spacer column as the income block
            // but a single emphasized row.
            section.AddParagraph().Format.SpaceAfter = "0.3cm";
            var totalsTable = section.AddTable();
            totalsTable.AddColumn("10.2cm");
            totalsTable.AddColumn("3.4cm");
            totalsTable.AddColumn("2.6cm");

            AddTotalsRow(totalsTable, $"Total billed ({Strings.currency_code})", total, true);

            return document;
        }

        /// <summary>
        /// Awaits the summary build and shows its DDL in the print dialog.
        /// </summary>
        public static async System.Threading.Tasks.Task PrintSummaryIncomeReport(string doctorName, DateTime? fromDate, DateTime? toDate, int? doctorId)
        {
            var document = await BuildSummaryIncomeReportDocument(doctorName, fromDate, toDate, doctorId);
            var ddl = DdlWriter.WriteToString(document);
            using (var dlg = new DialogPrintDocument(ddl)) dlg.ShowDialog();
        }

        /// <summary>
        /// Builds the income summary: same filtering and totals as the detailed income report, but
        /// without any per-procedure table.
        /// </summary>
        internal static async System.Threading.Tasks.Task<Document> BuildSummaryIncomeReportDocument(string doctorName, DateTime? fromDate, DateTime? toDate, int? doctorId)
        {
            Document document = NewDocument();
            Section section = document.AddSection();

            AddReportHeader(section, "Income summary", FormatReportPeriod(fromDate, toDate), doctorName);
            AddReportFooter(section);

            decimal total = 0, totalTechnical = 0, totalMaterial = 0;
            var list = FilterIncomeRows(await Data.Dental.IncomeReport.GetAllDataForIncomeReport(), fromDate, toDate, doctorId);
            int procedureCount = 0;
            // Counts rows and sums lab, material and total with null treated as 0, matching the
            // detailed report's totals for the same filters.
            foreach (var x in list)
            {
                procedureCount++;
                totalTechnical += x.PriceTechnical.GetValueOrDefault();
                totalMaterial += x.PriceMaterial.GetValueOrDefault();
                total += x.TotalPrice.GetValueOrDefault();
            }

            if (procedureCount == 0)
            {
                var noData = section.AddParagraph("No procedures were recorded in this period.");
                noData.Format.Font.Size = 9;
                noData.Format.Font.Color = ReportInkSoft;
                noData.Format.SpaceBefore = "0.4cm";
            }

            AddIncomeTotalsBlock(section, total, totalTechnical, totalMaterial, procedureCount);

            return document;
        }

        /// <summary>
        /// Prints the given medical conditions for one patient. The header line and a column-title
        /// table repeat per page, the footer holds the clinic name and print time, and the body has
        /// one Yes/No row per condition. It returns without printing when the patient cannot be
        /// loaded.
        /// </summary>
        public static void PrintMedicalReport(int patientId, List<PatientControlMedialHistory.MedicalCondition> medicalConditions)
        {
            Document document = NewDocument();
            Section section = document.AddSection();

            var patient = Data.Dental.Patient.GetByID(patientId);
            if (patient == null) return;

            var headerInvoiceDetails = section.Headers.Primary.AddParagraph();
            // The patient id is left-padded with zeros to six characters, so 42 becomes "000042";
            // longer ids are not cut.
            var patientId_ = patient.ID.ToString().PadLeft(6, '0');
            var age = CalculateAge(patient.BirthDate);
            headerInvoiceDetails.AddText($"{patientId_} {patient.DisplayName} {patient.BirthDate.ToShortDateString()} ({age}) - {Strings.anamnese}");
            headerInvoiceDetails.Format.Font.Size = 9;
            headerInvoiceDetails.Format.Alignment = ParagraphAlignment.Center;
            headerInvoiceDetails.Format.SpaceAfter = "0.2cm";

            var footerInvoiceDetails = section.Footers.Primary.AddParagraph();
            // Strings.report_footer_text receives the clinic name as {0} and the print time as
            // {1}, in a fixed day-month-year 24-hour pattern.
            footerInvoiceDetails.AddText(string.Format(Strings.report_footer_text, Preferences.GetString("clinic.name"), DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")));
            footerInvoiceDetails.Format.Font.Size = 9;
            footerInvoiceDetails.Format.Alignment = ParagraphAlignment.Right;

            // The column titles sit in a two-column page-header table of 13.5cm and 2.5cm, boxed
            // and shaded, so they repeat above the body on each page.
            var table = section.Headers.Primary.AddTable();
            table.AddColumn("13.5cm");
            table.AddColumn("2.5cm");

            var row = table.AddRow();
            row.Cells[0].AddParagraph("Anamnese");
            row.Cells[1].AddParagraph("Checked");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, 0, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetShading(0, 0, 2, 1, new Color(200, 200, 200));

            // The body table is separate from the header table, so its first data row has index 0.
            table = section.AddTable();
            table.AddColumn("13.5cm");
            table.AddColumn("2.5cm");

            int rowIndex = 0;

            foreach (var item in medicalConditions)
            {
                row = table.AddRow();
                row.Cells[0].AddParagraph(item.Description);
                row.Cells[1].AddParagraph(item.Checked ? "Yes" : "No");
                row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
                row.Format.Font.Size = "8pt";
                row.Format.Font.Bold = false;
                row.VerticalAlignment = VerticalAlignment.Center;
                row.Height = "0.6cm";
                // Each row is boxed, then its top edge is removed. The line above comes from the
                // previous row's bottom edge, or from the header table's box for the first row.
                table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
                ++rowIndex;
            }

            var ddl = DdlWriter.WriteToString(document);
            using (var dlg = new DialogPrintDocument(ddl))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Prints the insurance report: a centred title and a four-column title table in the page
        /// header, a footer with clinic name and time, and one row per record from the insurance
        /// loader.
        /// </summary>
        public static async System.Threading.Tasks.Task PrintInsuranceReport() {
            Document document = NewDocument();
            Section section = document.AddSection();

            var header = section.Headers.Primary.AddParagraph();
            header.AddText(Strings.insurance_report);
            header.Format.Font.Size = 9;
            header.Format.Alignment = ParagraphAlignment.Center;
            header.Format.SpaceAfter = "0.2cm";

            // Four columns of 3, 6, 3 and 3cm, repeated in the body table so titles and values
            // align.
            var table = section.Headers.Primary.AddTable();
            table.AddColumn("3.0cm");
            table.AddColumn("6.0cm");
            table.AddColumn("3.0cm");
            table.AddColumn("3.0cm");

            var row = table.AddRow();

            row.Cells[0].AddParagraph("Uzovi");
            row.Cells[1].AddParagraph("Name");
            row.Cells[2].AddParagraph("No Of Patients");
            row.Cells[3].AddParagraph("Percentage (%)");
            row.Cells[2].Format.Alignment = ParagraphAlignment.Right;
            row.Cells[3].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, 0, 4, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetShading(0, 0, 4, 1, new Color(200, 200, 200));

            var footerInvoiceDetails = section.Footers.Primary.AddParagraph();
            footerInvoiceDetails.AddText(string.Format(Strings.report_footer_text, Preferences.GetString("clinic.name"), DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")));
            footerInvoiceDetails.Format.Font.Size = 9;
            footerInvoiceDetails.Format.Alignment = ParagraphAlignment.Right;

            var table2 = section.AddTable();
            table2.AddColumn("3.0cm");
            table2.AddColumn("6.0cm");
            table2.AddColumn("3.0cm");
            table2.AddColumn("3.0cm");


            int rowIndex = 0;
            foreach (var item in await Data.Dental.InsuranceReport.GetAllData())
            {
                row = table2.AddRow();
                row.Cells[0].AddParagraph(item.CompanyCode);
                row.Cells[1].AddParagraph(item.CompanyName);
                // Missing patient counts or percentages leave their cells blank; percentages print
                // with two decimals.
                if (item.NoOfPatients.HasValue) row.Cells[2].AddParagraph(item.NoOfPatients.Value.ToString());
                if (item.Percentage.HasValue) row.Cells[3].AddParagraph(item.Percentage.Value.ToString("N2"));
                row.Cells[2].Format.Alignment = ParagraphAlignment.Right;
                row.Cells[3].Format.Alignment = ParagraphAlignment.Right;
                row.Format.Font.Size = "8pt";
                row.Format.Font.Bold = false;
                row.VerticalAlignment = VerticalAlignment.Center;
                row.Height = "0.6cm";
                // Same border scheme as the other report bodies: box the row, then drop its top
                // edge so adjacent rows share one line.
                table2.SetEdge(0, rowIndex, 4, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                table2.SetEdge(0, rowIndex, 4, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
                ++rowIndex;
            }

            table2 = section.AddTable();
            table2.AddColumn("2cm"); // Total
            table2.AddColumn("2cm"); // Total Amount

            var ddl = DdlWriter.WriteToString(document);
            using (var dlg = new DialogPrintDocument(ddl))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Prints a patient file as four sections in order: personal details, declared procedures,
        /// included documents and anamnesis. Each part gets its own section, so each has its own
        /// page-header table.
        /// </summary>
        public static void PrintPatientFiles(DialogPatient selectedPatient, string country)
        {
            Document document = NewDocument();

            Section section = document.AddSection();
            // The header paragraph with the patient's name is added only to the first section,
            // above the personal-details title table.
            var header = section.Headers.Primary.AddParagraph();
            header.AddText(string.Format(Strings.patient_files_header_text, selectedPatient.DisplayName));
            header.Format.Font.Size = 9;
            header.Format.Alignment = ParagraphAlignment.Center;
            header.Format.SpaceAfter = "0.2cm";

            UserDetails(section, selectedPatient, country);
            // Procedures and documents each receive a fresh section from document.AddSection, in
            // that order, between the details and the anamnesis.
            DeclaredProcedures(document.AddSection(), selectedPatient.PatientId);
            PatientDocuments(document.AddSection(), selectedPatient.PatientId);

            Section section2 = document.AddSection();
            PatientAnamnese(section2, selectedPatient.PatientId);
            // The footer with clinic name and print time is added only to the anamnesis section.
            var footerInvoiceDetails = section2.Footers.Primary.AddParagraph();
            footerInvoiceDetails.AddText(string.Format(Strings.report_footer_text, Preferences.GetString("clinic.name"), DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")));
            footerInvoiceDetails.Format.Font.Size = 9;
            footerInvoiceDetails.Format.Alignment = ParagraphAlignment.Right;

            var ddl = DdlWriter.WriteToString(document);
            using (var dlg = new DialogPrintDocument(ddl))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Fills a section with personal details as label/value rows under a merged title in the
        /// page header. Values are right-aligned, and rows follow a fixed order from national ID to
        /// city.
        /// </summary>
        static void UserDetails(Section section, DialogPatient selectedPatient, string country)
        {
            // Header
            var table = section.Headers.Primary.AddTable();
            table.AddColumn("5.0cm");
            table.AddColumn("11.0cm");

            var row = table.AddRow();
            // MergeRight = 1 joins the two header cells so the title is centred across the full
            // 16cm width.
            row.Cells[0].MergeRight = 1;
            row.Cells[0].AddParagraph(Strings.patient_files_user_info_header);
            row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, 0, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetShading(0, 0, 2, 1, new Color(200, 200, 200));

            // Body
            table = section.AddTable();
            table.AddColumn("5.0cm");
            table.AddColumn("11.0cm");

            // The body table starts at index 0, and each row below increments the index right
            // after its border calls.
            int rowIndex = 0;

            row = table.AddRow();
            row.Cells[0].AddParagraph("National ID");
            row.Cells[1].AddParagraph(selectedPatient.SSN);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("Gender");
            // Only Male prints "Male"; every other gender value prints "Female".
            row.Cells[1].AddParagraph(selectedPatient.Gender == Data.Dental.PatientGender.Male ? "Male" : "Female");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("Name prefix");
            row.Cells[1].AddParagraph(selectedPatient.LastNamePrefix);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("Last name");
            row.Cells[1].AddParagraph(selectedPatient.LastName);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("Initials");
            row.Cells[1].AddParagraph(selectedPatient.Initials);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("Date of birth");
            // The pattern fixes month/day/year order. The "/" in a custom format is replaced by
            // the culture's date separator.
            row.Cells[1].AddParagraph(selectedPatient.BirthDate.ToString("MM/dd/yyyy"));
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("This patient is deceased");
            row.Cells[1].AddParagraph(selectedPatient.Deceased ? "Yes" : "No");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("Country");
            row.Cells[1].AddParagraph(country);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("Postal code");
            row.Cells[1].AddParagraph(selectedPatient.PostalCode);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("House number");
            // House number and extension are joined with a space, so 12 and "A" print "12 A".
            row.Cells[1].AddParagraph(selectedPatient.HouseNumber + " " + selectedPatient.HouseNumberExtra);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("Street");
            row.Cells[1].AddParagraph(selectedPatient.StreetName);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;

            row = table.AddRow();
            row.Cells[0].AddParagraph("City");
            row.Cells[1].AddParagraph(selectedPatient.City);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
            ++rowIndex;
        }

        /// <summary>
        /// Lists a patient's declared procedures under a seven-column title table in the page
        /// header. Only rows with history 0, no treatment plan and status 2 are read from the
        /// database.
        /// </summary>
        static void DeclaredProcedures(Section section, int patientId)
        {
            // Header
            var table = section.Headers.Primary.AddTable();
            table.AddColumn("2.2cm");
            table.AddColumn("2.4cm");
            table.AddColumn("2.2cm");
            table.AddColumn("1.2cm");
            table.AddColumn("6.0cm");
            table.AddColumn("1.4cm");
            table.AddColumn("1.2cm");

            var row = table.AddRow();
            row.Cells[0].AddParagraph("Date");
            row.Cells[1].AddParagraph("Provider");
            row.Cells[2].AddParagraph("Element");
            row.Cells[3].AddParagraph("Code");
            row.Cells[4].AddParagraph("Description");
            row.Cells[5].AddParagraph("Quantity");
            row.Cells[6].AddParagraph("Amount");
            row.Cells[6].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, 0, 7, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetShading(0, 0, 7, 1, new Color(200, 200, 200));

            // Body
            table = section.AddTable();
            table.AddColumn("2.2cm");
            table.AddColumn("2.4cm");
            table.AddColumn("2.2cm");
            table.AddColumn("1.2cm");
            table.AddColumn("6.0cm");
            table.AddColumn("1.4cm");
            table.AddColumn("1.2cm");

            int rowIndex = 0;
            using (var conn = Data.Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                // The LEFT JOIN keeps procedures whose procedure row is missing. The CASE aliased
                // total_price turns positive technical cost into text such as "(+30) 70" for total
                // 100 and technical 30, and otherwise yields the plain total. The earlier
                // p.total_price column is aliased price, so reading total_price returns the CASE
                // result.
                cmd.CommandText = @"
                    SELECT p.`id`, date_added, p.`date_performed`, u.`name` AS `user`, p.`element`, proc.`code`, p.`description`, p.`quantity`, p.`total_price` AS `price`
	                    , p.`status`, p.`line_color`, p.`free`, CASE WHEN ISNULL(p.`invoice_id`) THEN -1 ELSE p.`invoice_id` END AS invoice_id
	                    , CASE WHEN ISNULL(declaration_refused) THEN 0 ELSE `declaration_refused` END AS `declaration_refused`
	                    , CASE WHEN  p.`price_technical` > 0 THEN CONCAT('(+', p.`price_technical`, ') ', (p.`total_price` - p.`price_technical`)) ELSE p.`total_price` END AS `total_price`
                    FROM `patient_procedures` p JOIN `users` u ON u.`id` = p.`user_id`
		                    LEFT JOIN `procedures` proc ON proc.`id` = p.`procedure_id`
                    WHERE p.`patient_id` = ?patientId AND p.`history` = 0 AND p.`patient_treatment_plan_id` IS NULL AND p.`status` = 2
                ";
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;

                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        row = table.AddRow();

                        DateTime datePerformed = (DateTime)reader["date_performed"];
                        row.Cells[0].AddParagraph(datePerformed.ToShortDateString());
                        row.Cells[1].AddParagraph((string)reader["user"]);
                        // "as int?" yields null for DBNull, and ToString on an empty nullable
                        // returns "", so a missing element or quantity prints a blank cell.
                        int? element = reader["element"] as int?;
                        row.Cells[2].AddParagraph(element.ToString());
                        row.Cells[3].AddParagraph((string)reader["code"]);
                        row.Cells[4].AddParagraph((string)reader["description"]);
                        int? quantity = reader["quantity"] as int?;
                        row.Cells[5].AddParagraph(quantity.ToString());
                        // The amount is read as text because the CASE column mixes a CONCAT string
                        // with numbers.
                        row.Cells[6].AddParagraph((string)reader["total_price"]);
                        row.Cells[6].Format.Alignment = ParagraphAlignment.Right;
                        row.Format.Font.Size = "8pt";
                        row.Format.Font.Bold = false;
                        row.VerticalAlignment = VerticalAlignment.Center;
                        row.Height = "0.6cm";
                        table.SetEdge(0, rowIndex, 7, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                        table.SetEdge(0, rowIndex, 7, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
                        ++rowIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Lists the patient's documents that are flagged for inclusion in the patient file, oldest
        /// first by date added, as date and description rows.
        /// </summary>
        static void PatientDocuments(Section section, int patientId)
        {
            // Header
            var table = section.Headers.Primary.AddTable();
            table.AddColumn("5.0cm");
            table.AddColumn("11.0cm");

            var row = table.AddRow();
            row.Cells[0].AddParagraph("Date");
            row.Cells[1].AddParagraph("Description");
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, 0, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetShading(0, 0, 2, 1, new Color(200, 200, 200));

            // Body
            table = section.AddTable();
            table.AddColumn("5.0cm");
            table.AddColumn("11.0cm");
            int rowIndex = 0;

            using (var conn = Data.Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = @"
                    SELECT id, description, date_added, created_by_user, include_in_patient_files FROM patient_documents WHERE patient_id = ?patientId AND include_in_patient_files = 1 ORDER BY date_added
                ";
                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;

                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        row = table.AddRow();

                        DateTime datePerformed = (DateTime)reader["date_added"];
                        row.Cells[0].AddParagraph(datePerformed.ToShortDateString());
                        row.Cells[1].AddParagraph((string)reader["description"]);
                        row.Format.Font.Size = "8pt";
                        row.Format.Font.Bold = false;
                        row.VerticalAlignment = VerticalAlignment.Center;
                        row.Height = "0.6cm";
                        table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                        table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
                        ++rowIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Loads every condition of type 0 with this patient's checked flag, then prints them as
        /// Yes/No rows under a repeated title table, in the same layout as PrintMedicalReport.
        /// </summary>
        static void PatientAnamnese(Section section, int patientId)
        {
            List<PatientControlMedialHistory.MedicalCondition> medicalConditions = new List<PatientControlMedialHistory.MedicalCondition>();
            using (var conn = Data.Database.Connection)
            using (var cmd = conn.CreateCommand())
            {
                // The patient filter sits inside the LEFT JOIN's ON clause, so every type-0
                // condition is returned even without a patient row. COALESCE turns that missing
                // flag into 0, which prints "No".
                cmd.CommandText = @"SELECT mc.`id`, mc.`description`, COALESCE(pmc.`checked`, 0) AS `checked` FROM `medical_conditions` mc LEFT JOIN `patient_medical_conditions` pmc ON (mc.`id` = pmc.`medical_condition_id` AND pmc.`patient_id` = ?patientId) WHERE mc.`type` = 0;";

                cmd.Parameters.Add("?patientId", MySqlDbType.Int32).Value = patientId;

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var condition = new PatientControlMedialHistory.MedicalCondition((int)reader["id"], (string)reader["description"], false);
                        // Convert.ToBoolean accepts the numeric flag MySQL returns, so any
                        // non-zero value marks the condition as checked.
                        if (Convert.ToBoolean(reader["checked"]))
                        {
                            condition.Checked = true;
                        }

                        medicalConditions.Add(condition);
                    }
                }
            }

            // Header
            var table = section.Headers.Primary.AddTable();
            table.AddColumn("13.5cm");
            table.AddColumn("2.5cm");

            var row = table.AddRow();
            row.Cells[0].AddParagraph("Anamnese");
            row.Cells[1].AddParagraph("Checked");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            row.Format.Font.Size = "8pt";
            row.Format.Font.Bold = false;
            row.VerticalAlignment = VerticalAlignment.Center;
            row.Height = "0.6cm";
            table.SetEdge(0, 0, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
            table.SetShading(0, 0, 2, 1, new Color(200, 200, 200));

            // Body
            table = section.AddTable();
            table.AddColumn("13.5cm");
            table.AddColumn("2.5cm");

            int rowIndex = 0;

            foreach (var item in medicalConditions)
            {
                row = table.AddRow();
                row.Cells[0].AddParagraph(item.Description);
                row.Cells[1].AddParagraph(item.Checked ? "Yes" : "No");
                row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
                row.Format.Font.Size = "8pt";
                row.Format.Font.Bold = false;
                row.VerticalAlignment = VerticalAlignment.Center;
                row.Height = "0.6cm";
                table.SetEdge(0, rowIndex, 2, 1, Edge.Box, BorderStyle.Single, Unit.FromPoint(1));
                table.SetEdge(0, rowIndex, 2, 1, Edge.Top, BorderStyle.None, Unit.FromPoint(0));
                ++rowIndex;
            }
        }

        /// <summary>
        /// Computes whole years of age as of today.
        /// </summary>
        private static int CalculateAge(DateTime birthdate)
        {
            DateTime now = DateTime.Today;
            int age = now.Year - birthdate.Year;
            // Subtracts one year when the birthday has not yet come this year. For example, born
            // on 15 June with a year difference of 24 and today on 1 March: today minus 24 years
            // is 1 March of the birth year, the birth date is later, so the result is 23.
            if (birthdate.Date > now.AddYears(-age)) age--;

            return age;
        }
    }
}
