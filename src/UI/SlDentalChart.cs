/*
 * Lays out and paints a chart of 32 slots arranged as four groups of eight around a center cross.
 * All 52 element objects are created once and kept in a dictionary by number. Mode fills the 32
 * display slots through a lookup table, and OnLayout then sizes and places the filled slots.
 * Painting, hit testing and hover read only the slot array, while Clear and GetElement reach every
 * element, shown or not. A click on an element is raised as ElementMouseClick instead of
 * MouseClick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dalritor.UI
{
	public class SlDentalChart : SlDentalChartElementHost
	{
		/// <summary>
		/// Every number used by either slot table appears here, so the table lookups in Mode and
		/// the constructor always find their element.
		/// </summary>
		private static int[] elementNumbers =
		{
			11, 12, 13, 14, 15, 16, 17, 18,
			21, 22, 23, 24, 25, 26, 27, 28,
			31, 32, 33, 34, 35, 36, 37, 38,
			41, 42, 43, 44, 45, 46, 47, 48,
			51, 52, 53, 54, 55,
			61, 62, 63, 64, 65,
			71, 72, 73, 74, 75,
			81, 82, 83, 84, 85
		};
		/// <summary>
		/// Maps each of the 32 slots to an element number, where 0 leaves the slot empty. Slots 0-7
		/// and 8-15 form the upper row left and right of center, and 16-23 and 24-31 form the lower
		/// row. This table fills 20 slots, five on each side of the center line.
		/// </summary>
		private static int[] primaryElements =
		{
			0, 0, 0, 55, 54, 53, 52, 51,
			61, 62, 63, 64, 65, 0, 0, 0,
			0, 0, 0, 85, 84, 83, 82, 81,
			71, 72, 73, 74, 75, 0, 0, 0
		};
		private static int[] permanentElements =
		{
			18, 17, 16, 15, 14, 13, 12, 11,
			21, 22, 23, 24, 25, 26, 27, 28,
			48, 47, 46, 45, 44, 43, 42, 41,
			31, 32, 33, 34, 35, 36, 37, 38
		};

		private SlDentalChartElement[] currentElements = new SlDentalChartElement[32];

		private SlDentalChartMode chartMode;
		private Dictionary<Int32, SlDentalChartElement> elements;

		private int borderx;
		private int bordery;
		private int borderw;
		private int borderh;

		private SlDentalChartElement hoverElement;

		public SlDentalChartMode Mode
		{
			get { return chartMode; }
			set
			{
				// Returns early for an unchanged mode, so the slot rebuild and relayout happen
				// only on a real change.
				if (chartMode == value)
					return;
				chartMode = value;

				if (chartMode == SlDentalChartMode.Permanent)
				{
					for (int i = 0; i < 32; i++)
					{
						int n = permanentElements[i];
						if (n > 0)
						{
							currentElements[i] = elements[n];
						}
						else
						{
							currentElements[i] = null;
						}
					}
				}
				else
				{
					for (int i = 0; i < 32; i++)
					{
						int n = primaryElements[i];
						if (n > 0)
						{
							currentElements[i] = elements[n];
						}
						else
						{
							currentElements[i] = null;
						}
					}
				}

				// Relayout places the newly shown elements before they are painted or hit-tested.
				PerformLayout();
				Invalidate();
			}
		}

		public SlDentalChart()
		{
			this.elements = new Dictionary<Int32, SlDentalChartElement>();

			for (int i = 0; i < elementNumbers.Length; i++)
			{
				elements.Add(elementNumbers[i], new SlDentalChartElement(this, elementNumbers[i]));
			}

			for (int i = 0; i < 32; i++)
			{
				var n = permanentElements[i];
				if (n > 0)
				{
					currentElements[i] = elements[n];
				}
				else
				{
					currentElements[i] = null;
				}
			}
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>
		/// Takes a slot index from 0 to 31, not an element number, and returns null for an empty
		/// slot; GetElement looks elements up by number.
		/// </summary>
		public SlDentalChartElement Element(Int32 number)
		{
			return currentElements[number];
		}

		public void InvalidateElement(SlDentalChartElement element)
		{
			if (element != null)
				Invalidate(element.Bounds);
		}

		public void Clear()
		{
			// Clears all 52 elements, including those the current mode does not show.
			foreach (var kv in elements)
				kv.Value.Clear();
			Invalidate();
		}

		public SlDentalChartElement GetElement(Int32 element)
		{
			SlDentalChartElement el;
			if (elements.TryGetValue(element, out el))
			{
				return el;
			}

			return null;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			// The unit size is the largest that fits 16 columns of 4 units across and 2 rows of 6
			// units down, so every slot keeps a 4:6 ratio. For example, at 830x400 the width gives
			// 50/4=12 and the height gives 165/6=27, so the unit is 12 and each slot is 48x72.
			int elementWidth = (ClientSize.Width - 10 - 16 - 4) / (8 * 2);
			int elementHeight = (ClientSize.Height - 10 - 30 - 30) / 2;
			int temph = elementWidth / 4;
			int tempw = elementHeight / 6;
			int elementSize = temph < tempw ? temph : tempw;
			elementWidth = elementSize * 4;
			elementHeight = elementSize * 6;

			int posx = ClientSize.Width / 2;
			int posy = ClientSize.Height / 2;

			borderw = elementWidth * 16 + 4 + 4 + 8 + 4;
			borderh = elementHeight * 2 + 30 + 30;
			borderx = ClientSize.Width / 2 - (borderw / 2);
			bordery = ClientSize.Height / 2 - (borderh / 2);

			// Left-half slots end 8 pixels before the center line, and right-half slots start 9
			// pixels after it. For example, with center x 415 and slot width 48, slot 7 spans
			// 363..407 and slot 8 starts at 424. Each rectangle is 4 pixels smaller than its cell
			// to leave a gap.
			for (int i = 0; i < 8; i++)
			{
				if (currentElements[0 + i] != null)
				{
					currentElements[0 + i].SetBounds(new Rectangle(posx - (((8 - i) * elementWidth) + 4), posy - (elementHeight + 4 + 20), elementWidth - 4, elementHeight - 4));
				}
			}
			for (int i = 0; i < 8; i++)
			{
				if (currentElements[8 + i] != null)
				{
					currentElements[8 + i].SetBounds(new Rectangle(posx + ((i * elementWidth) + 9), posy - (elementHeight + 4 + 20), elementWidth - 4, elementHeight - 4));
				}
			}
			for (int i = 0; i < 8; i++)
			{
				if (currentElements[16 + i] != null)
				{
					currentElements[16 + i].SetBounds(new Rectangle(posx - (((8 - i) * elementWidth) + 4), posy + 4 + 20, elementWidth - 4, elementHeight - 4));
				}
			}
			for (int i = 0; i < 8; i++)
			{
				if (currentElements[24 + i] != null)
				{
					currentElements[24 + i].SetBounds(new Rectangle(posx + ((i * elementWidth) + 9), posy + 4 + 20, elementWidth - 4, elementHeight - 4));
				}
			}
		}

		/// <summary>
		/// Returns the first filled slot whose last laid-out bounds contain the point, or null if
		/// none does.
		/// </summary>
		public SlDentalChartElement HitTest(int x, int y)
		{
			foreach (var el in currentElements)
			{
				if (el != null)
				{
					if (el.Bounds.Contains(x, y))
						return el;
				}
			}
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			var hit = this.HitTest(e.X, e.Y);
			// Repaints the whole control only when the hovered element changes, since the
			// highlight extends 2 pixels beyond the element's bounds.
			if (hit != this.hoverElement)
			{
				this.hoverElement = hit;
				this.Invalidate();
			}
		}

		protected virtual void OnElementMouseClick(SlDentalChartMouseEventArgs e)
		{
			if (ElementMouseClick != null)
				ElementMouseClick(this, e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			// A hit raises ElementMouseClick instead of MouseClick; the base handler, and with it
			// the MouseClick event, runs only for clicks outside every element.
			var h = this.HitTest(e.X, e.Y);
			if (h != null)
			{
				this.OnElementMouseClick(new SlDentalChartMouseEventArgs(h, e));
			}
			else
			{
				base.OnMouseClick(e);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (hoverElement != null)
			{
				hoverElement = null;
				Invalidate();
			}
		}

		#region Paint

		void DrawEndo(Graphics g, SlDentalChartElement element)
		{
			// Draws one 2-pixel line per canal across the element's width, starting 4 pixels
			// outside the element on the side away from the center and stepping 4 pixels further
			// out each time. For example, an upper element with top 104 and 3 canals gets lines at
			// y=100, 96 and 92.
			if (element.Endo.State == SlDentalChartElementEndoState.None)
			{
				return;
			}
			int ex = element.Bounds.X;
			int ey = element.IsUpper ? element.Bounds.Top - 4 : element.Bounds.Bottom + 4;

			int ot = element.IsUpper ? -4 : 4;

			// Filed draws blue, Filled draws green, and any other non-None state draws red.
			Color endoFillColor = Color.Red;
			switch (element.Endo.State)
			{
				case SlDentalChartElementEndoState.Filed:
					endoFillColor = Color.Blue;
					break;

				case SlDentalChartElementEndoState.Filled:
					endoFillColor = Color.Green;
					break;

				default:
					break;
			}

			Pen p = new Pen(endoFillColor, 2);
			try
			{
				for (int j = 0; j < element.Endo.Canals; j++)
				{
					g.DrawLine(p, new Point(ex, ey), new Point(ex + element.Bounds.Width, ey));
					ey += ot;
				}
			}
			finally
			{
				if (p != null) ((System.IDisposable)p).Dispose();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int ex;
			int ey;

			// The hover highlight is filled before the elements, so they are drawn over it.
			if (hoverElement != null)
			{
				var r = hoverElement.Bounds;
				r.Inflate(2, 2);
				e.Graphics.FillRectangle(SystemBrushes.Highlight, r);
			}

			for (int i = 0; i < 32; i++)
			{
				if (currentElements[i] != null)
				{
					// Paint the element.
					currentElements[i].Draw(e.Graphics);

					// Paint the numbers around the element.
					Rectangle r = currentElements[i].Bounds;
					// Upper numbers go in a 20-pixel band below their element and lower numbers
					// above it, so both face the center line.
					if (!currentElements[i].IsHidden)
						TextRenderer.DrawText(e.Graphics, currentElements[i].Number.ToString(), Font, new Rectangle(r.Left, (currentElements[i].IsUpper ? (r.Bottom) : (r.Top - 20)), r.Width, 20), Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

					DrawEndo(e.Graphics, currentElements[i]);
				}
			}

			ex = ClientSize.Width / 2;
			ey = ClientSize.Height / 2;
			// The cross is drawn after the elements, inset 10 pixels from each edge.
			e.Graphics.DrawLine(Pens.LightGray, ex, 10, ex, ClientSize.Height - 11);
			e.Graphics.DrawLine(Pens.LightGray, 10, ey, ClientSize.Width - 11, ey);

			ControlPaint.DrawVisualStyleBorder(e.Graphics, new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1));
		}

		#endregion

		/// <summary>
		/// Raised with the clicked element and the original mouse arguments.
		/// </summary>
		public event EventHandler<SlDentalChartMouseEventArgs> ElementMouseClick;
	}
}
