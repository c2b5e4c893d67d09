/*
 * Shows one tooth as a chart element chosen by number and lets left clicks toggle its surfaces
 * between white and the current marking colour. It summarises the marked surfaces as a count, as
 * combined type flags and as a letter code. Setting Element builds the chart element, OnLayout
 * hands it the client rectangle, and OnPaint lets it draw before adding the side labels.
 * SurfacesChanged fires after a new element is built or a surface is toggled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor.UI
{
	public class SlDentalElement : SlDentalChartElementHost
	{
		private SlDentalChartElement element;

		public int Element
		{
			get
			{
				if (this.element == null)
				{
					return 0;
				}
				return this.element.Number;
			}
			set
			{
				// Setting the same number keeps the current element and its colours. A different
				// number builds a fresh element, so any earlier marks are dropped.
				if (this.element == null || this.element.Number != value)
				{
					this.element = new SlDentalChartElement(this, value);
					SurfacesChanged?.Invoke(this, EventArgs.Empty);
					PerformLayout();
					Invalidate();
				}
			}
		}
		public int Surfaces
		{
			get
			{
				int count = 0;
				if (this.element != null)
				{
					foreach (SlDentalChartElementSurface surface in this.element.GetSurfaces())
					{
						// Counts only surfaces in the current marking colour; surfaces in any
						// other non-white colour are left out.
						if (surface.Color == this.color)
						{
							count++;
						}
					}
				}
				return count;
			}
		}
		public string SurfaceColors
		{
			get
			{
				if (this.element == null)
				{
					return "";
				}
				return this.element.Colors;
			}
		}
		public SlDentalChartSurfaceType SurfaceTypes
		{
			get
			{
				SlDentalChartSurfaceType sst = SlDentalChartSurfaceType.Undefined;
				if (this.element != null)
				{
					foreach (SlDentalChartElementSurface surface in this.element.GetSurfaces())
					{
						// Unlike Surfaces, every non-white surface adds its Type here, whatever
						// its colour.
						if (surface.Color != Color.White)
						{
							sst |= surface.Type;
						}
					}
				}
				return sst;
			}
		}
		public string SurfaceCode
		{
			get
			{
				// The letters follow a fixed order, whatever order the surfaces were clicked in.
				// With buccal and mesial surfaces marked the result is BM, and a lingual surface
				// adds the two letters LI.
				SlDentalChartSurfaceType sst = this.SurfaceTypes;
				string result = "";
				if ((sst & SlDentalChartSurfaceType.Buccal) == SlDentalChartSurfaceType.Buccal)
				{
					result += "B";
				}
				if ((sst & SlDentalChartSurfaceType.Distal) == SlDentalChartSurfaceType.Distal)
				{
					result += "D";
				}
				if ((sst & SlDentalChartSurfaceType.Lingual) == SlDentalChartSurfaceType.Lingual)
				{
					result += "LI";
				}
				if ((sst & SlDentalChartSurfaceType.Mesial) == SlDentalChartSurfaceType.Mesial)
				{
					result += "M";
				}
				if ((sst & SlDentalChartSurfaceType.Oclusal) == SlDentalChartSurfaceType.Oclusal)
				{
					result += "O";
				}
				if ((sst & SlDentalChartSurfaceType.Palatinal) == SlDentalChartSurfaceType.Palatinal)
				{
					result += "P";
				}
				return result;
			}
		}
		public Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				// With no element loaded, the new colour is not stored. Otherwise only surfaces in
				// the old marking colour are recoloured, so marked surfaces follow the new colour
				// and white ones stay white.
				if (this.element == null || this.color == value)
				{
					return;
				}
				foreach (SlDentalChartElementSurface surface in this.element.GetSurfaces())
				{
					if (surface.Color == this.color)
					{
						surface.Color = value;
					}
				}
				this.color = value;
				Invalidate();
			}
		}
		public SlDentalChartElementFlags Flags
		{
			get
			{
				if (this.element == null)
				{
					return SlDentalChartElementFlags.None;
				}
				return this.element.Flags;
			}
			set
			{
				if (this.element != null)
				{
					this.element.Flags = value;
				}
			}
		}

		public event EventHandler SurfacesChanged;

		private Color color = Color.Red;
		public SlDentalElement()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}
		protected override void OnResize(EventArgs e)
		{
			// Forces OnLayout so the element's bounds track the new size.
			PerformLayout();
			base.OnResize(e);
		}
		protected override void OnLayout(LayoutEventArgs levent)
		{
			if (this.element != null)
			{
				this.element.SetBounds(base.ClientRectangle);
			}
		}
		private void DrawString(Graphics g, string text, Rectangle bounds)
		{
			TextRenderer.DrawText(g, text, base.Font, bounds, Color.Black, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.element != null)
			{
				this.element.Draw(e.Graphics);
				if (!this.element.IsHidden && !this.element.IsExtracted)
				{
					Rectangle leftBounds = new Rectangle(0, 0, 25, base.ClientSize.Height);
					Rectangle rightBounds = new Rectangle(base.ClientSize.Width - 25, 0, 25, base.ClientSize.Height);
					// Example: tooth 36 is neither upperJaw nor distalLeft. It shows M on the
					// left, D on the right, L at the top and B at the bottom, each in a 25-pixel
					// strip.
					int number = this.element.Number;
					// upperJaw marks numbers 11 to 28 and 51 to 65, which get B at the top and P at
					// the bottom. All other teeth get L at the top and B at the bottom.
					bool upperJaw = (number >= 11 && number <= 28) || (number >= 51 && number <= 65);
					// distalLeft marks numbers 11 to 18, 41 to 48, 51 to 55 and 81 to 85, which get D
					// on the left and M on the right. All other teeth are mirrored.
					bool distalLeft = (number >= 11 && number <= 18) || (number >= 41 && number <= 48) || (number >= 51 && number <= 55) || (number >= 81 && number <= 85);
					this.DrawString(e.Graphics, distalLeft ? "D" : "M", leftBounds);
					this.DrawString(e.Graphics, distalLeft ? "M" : "D", rightBounds);
					this.DrawString(e.Graphics, upperJaw ? "B" : "L", new Rectangle(0, 0, base.ClientSize.Width, 25));
					this.DrawString(e.Graphics, upperJaw ? "P" : "B", new Rectangle(0, base.ClientSize.Height - 25, base.ClientSize.Width, 25));
				}
			}
		}
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Button == MouseButtons.Left && this.element != null)
			{
				SlDentalChartElementSurface surface = this.element.HitTest(e.Location);
				if (surface != null)
				{
					// Any non-white colour toggles back to white, including one that is not the
					// current marking colour. A click outside every surface gets null and changes
					// nothing.
					surface.Color = ((surface.Color == Color.White) ? this.color : Color.White);
					Invalidate();
					SurfacesChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}
	}
}
