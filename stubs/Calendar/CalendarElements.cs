// Stand-in for the outside calendar control library (namespace System.Windows.Forms.Calendar) that the
// agenda was built on: its elements, enums and event arguments, with only the members the agenda calls.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.Calendar
{
	/// <summary>Minutes per time unit: the values are the minutes.</summary>
	public enum TimeScales
	{
		FiveMinutes = 5,
		SixMinutes = 6,
		TenMinutes = 10,
		FifteenMinutes = 15,
		ThirtyMinutes = 30,
		SixtyMinutes = 60
	}

	/// <summary>Week: a 7-day view; DayForDay: any other span of days.</summary>
	public enum DaysModes
	{
		DayForDay,
		Week
	}

	public enum RendererModes
	{
		System
	}

	public enum ItemImageAligns
	{
		Left,
		Right
	}

	public interface ICalendarSelectableElement
	{
		DateTime Date { get; }
	}

	public abstract class CalendarSelectableElement : ICalendarSelectableElement
	{
		public Calendar Calendar { get; }
		public abstract DateTime Date { get; }
		internal Rectangle Bounds { get; set; }

		protected CalendarSelectableElement(Calendar calendar)
		{
			Calendar = calendar;
		}
	}

	public class CalendarDay : CalendarSelectableElement
	{
		private readonly DateTime date;
		public int Index { get; }
		public override DateTime Date => date;
		public Rectangle HeaderBounds { get; internal set; }
		internal Rectangle TopBounds { get; set; }
		public Rectangle BodyBounds { get; internal set; }
		public CalendarTimeScaleUnit[] TimeUnits { get; internal set; }

		internal CalendarDay(Calendar calendar, DateTime date, int index) : base(calendar)
		{
			this.date = date.Date;
			Index = index;
			TimeUnits = new CalendarTimeScaleUnit[0];
		}
	}

	public class CalendarTimeScaleUnit : CalendarSelectableElement
	{
		public CalendarDay Day { get; }
		internal int Index { get; }
		public override DateTime Date => Day.Date.AddMinutes(Index * (int)Calendar.TimeScale);
		public int Hours => Date.Hour;
		public int Minutes => Date.Minute;
		public TimeSpan Duration => new TimeSpan(0, (int)Calendar.TimeScale, 0);
		internal bool Highlighted { get; set; }

		internal CalendarTimeScaleUnit(Calendar calendar, CalendarDay day, int index) : base(calendar)
		{
			Day = day;
			Index = index;
		}
	}

	public class CalendarItem : CalendarSelectableElement
	{
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public override DateTime Date => StartDate;
		public TimeSpan Duration => EndDate - StartDate;
		public object Tag { get; set; }
		public string Subject { get; set; }
		public Color BackColor { get; set; }
		public HatchStyle Pattern { get; set; }
		public Color PatternColor { get; set; }
		public Image Image { get; set; }
		public ItemImageAligns ImageAlign { get; set; }

		public CalendarItem(Calendar calendar) : base(calendar)
		{
		}
	}

	/// <summary>Working hours of one weekday, drawn in the highlighted colour.</summary>
	public class CalendarHighlightRange
	{
		public DayOfWeek DayOfWeek { get; set; }
		public TimeSpan StartTime { get; set; }
		public TimeSpan EndTime { get; set; }
	}

	public class CalendarLoadEventArgs : EventArgs
	{
		public Calendar Calendar { get; }
		public DateTime DateStart { get; }
		public DateTime DateEnd { get; }

		public CalendarLoadEventArgs(Calendar calendar, DateTime dateStart, DateTime dateEnd)
		{
			Calendar = calendar;
			DateStart = dateStart;
			DateEnd = dateEnd;
		}
	}

	public class CalendarItemEventArgs : EventArgs
	{
		public CalendarItem Item { get; }

		public CalendarItemEventArgs(CalendarItem item)
		{
			Item = item;
		}
	}

	public class CalendarItemCancelEventArgs : CancelEventArgs
	{
		public CalendarItem Item { get; }

		public CalendarItemCancelEventArgs(CalendarItem item)
		{
			Item = item;
		}
	}

	public class CalendarRendererEventArgs : EventArgs
	{
		public Calendar Calendar { get; }
		public Graphics Graphics { get; }

		public CalendarRendererEventArgs(Calendar calendar, Graphics graphics)
		{
			Calendar = calendar;
			Graphics = graphics;
		}
	}

	public class CalendarRendererDayEventArgs : CalendarRendererEventArgs
	{
		public CalendarDay Day { get; }

		public CalendarRendererDayEventArgs(CalendarRendererEventArgs original, CalendarDay day) : base(original.Calendar, original.Graphics)
		{
			Day = day;
		}
	}

	public class CalendarRendererBoxEventArgs : CalendarRendererEventArgs
	{
		public Rectangle Bounds { get; }
		public string Text { get; set; }
		public TextFormatFlags Format { get; }
		public Font Font { get; set; }

		public Size TextSize => TextRenderer.MeasureText(Graphics, Text, Font ?? Calendar.Font, Bounds.Size, Format);

		public CalendarRendererBoxEventArgs(CalendarRendererEventArgs original, Rectangle bounds, string text, TextFormatFlags format) : base(original.Calendar, original.Graphics)
		{
			Bounds = bounds;
			Text = text;
			Format = format;
		}
	}
}
