/*
 * Styles a System.Windows.Forms.Calendar and draws small text glyphs as bitmaps. StageControl sets
 * the control's own colors. Apply fills a CalendarColorTable from a few local role colors plus two
 * colors taken from Theme.ThemeManager, so days, items, headers and the time scale share one
 * palette. RenderStatusGlyph stands apart from the other two methods and returns a new image on
 * each call.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.Calendar;

namespace Dalritor
{
	internal static class AgendaCalendarTheme
	{
		public static void StageControl(Calendar calendar)
		{
			// A null calendar is ignored. Its back color equals the table Background set in Apply,
			// so the control and its painted area match.
			if (calendar != null)
			{
				calendar.BackColor = Color.FromArgb(231, 237, 246);
				calendar.ForeColor = Color.FromArgb(22, 32, 46);
			}
		}

		public static void Apply(CalendarColorTable table)
		{
			// A null table is ignored, and nothing is changed.
			if (table == null)
			{
				return;
			}

			// Each role color below feeds several table entries, so changing one value here
			// restyles every part that shares that role.
			Color whiteSurface = Color.White;
			Color stripeSurface = Color.FromArgb(237, 242, 249);
			Color textPrimary = Color.FromArgb(22, 32, 46);
			Color textSecondary = Color.FromArgb(90, 107, 128);
			Color gridLine = Color.FromArgb(215, 224, 236);
			Color border = Color.FromArgb(199, 211, 228);
			Color selectionBack = Color.FromArgb(220, 235, 255);
			Color selectionBorder = Theme.ThemeManager.Petrol;
			Color selectionDark = Theme.ThemeManager.PetrolDark;

			table.Background = Color.FromArgb(231, 237, 246);
			// Even and odd days get the same surface, so no alternating day stripe is drawn.
			table.DayBackgroundEven = whiteSurface;
			table.DayBackgroundOdd = whiteSurface;
			table.DayBackgroundSelected = selectionBack;
			table.DayBorder = border;

			table.DayHeaderBackground = Color.FromArgb(244, 248, 254);
			table.DayHeaderTodayText = selectionDark;
			table.DayHeaderSecondaryText = textSecondary;

			table.DayTopBorder = gridLine;
			table.DayTopSelectedBorder = selectionBorder;
			table.DayTopBackground = Color.FromArgb(244, 248, 254);
			table.DayTopSelectedBackground = selectionBack;

			table.ItemBorder = border;
			table.ItemBackground = whiteSurface;
			table.ItemText = textPrimary;
			table.ItemSecondaryText = textSecondary;
			table.ItemShadow = gridLine;
			table.ItemSelectedBorder = selectionDark;
			table.ItemSelectedBackground = selectionBack;
			table.ItemSelectedText = textPrimary;

			table.WeekHeaderBackground = Color.FromArgb(244, 248, 254);
			table.WeekHeaderBorder = gridLine;
			table.WeekHeaderText = textSecondary;

			table.WeekDayName = textSecondary;
			table.TodayBorder = selectionBorder;
			table.TodayTopBackground = selectionBack;

			table.TimeScaleLine = gridLine;
			table.TimeScaleHours = textPrimary;
			table.TimeScaleMinutes = textSecondary;
			// Plain time slots use the stripe surface, while highlighted slots use white, the
			// reverse of the day cells.
			table.TimeUnitBackground = stripeSurface;
			table.TimeUnitHighlightedBackground = whiteSurface;
			// Selected time slots are filled with the strong border color, not the light selection
			// background used by days and items.
			table.TimeUnitSelectedBackground = selectionBorder;
			table.TimeUnitBorderLight = gridLine;
			table.TimeUnitBorderDark = border;

			table.DayOverflowBorder = border;
			table.DayOverflowBackground = whiteSurface;
			table.DayOverflowSelectedBackground = selectionBack;
		}

		/// <summary>
		/// The caller owns the returned bitmap and must dispose it. The glyph is centered in bold
		/// 9-point Segoe UI inside a transparent 16x16 square, and text wider than that is cut off
		/// at the square's edge.
		/// </summary>
		public static Bitmap RenderStatusGlyph(string glyph, Color color)
		{
			var bmp = new Bitmap(16, 16);
			using (var g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.Transparent);
				g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
				using (var font = new Font("Segoe UI", 9.0f, FontStyle.Bold))
				using (var brush = new SolidBrush(color))
				using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
				{
					g.DrawString(glyph, font, brush, new RectangleF(0, 0, 16, 16), format);
				}
			}
			return bmp;
		}
	}
}
