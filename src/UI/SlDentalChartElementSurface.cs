/*
 * One clickable surface of a dental chart element: a GraphicsPath region with a fill colour, black
 * outline settings, a layer, a surface type and a lock flag. The setters for colour, outline,
 * layer, dash style and width call Invalidate on the owning element only when the value actually
 * changes. Locked and Type are stored without that call. Draw fills the path, then outlines it if
 * enabled, and restores the caller's smoothing mode afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Dalritor.UI
{
	public class SlDentalChartElementSurface
	{
		private GraphicsPath path;
		private SlDentalChartElement element;
		private Color color = Color.White;
		private bool locked;
		private bool outline;
		private SlDentalChartElementLayer layer;
		private DashStyle outlineStyle;
		private int outlineWidth = 1;
		private SlDentalChartSurfaceType type;
		public GraphicsPath Path
		{
			get
			{
				return this.path;
			}
		}
		public SlDentalChartElement Element
		{
			get
			{
				return this.element;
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
				if (value != this.color)
				{
					this.color = value;
					this.element.Invalidate();
				}
			}
		}
		public bool Locked
		{
			get
			{
				return this.locked;
			}
			set
			{
				this.locked = value;
			}
		}
		public bool Outline
		{
			get
			{
				return this.outline;
			}
			set
			{
				if (value != this.outline)
				{
					this.outline = value;
					this.element.Invalidate();
				}
			}
		}
		public SlDentalChartElementLayer Layer
		{
			get
			{
				return this.layer;
			}
			set
			{
				if (this.layer != value)
				{
					this.layer = value;
					this.element.Invalidate();
				}
			}
		}
		public DashStyle OutlineStyle
		{
			get
			{
				return this.outlineStyle;
			}
			set
			{
				if (this.outlineStyle != value)
				{
					this.outlineStyle = value;
					this.element.Invalidate();
				}
			}
		}
		public int OutlineWidth
		{
			get
			{
				return this.outlineWidth;
			}
			set
			{
				if (this.outlineWidth != value)
				{
					this.outlineWidth = value;
					this.element.Invalidate();
				}
			}
		}
		public SlDentalChartSurfaceType Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}
		/// <summary>
		/// The element is kept for those Invalidate calls, so a change made through a setter needs
		/// it to be non-null.
		/// </summary>
		public SlDentalChartElementSurface(SlDentalChartElement element)
		{
			this.path = new GraphicsPath();
			this.element = element;
		}
		/// <summary>
		/// Writes the field directly, so a locked surface keeps its colour and no Invalidate is
		/// sent.
		/// </summary>
		public void Clear()
		{
			if (!this.locked)
			{
				this.color = Color.White;
			}
		}
		/// <summary>
		/// Hit-tests the point against the filled interior of the path.
		/// </summary>
		public bool Contains(Point pt)
		{
			return this.path.IsVisible(pt);
		}
		internal void SetPath(GraphicsPath path)
		{
			this.path = path;
		}
		internal void Draw(Graphics g)
		{
			if (this.path == null)
			{
				return;
			}
			using (Brush brush = new SolidBrush(this.Color))
			{
				SmoothingMode oldSmoothing = g.SmoothingMode;
				// Locked surfaces are filled with anti-aliasing and the others with the faster
				// mode; the outline below is always anti-aliased.
				g.SmoothingMode = (this.locked ? SmoothingMode.AntiAlias : SmoothingMode.HighSpeed);
				g.FillPath(brush, this.path);
				if (this.outline)
				{
					using (Pen pen = new Pen(Brushes.Black, (float)this.outlineWidth))
					{
						pen.DashStyle = this.outlineStyle;
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.DrawPath(pen, this.path);
					}
				}
				g.SmoothingMode = oldSmoothing;
			}
		}
	}
}
