// Stand-in for the outside calendar control (System.Windows.Forms.Calendar.Calendar) used by the agenda:
// a day/time-unit grid over a view range that draws its items, hit-tests, selects time units and raises
// LoadItems, ItemCreating, ItemDeleting, ItemDoubleClick and ItemSelected.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.Calendar
{
	public class CalendarItemCollection : IEnumerable<CalendarItem>
	{
		private readonly Calendar calendar;
		private readonly List<CalendarItem> items = new List<CalendarItem>();

		internal CalendarItemCollection(Calendar calendar)
		{
			this.calendar = calendar;
		}

		public void Add(CalendarItem item)
		{
			items.Add(item);
			calendar.Renderer.PerformItemsLayout();
			calendar.Invalidate();
		}

		public void Remove(CalendarItem item)
		{
			items.Remove(item);
			calendar.Renderer.PerformItemsLayout();
			calendar.Invalidate();
		}

		internal void Clear()
		{
			items.Clear();
		}

		public IEnumerator<CalendarItem> GetEnumerator()
		{
			return items.ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class Calendar : Control
	{
		private CalendarRenderer renderer;
		private TimeScales timeScale = TimeScales.ThirtyMinutes;
		private int timeUnitsOffset;
		private DateTime viewStart;
		private DateTime viewEnd;
		private CalendarItem selectedItem;
		private bool selecting;

		public event EventHandler<CalendarLoadEventArgs> LoadItems;
		public event EventHandler<CalendarItemCancelEventArgs> ItemCreating;
		public event EventHandler<CalendarItemCancelEventArgs> ItemDeleting;
		public event EventHandler<CalendarItemEventArgs> ItemDoubleClick;
		public event EventHandler<CalendarItemEventArgs> ItemSelected;

		public Calendar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			Items = new CalendarItemCollection(this);
			HighlightRanges = new CalendarHighlightRange[0];
			renderer = new CalendarSystemRenderer(this);
			SetViewRange(DateTime.Today, DateTime.Today.AddDays(6));
		}

		public CalendarRenderer Renderer
		{
			get { return renderer; }
			set { renderer = value; renderer.PerformLayout(); Invalidate(); }
		}

		public RendererModes RendererMode { get; set; }
		public DaysModes DaysMode => Days.Length == 7 ? DaysModes.Week : DaysModes.DayForDay;
		public TimeSpan DefaultStartTime { get; set; } = new TimeSpan(8, 0, 0);
		public DayOfWeek FirstDayOfWeek { get; set; }
		public bool AllowItemEdit { get; set; }
		public CalendarHighlightRange[] HighlightRanges { get; set; }
		public CalendarDay[] Days { get; private set; }
		public CalendarItemCollection Items { get; }
		public ICalendarSelectableElement SelectedElementStart { get; private set; }
		public ICalendarSelectableElement SelectedElementEnd { get; private set; }

		public TimeScales TimeScale
		{
			get { return timeScale; }
			set { timeScale = value; renderer.PerformLayout(); TimeUnitsOffset = timeUnitsOffset; }
		}

		/// <summary>Scroll position as a negative count of time units hidden above the view.</summary>
		public int TimeUnitsOffset
		{
			get { return timeUnitsOffset; }
			set
			{
				int visible = Days.Length > 0 ? Days[0].BodyBounds.Height / renderer.TimeScaleUnitHeight : 0;
				int units = Days.Length > 0 ? Days[0].TimeUnits.Length : 0;
				timeUnitsOffset = Math.Min(0, Math.Max(value, visible - units));
				renderer.PerformLayout();
				Invalidate();
			}
		}

		/// <summary>Shows the days from start to end (inclusive) and asks the host for their items.</summary>
		public void SetViewRange(DateTime dateStart, DateTime dateEnd)
		{
			viewStart = dateStart.Date;
			viewEnd = dateEnd.Date < viewStart ? viewStart : dateEnd.Date;
			int count = (int)(viewEnd - viewStart).TotalDays + 1;
			Days = new CalendarDay[count];
			for (int i = 0; i < count; i++)
			{
				Days[i] = new CalendarDay(this, viewStart.AddDays(i), i);
			}
			selectedItem = null;
			SelectedElementStart = SelectedElementEnd = null;
			Items.Clear();
			renderer?.PerformLayout();
			LoadItems?.Invoke(this, new CalendarLoadEventArgs(this, viewStart, viewEnd));
			Invalidate();
		}

		public void Invalidate(CalendarItem item)
		{
			renderer.PerformItemsLayout();
			Invalidate();
		}

		public ICalendarSelectableElement HitTest(Point p)
		{
			return HitTest(p, false);
		}

		/// <summary>The item under the point (unless ignoreItems), else the time unit, else the day.</summary>
		public ICalendarSelectableElement HitTest(Point p, bool ignoreItems)
		{
			if (!ignoreItems)
			{
				CalendarItem hit = null;
				foreach (CalendarItem item in Items)
				{
					if (item.Bounds.Contains(p)) hit = item;
				}
				if (hit != null) return hit;
			}
			foreach (CalendarDay day in Days)
			{
				if (day.BodyBounds.Contains(p))
				{
					foreach (CalendarTimeScaleUnit unit in day.TimeUnits)
					{
						if (unit.Bounds.Contains(p)) return unit;
					}
				}
				if (day.Bounds.Contains(p)) return day;
			}
			return null;
		}

		internal bool IsSelected(CalendarSelectableElement element)
		{
			if (element is CalendarItem) return element == selectedItem;
			if (SelectedElementStart == null || SelectedElementEnd == null) return false;
			DateTime a = SelectedElementStart.Date, b = SelectedElementEnd.Date;
			if (b < a) { DateTime t = a; a = b; b = t; }
			if (element is CalendarTimeScaleUnit unit)
				return SelectedElementStart is CalendarTimeScaleUnit && unit.Date >= a && unit.Date <= b;
			return SelectedElementStart is CalendarDay && element.Date >= a.Date && element.Date <= b.Date;
		}

		internal bool IsHighlighted(DateTime time)
		{
			foreach (CalendarHighlightRange range in HighlightRanges)
			{
				if (range.DayOfWeek == time.DayOfWeek && time.TimeOfDay >= range.StartTime && time.TimeOfDay < range.EndTime) return true;
			}
			return false;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			renderer.PerformLayout();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			renderer.Draw(new CalendarRendererEventArgs(this, e.Graphics));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			ICalendarSelectableElement element = HitTest(e.Location);
			if (element is CalendarItem item)
			{
				if (item != selectedItem)
				{
					selectedItem = item;
					SelectedElementStart = SelectedElementEnd = item;
					Invalidate();
					ItemSelected?.Invoke(this, new CalendarItemEventArgs(item));
				}
			}
			else if (element != null && (e.Button == MouseButtons.Left || !IsSelected((CalendarSelectableElement)element)))
			{
				selectedItem = null;
				SelectedElementStart = SelectedElementEnd = element;
				selecting = e.Button == MouseButtons.Left;
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (selecting)
			{
				ICalendarSelectableElement element = HitTest(e.Location, true);
				if (element != null && element.GetType() == SelectedElementStart.GetType() && element != SelectedElementEnd)
				{
					SelectedElementEnd = element;
					Invalidate();
				}
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			selecting = false;
			// A drag upwards leaves start after end: put them in order before the host reads them.
			if (SelectedElementStart != null && SelectedElementEnd != null && SelectedElementEnd.Date < SelectedElementStart.Date)
			{
				ICalendarSelectableElement t = SelectedElementStart;
				SelectedElementStart = SelectedElementEnd;
				SelectedElementEnd = t;
			}
			base.OnMouseUp(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			ICalendarSelectableElement element = HitTest(e.Location);
			if (element is CalendarItem item)
			{
				ItemDoubleClick?.Invoke(this, new CalendarItemEventArgs(item));
			}
			else if (element != null && SelectedElementStart != null && SelectedElementEnd != null)
			{
				// A double click on the selection asks the host to create an item over it; a selected
				// day gives a whole-day item.
				CalendarItem created = new CalendarItem(this) { StartDate = SelectedElementStart.Date };
				created.EndDate = SelectedElementEnd is CalendarTimeScaleUnit end ? end.Date.Add(end.Duration) : SelectedElementEnd.Date.Date.AddDays(1);
				CalendarItemCancelEventArgs args = new CalendarItemCancelEventArgs(created);
				ItemCreating?.Invoke(this, args);
				if (!args.Cancel) Items.Add(created);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Delete && selectedItem != null)
			{
				CalendarItemCancelEventArgs args = new CalendarItemCancelEventArgs(selectedItem);
				ItemDeleting?.Invoke(this, args);
				if (!args.Cancel)
				{
					Items.Remove(args.Item);
					selectedItem = null;
				}
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			TimeUnitsOffset += e.Delta > 0 ? 3 : -3;
		}
	}
}
