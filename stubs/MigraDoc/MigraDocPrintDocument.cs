// Stand-in for MigraDoc.Rendering.Printing.MigraDocPrintDocument (the printing glue of the
// WinForms MigraDoc build, which MigraDocCore lacks). It renders the prepared pages to a PDF with
// PdfSharpCore and hands that file to the system's print path (CUPS "lp") for the chosen printer.
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using MigraDocCore.Rendering;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace MigraDoc.Rendering.Printing
{
	public class MigraDocPrintDocument
	{
		public PrinterSettings PrinterSettings { get; set; } = new PrinterSettings();

		public DocumentRenderer Renderer { get; set; }

		/// <summary>Renders every page of the prepared document into one PDF file.</summary>
		public static void SavePdf(DocumentRenderer renderer, string path)
		{
			var pdf = new PdfDocument();
			for (int i = 1; i <= renderer.FormattedDocument.PageCount; i++)
			{
				PageInfo info = renderer.FormattedDocument.GetPageInfo(i);
				PdfPage page = pdf.AddPage();
				page.Orientation = info.Orientation;
				page.Width = info.Width;
				page.Height = info.Height;
				using (XGraphics gfx = XGraphics.FromPdfPage(page))
					renderer.RenderPage(gfx, i);
			}
			pdf.Save(path);
		}

		public void Print()
		{
			string file = Path.Combine(Path.GetTempPath(), "print-" + Path.GetRandomFileName() + ".pdf");
			SavePdf(Renderer, file);
			using (Process lp = Process.Start(new ProcessStartInfo("lp", "-d \"" + PrinterSettings.PrinterName + "\" \"" + file + "\"") { UseShellExecute = false }))
				lp.WaitForExit();
		}
	}
}
