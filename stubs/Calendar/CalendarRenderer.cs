// Stand-in for the outside calendar control's renderers (CalendarRenderer, CalendarSystemRenderer and
// CalendarColorTable): lays out days, time units and items, and draws them.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.Calendar
{
	public class CalendarColorTable
	{
		public Color Background { get; set; } = SystemColors.Control;
		public Color DayBackgroundEven { get; set; } = Color.White;
		public Color DayBackgroundOdd { get; set; } = Color.White;
		public Color DayBackgroundSelected { get; set; } = SystemColors.Highlight;
		public Color DayBorder { get; set; } = Color.Gray;
		public Color DayHeaderBackground { get; set; } = SystemColors.Control;
		public Color DayHeaderTodayText { get; set; } = Color.Navy;
		public Color DayHeaderSecondaryText { get; set; } = Color.Black;
		public Color DayTopBorder { get; set; } = Color.Gray;
		public Color DayTopSelectedBorder { get; set; } = Color.Navy;
		public Color DayTopBackground { get; set; } = Color.White;
		public Color DayTopSelectedBackground { get; set; } = SystemColors.Highlight;
		public Color ItemBorder { get; set; } = Color.Gray;
		public Color ItemBackground { get; set; } = Color.White;
		public Color ItemText { get; set; } = Color.Black;
		public Color ItemSecondaryText { get; set; } = Color.Gray;
		public Color ItemShadow { get; set; } = Color.LightGray;
		public Color ItemSelectedBorder { get; set; } = Color.Navy;
		public Color ItemSelectedBackground { get; set; } = SystemColors.Highlight;
		public Color ItemSelectedText { get; set; } = Color.Black;
		public Color WeekHeaderBackground { get; set; } = SystemColors.Control;
		public Color WeekHeaderBorder { get; set; } = Color.Gray;
		public Color WeekHeaderText { get; set; } = Color.Black;
		public Color WeekDayName { get; set; } = Color.Black;
		public Color TodayBorder { get; set; } = Color.Navy;
		public Color TodayTopBackground { get; set; } = SystemColors.Highlight;
		public Color TimeScaleLine { get; set; } = Color.Gray;
		public Color TimeScaleHours { get; set; } = Color.Black;
		public Color TimeScaleMinutes { get; set; } = Color.Gray;
		public Color TimeUnitBackground { get; set; } = Color.WhiteSmoke;
		public Color TimeUnitHighlightedBackground { get; set; } = Color.White;
		public Color TimeUnitSelectedBackground { get; set; } = SystemColors.Highlight;
		public Color TimeUnitBorderLight { get; set; } = Color.Gainsboro;
		public Color TimeUnitBorderDark { get; set; } = Color.Silver;
		public Color DayOverflowBorder { get; set; } = Color.Gray;
		public Color DayOverflowBackground { get; set; } = Color.White;
		public Color DayOverflowSelectedBackground { get; set; } = SystemColors.Highlight;
	}

	public abstract class CalendarRenderer
	{
		private const int TimeScaleWidth = 56;
		private const int DayHeaderHeight = 26;
		private const int DayTopHeight = 10;

		internal readonly CalendarColorTable Colors = new CalendarColorTable();

		public Calendar Calendar { get; }
		public int TimeScaleUnitHeight { get; } = 20;

		protected CalendarRenderer(Calendar calendar)
		{
			Calendar = calendar;
		}

		/// <summary>Places the days and their time units in the control, then the items.</summary>
		public void PerformLayout()
		{
			// This stub only lays out side-by-side day columns with a time scale. The library also
			// has a month view made of week rows, which is what the week-header colours in the
			// colour table are for; this stub never draws it.
			CalendarDay[] days = Calendar.Days;
			if (days == null || days.Length == 0) return;
			Rectangle area = Calendar.ClientRectangle;
			int dayWidth = Math.Max(1, (area.Width - TimeScaleWidth) / days.Length);
			int scale = (int)Calendar.TimeScale;
			int count = 24 * 60 / scale;
			foreach (CalendarDay day in days)
			{
				int x = TimeScaleWidth + day.Index * dayWidth;
				day.Bounds = new Rectangle(x, 0, dayWidth, area.Height);
				day.HeaderBounds = new Rectangle(x, 0, dayWidth, DayHeaderHeight);
				day.TopBounds = new Rectangle(x, DayHeaderHeight, dayWidth, DayTopHeight);
				day.BodyBounds = new Rectangle(x, DayHeaderHeight + DayTopHeight, dayWidth, Math.Max(0, area.Height - DayHeaderHeight - DayTopHeight));
				if (day.TimeUnits.Length != count || (count > 1 && day.TimeUnits[1].Date != day.Date.AddMinutes(scale)))
				{
					day.TimeUnits = new CalendarTimeScaleUnit[count];
					for (int i = 0; i < count; i++)
					{
						day.TimeUnits[i] = new CalendarTimeScaleUnit(Calendar, day, i);
					}
				}
				foreach (CalendarTimeScaleUnit unit in day.TimeUnits)
				{
					unit.Bounds = new Rectangle(x, day.BodyBounds.Top + (unit.Index + Calendar.TimeUnitsOffset) * TimeScaleUnitHeight, dayWidth, TimeScaleUnitHeight);
					unit.Highlighted = Calendar.IsHighlighted(unit.Date);
				}
			}
			PerformItemsLayout();
		}

		/// <summary>Places each item in its day by start and end time; overlapping items share the width.</summary>
		public void PerformItemsLayout()
		{
			CalendarDay[] days = Calendar.Days;
			if (days == null) return;
			double pixelsPerMinute = (double)TimeScaleUnitHeight / (int)Calendar.TimeScale;
			foreach (CalendarDay day in days)
			{
				// Each item is placed only in the day it starts on, and its bottom is capped at
				// that day's midnight, so an item that runs past midnight is cut off at the end of
				// its first day. The library behaves differently: it draws items that span more
				// than one day in the top strip of the days instead of in the time columns.
				List<CalendarItem> items = Calendar.Items.Where(i => i.StartDate.Date == day.Date).OrderBy(i => i.StartDate).ThenByDescending(i => i.EndDate).ToList();
				int top = day.BodyBounds.Top + Calendar.TimeUnitsOffset * TimeScaleUnitHeight;
				int index = 0;
				while (index < items.Count)
				{
					// a cluster: items that overlap each other in a chain, each in the first free column
					List<CalendarItem> cluster = new List<CalendarItem>();
					List<DateTime> columnEnds = new List<DateTime>();
					Dictionary<CalendarItem, int> columns = new Dictionary<CalendarItem, int>();
					DateTime clusterEnd = items[index].EndDate;
					while (index < items.Count && (cluster.Count == 0 || items[index].StartDate < clusterEnd))
					{
						CalendarItem item = items[index++];
						int column = columnEnds.FindIndex(end => end <= item.StartDate);
						if (column < 0)
						{
							column = columnEnds.Count;
							columnEnds.Add(item.EndDate);
						}
						else
						{
							columnEnds[column] = item.EndDate;
						}
						columns[item] = column;
						cluster.Add(item);
						if (item.EndDate > clusterEnd) clusterEnd = item.EndDate;
					}
					int width = Math.Max(1, (day.BodyBounds.Width - 8) / columnEnds.Count);
					foreach (CalendarItem item in cluster)
					{
						int y1 = top + (int)(item.StartDate.TimeOfDay.TotalMinutes * pixelsPerMinute);
						int y2 = top + (int)(Math.Min(item.EndDate <= item.StartDate ? 0 : (item.EndDate - day.Date).TotalMinutes, 24 * 60) * pixelsPerMinute);
						item.Bounds = new Rectangle(day.BodyBounds.Left + 2 + columns[item] * width, y1, width - 2, Math.Max(y2 - y1, 6));
					}
				}
			}
		}

		internal void Draw(CalendarRendererEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(Colors.Background);
			if (Calendar.Days.Length == 0) return;
			Rectangle body = Rectangle.FromLTRB(0, Calendar.Days[0].BodyBounds.Top, Calendar.ClientSize.Width, Calendar.ClientSize.Height);

			// time scale: hours in full, other units by their minutes
			g.SetClip(new Rectangle(0, body.Top, TimeScaleWidth, body.Height));
			using (Pen line = new Pen(Colors.TimeScaleLine))
			using (Font small = new Font(Calendar.Font.FontFamily, Calendar.Font.Size * 0.8f))
			{
				foreach (CalendarTimeScaleUnit unit in Calendar.Days[0].TimeUnits)
				{
					Rectangle r = new Rectangle(0, unit.Bounds.Top, TimeScaleWidth - 4, unit.Bounds.Height);
					if (r.Bottom < body.Top || r.Top > body.Bottom) continue;
					if (unit.Minutes == 0)
					{
						g.DrawLine(line, 4, r.Top, TimeScaleWidth, r.Top);
						TextRenderer.DrawText(g, unit.Hours.ToString("00") + ":00", Calendar.Font, r, Colors.TimeScaleHours, TextFormatFlags.Right | TextFormatFlags.Top);
					}
					else if (TimeScaleUnitHeight >= 14)
					{
						TextRenderer.DrawText(g, unit.Minutes.ToString("00"), small, r, Colors.TimeScaleMinutes, TextFormatFlags.Right | TextFormatFlags.Top);
					}
				}
			}
			g.ResetClip();

			foreach (CalendarDay day in Calendar.Days)
			{
				g.SetClip(day.Bounds);
				OnDrawDay(new CalendarRendererDayEventArgs(e, day));
				g.ResetClip();
			}

			g.SetClip(Rectangle.FromLTRB(TimeScaleWidth, body.Top, body.Right, body.Bottom));
			foreach (CalendarItem item in Calendar.Items)
			{
				OnDrawItem(g, item);
			}
			g.ResetClip();
		}

		public virtual void OnDrawDay(CalendarRendererDayEventArgs e)
		{
			OnDrawDayHeaderBackground(e);
			OnDrawDayHeaderText(new CalendarRendererBoxEventArgs(e, e.Day.HeaderBounds, e.Day.Date.ToString("ddd d MMM"), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter), e.Day.Date);
			OnDrawDayTimeUnits(e);
			OnDrawDayTop(e);
			OnDrawDayBorder(e);
		}

		protected void OnDrawDayHeaderBackground(CalendarRendererDayEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(Colors.DayHeaderBackground))
			{
				e.Graphics.FillRectangle(brush, e.Day.HeaderBounds);
			}
		}

		protected void OnDrawDayHeaderText(CalendarRendererBoxEventArgs e, DateTime date)
		{
			Color color = date.Date == DateTime.Today ? Colors.DayHeaderTodayText : Colors.DayHeaderSecondaryText;
			Rectangle bounds = Rectangle.Inflate(e.Bounds, -4, 0);
			TextRenderer.DrawText(e.Graphics, e.Text, e.Font ?? Calendar.Font, bounds, color, e.Format | TextFormatFlags.EndEllipsis);
		}

		protected void OnDrawDayTimeUnits(CalendarRendererDayEventArgs e)
		{
			Graphics g = e.Graphics;
			Region clip = g.Clip;
			g.SetClip(e.Day.BodyBounds, CombineMode.Intersect);
			using (SolidBrush normal = new SolidBrush(Colors.TimeUnitBackground))
			using (SolidBrush highlighted = new SolidBrush(Colors.TimeUnitHighlightedBackground))
			using (SolidBrush selected = new SolidBrush(Colors.TimeUnitSelectedBackground))
			using (Pen light = new Pen(Colors.TimeUnitBorderLight))
			using (Pen dark = new Pen(Colors.TimeUnitBorderDark))
			{
				foreach (CalendarTimeScaleUnit unit in e.Day.TimeUnits)
				{
					Rectangle r = unit.Bounds;
					if (r.Bottom < e.Day.BodyBounds.Top || r.Top > e.Day.BodyBounds.Bottom) continue;
					g.FillRectangle(Calendar.IsSelected(unit) ? selected : unit.Highlighted ? highlighted : normal, r);
					g.DrawLine(unit.Minutes == 0 ? dark : light, r.Left, r.Top, r.Right, r.Top);
				}
			}
			g.Clip = clip;
		}

		protected void OnDrawDayTop(CalendarRendererDayEventArgs e)
		{
			bool selected = Calendar.IsSelected(e.Day);
			Color back = selected ? Colors.DayTopSelectedBackground : e.Day.Date == DateTime.Today ? Colors.TodayTopBackground : Colors.DayTopBackground;
			using (SolidBrush brush = new SolidBrush(back))
			using (Pen pen = new Pen(selected ? Colors.DayTopSelectedBorder : Colors.DayTopBorder))
			{
				e.Graphics.FillRectangle(brush, e.Day.TopBounds);
				e.Graphics.DrawLine(pen, e.Day.TopBounds.Left, e.Day.TopBounds.Bottom - 1, e.Day.TopBounds.Right, e.Day.TopBounds.Bottom - 1);
			}
		}

		protected void OnDrawDayBorder(CalendarRendererDayEventArgs e)
		{
			using (Pen pen = new Pen(e.Day.Date == DateTime.Today ? Colors.TodayBorder : Colors.DayBorder))
			{
				Rectangle r = e.Day.Bounds;
				e.Graphics.DrawRectangle(pen, r.Left, r.Top, r.Width - 1, r.Height - 1);
			}
		}

		private void OnDrawItem(Graphics g, CalendarItem item)
		{
			Rectangle r = item.Bounds;
			if (r.Width <= 0) return;
			bool selected = Calendar.IsSelected(item);
			using (SolidBrush back = new SolidBrush(item.BackColor.IsEmpty ? Colors.ItemBackground : item.BackColor))
			{
				g.FillRectangle(back, r);
			}
			if (!item.PatternColor.IsEmpty)
			{
				using (HatchBrush hatch = new HatchBrush(item.Pattern, item.PatternColor, Color.Transparent))
				{
					g.FillRectangle(hatch, r);
				}
			}
			using (Pen border = new Pen(selected ? Colors.ItemSelectedBorder : Colors.ItemBorder, selected ? 2 : 1))
			{
				g.DrawRectangle(border, r.Left, r.Top, r.Width - 1, r.Height - 1);
			}
			Rectangle text = Rectangle.Inflate(r, -3, -2);
			if (item.Image != null)
			{
				int x = item.ImageAlign == ItemImageAligns.Right ? r.Right - item.Image.Width - 2 : r.Left + 2;
				g.DrawImage(item.Image, x, r.Top + 2, item.Image.Width, item.Image.Height);
				text.Width -= item.Image.Width + 2;
				if (item.ImageAlign == ItemImageAligns.Left) text.X += item.Image.Width + 2;
			}
			TextRenderer.DrawText(g, item.Subject ?? "", Calendar.Font, text, selected ? Colors.ItemSelectedText : Colors.ItemText, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
		}
	}

	public class CalendarSystemRenderer : CalendarRenderer
	{
		public CalendarColorTable ColorTable => Colors;

		public CalendarSystemRenderer(Calendar calendar) : base(calendar)
		{
		}
	}
}
