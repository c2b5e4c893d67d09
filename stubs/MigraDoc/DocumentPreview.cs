// Stand-in for MigraDoc.Rendering.Forms.DocumentPreview (the preview control of the WinForms
// MigraDoc build, which MigraDocCore lacks). It renders the document with MigraDocCore, writes the
// pages to a PDF and shows the current page as an image made by poppler's pdftoppm. The mouse
// wheel and the PageUp/PageDown keys turn the pages.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.IO;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using Color = System.Drawing.Color;

namespace MigraDoc.Rendering.Forms
{
	public enum Zoom
	{
		Percent100
	}

	public delegate void PagePreviewEventHandler(object sender, EventArgs e);

	public class DocumentPreview : Panel
	{
		private readonly PictureBox pictureBox = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };
		private Document document;
		private string ddl;
		private string pdfFile;
		private int page;

		public event PagePreviewEventHandler PageChanged;

		public DocumentPreview()
		{
			AutoScroll = true;
			Controls.Add(pictureBox);
			pictureBox.Click += (s, e) => Focus();
		}

		public DocumentRenderer Renderer { get; private set; }
		public Color DesktopColor { get => BackColor; set => BackColor = value; }
		public Color PageColor { get => pictureBox.BackColor; set => pictureBox.BackColor = value; }
		public Size PageSize { get; set; }
		public System.Drawing.Text.PrivateFontCollection PrivateFonts { get; set; }
		public Zoom Zoom { get; set; }
		public int ZoomPercent { get; set; } = 100;

		public string Ddl
		{
			get => ddl;
			set
			{
				ddl = value;
				if (value == null)
				{
					Document = null;
					return;
				}
				// MigraDocCore's DdlReader rejects the MergeRight/MergeDown cell attributes that its
				// DdlWriter writes, so they travel through the parser as a cell style and are set
				// back afterwards.
				var document = DdlReader.DocumentFromString(Regex.Replace(value, @"\b(MergeRight|MergeDown) = (\d+)", "Style = \"~$1~$2\""));
				foreach (Section section in document.Sections)
				{
					RestoreMerges(section.Elements);
					foreach (HeadersFooters hf in new[] { section.Headers, section.Footers })
						foreach (HeaderFooter part in new[] { hf.Primary, hf.FirstPage, hf.EvenPage })
							RestoreMerges(part.Elements);
				}
				Document = document;
			}
		}

		private static void RestoreMerges(DocumentElements elements)
		{
			foreach (DocumentObject element in elements)
			{
				if (!(element is Table table))
					continue;
				foreach (Row row in table.Rows)
					foreach (Cell cell in row.Cells)
					{
						string[] merge = (cell.Style ?? "").Split('~');
						if (merge.Length != 3)
							continue;
						cell.Style = "";
						if (merge[1] == "MergeRight") cell.MergeRight = int.Parse(merge[2]);
						else cell.MergeDown = int.Parse(merge[2]);
					}
			}
		}

		public Document Document
		{
			get => document;
			set
			{
				document = value;
				Renderer = null;
				if (document == null)
					return;
				Renderer = new DocumentRenderer(document);
				Renderer.PrepareDocument();
				pdfFile = Path.Combine(Path.GetTempPath(), "preview-" + Path.GetRandomFileName() + ".pdf");
				MigraDoc.Rendering.Printing.MigraDocPrintDocument.SavePdf(Renderer, pdfFile);
				Page = 1;
			}
		}

		public int Page
		{
			get => page;
			set
			{
				if (Renderer == null || value < 1 || value > Renderer.FormattedDocument.PageCount || value == page)
					return;
				page = value;
				ShowPage();
				PageChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		private void ShowPage()
		{
			string prefix = Path.Combine(Path.GetTempPath(), "preview-" + Path.GetRandomFileName());
			try
			{
				string args = "-png -singlefile -r " + (72 * ZoomPercent / 100) + " -f " + page + " -l " + page + " \"" + pdfFile + "\" \"" + prefix + "\"";
				using (Process p = Process.Start(new ProcessStartInfo("pdftoppm", args) { UseShellExecute = false, CreateNoWindow = true }))
					p.WaitForExit();
				using (var image = Image.FromFile(prefix + ".png"))
					pictureBox.Image = new Bitmap(image);
				File.Delete(prefix + ".png");
			}
			catch (Exception)
			{
				// Without the page rasterizer the page shows as a blank sheet of the page size.
				pictureBox.Image = new Bitmap(PageSize.Width > 0 ? PageSize.Width : 595, PageSize.Height > 0 ? PageSize.Height : 842);
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			Page += e.Delta < 0 ? 1 : -1;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.PageDown) { Page++; return true; }
			if (keyData == Keys.PageUp) { Page--; return true; }
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
