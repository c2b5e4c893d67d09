/*
 * Adds a 60-pixel header band to the themed base form, holding an optional image, a bold title and
 * a subtitle. Each header property setter calls Invalidate so the next paint redraws the header.
 * Title and Subtitle skip the repaint when the value is unchanged. OnPaint draws over the base
 * class strip, so it paints that strip again last.
 */
using Dalritor.Theme;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dalritor
{
	/// <summary>
	/// Extended form class with support for headers.
	/// </summary>
	public class FormBaseEx : FormBase
	{
		private string title;
		private string description;
		private Font titleFont;
		private Image image;

		[Category("Header"), Description("The image to display in the header of the dialog.")]
		public Image Image
		{
			get => image;
			set
			{
				image = value;
				Invalidate();
			}
		}

		[Category("Header"), Description("The title to display in the header of the dialog.")]
		[Localizable(true)]
		public string Title
		{
			get => title;
			set
			{
				if (value == title) return;

				title = value;
				Invalidate();
			}
		}

		[Category("Header"), Description("The subtitle to display below the title in the header of the dialog.")]
		[Localizable(true)]
		public string Subtitle
		{
			get => description;
			set
			{
				if (value == description) return;

				description = value;
				Invalidate();
			}
		}

		public FormBaseEx()
		{
			// A top padding of 70 keeps child controls below the 60-pixel header and its divider
			// line.
			Padding = new Padding(10, 70, 10, 10);

			this.Font = new Font("Segoe UI", 9F);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Header
			using (SolidBrush b = new SolidBrush(ThemeManager.PaperHigh))
			{
				e.Graphics.FillRectangle(b, new Rectangle(0, 0, ClientSize.Width, 60));
            }

			using (Pen p = new Pen(ThemeManager.Line))
				e.Graphics.DrawLine(p, new Point(0, 60), new Point(ClientSize.Width, 60));

			// Left x of the title and subtitle. It is 12 without an image and 60 with one, so the
			// text clears an image drawn at x 20.
			int start = 12;

			if (Image != null)
			{
				e.Graphics.DrawImage(Image, new Point(20, 15));
				start = 60;
			}

			if (!string.IsNullOrWhiteSpace(Title))
			{
				// The bold font is built once from Font, at the first paint that has a title, and
				// is reused after that.
				if (titleFont == null)
					titleFont = new Font(Font, FontStyle.Bold);

                using (SolidBrush brush = new SolidBrush(ThemeManager.Ink))
					e.Graphics.DrawString(Title, titleFont, brush, new Point(start, 12));
            }

			if (!string.IsNullOrWhiteSpace(Subtitle))
			{
				using (SolidBrush brush = new SolidBrush(ThemeManager.InkSoft))
					e.Graphics.DrawString(Subtitle, Font, brush, new Point(start, 32));
			}

			// The header fill covered the strip painted by base.OnPaint, so the strip is drawn
			// again on top.
			using (Brush b = new SolidBrush(ThemeManager.Petrol))
				e.Graphics.FillRectangle(b, new Rectangle(0, 0, ClientSize.Width, 5));
        }
	}
}
