/*
 * Lets the user pick teeth from 32 slots laid out in two rows of 16. Each slot holds a permanent
 * and a primary tooth number, and Mode chooses which set is shown and reported. Left clicks toggle
 * slots or switch mode through two boxes at the top right, while SetSelection and ClearSelection
 * set the selection from code. Selected holds the count and SelectedElementsChanged reports
 * changes. Selection belongs to the slot rather than the number, so switching mode keeps the same
 * slots selected, and GetSelectedElements then reports their numbers in the new mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dalritor.UI
{
	public class SlElementSelection : Control
	{
		/// <summary>
		/// Number[0] holds the permanent number and Number[1] the primary one; Bounds is filled in
		/// by OnLayout.
		/// </summary>
		private struct ElementInfo
		{
			public string[] Number;
			public Rectangle Bounds;
			public bool Selected;
		}
		private SlElementSelection.ElementInfo[] elements;
		private readonly string[] elementNumbersPermanent;
		private readonly string[] elementNumbersPrimary;
		private SlElementSelectionMode mode;
		public SlElementSelectionMode Mode
		{
			get
			{
				return this.mode;
			}
			set
			{
				if (value != this.mode)
				{
					this.mode = value;
					base.Invalidate();
				}
			}
		}
		public int Selected
		{
			get;
			private set;
		}
		public event EventHandler<EventArgs> SelectedElementsChanged;
		public SlElementSelection()
		{
			this.elements = new SlElementSelection.ElementInfo[32];
			// Slots run left to right: the upper row holds 18 to 11 and then 21 to 28, the lower
			// row 48 to 41 and then 31 to 38.
			this.elementNumbersPermanent = new string[]
			{
				"18",
				"17",
				"16",
				"15",
				"14",
				"13",
				"12",
				"11",
				"21",
				"22",
				"23",
				"24",
				"25",
				"26",
				"27",
				"28",
				"48",
				"47",
				"46",
				"45",
				"44",
				"43",
				"42",
				"41",
				"31",
				"32",
				"33",
				"34",
				"35",
				"36",
				"37",
				"38"
			};
			// This list lines up slot by slot with the permanent list. The three outermost slots
			// at each end of both rows have no primary number, so slot 3 pairs 15 with 55 while
			// slot 0 has only 18.
			this.elementNumbersPrimary = new string[]
			{
				"",
				"",
				"",
				"55",
				"54",
				"53",
				"52",
				"51",
				"61",
				"62",
				"63",
				"64",
				"65",
				"",
				"",
				"",
				"",
				"",
				"",
				"85",
				"84",
				"83",
				"82",
				"81",
				"71",
				"72",
				"73",
				"74",
				"75",
				"",
				"",
				""
			};
			base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			base.SetStyle(ControlStyles.ResizeRedraw, true);
			for (int i = 0; i < 32; i++)
			{
				this.elements[i].Number = new string[] { this.elementNumbersPermanent[i], this.elementNumbersPrimary[i] };
			}
		}
		/// <summary>
		/// Raises the event only if some slot was selected, but always resets the count to 0.
		/// </summary>
		public void ClearSelection()
		{
			bool changed = false;
			for (int i = 0; i < this.elements.Length; i++)
			{
				if (this.elements[i].Selected)
				{
					this.elements[i].Selected = false;
					changed = true;
				}
			}
			if (changed)
			{
				base.Invalidate();
				EventHandler<EventArgs> selectedElementsChanged = this.SelectedElementsChanged;
				if (selectedElementsChanged != null)
				{
					selectedElementsChanged(this, EventArgs.Empty);
				}
			}
			this.Selected = 0;
		}
		/// <summary>
		/// A slot is selected when either of its numbers is listed, whatever the mode, and every
		/// slot that is not listed is cleared. For example, SetSelection("55") selects slot 3,
		/// which still shows 15 in Permanent mode. Numbers that belong to no slot match nothing.
		/// </summary>
		public void SetSelection(params string[] elementNumbers)
		{
			bool changed = false;
			int selected = 0;
			for (int i = 0; i < this.elements.Length; i++)
			{
				bool sel = false;
				for (int j = 0; j < elementNumbers.Length; j++)
				{
					if (this.elements[i].Number[0] == elementNumbers[j] || this.elements[i].Number[1] == elementNumbers[j])
					{
						sel = true;
						break;
					}
				}
				if (this.elements[i].Selected != sel)
				{
					changed = true;
					this.elements[i].Selected = sel;
				}
				if (this.elements[i].Selected)
				{
					selected++;
				}
			}
			if (changed)
			{
				base.Invalidate();
				EventHandler<EventArgs> selectedElementsChanged = this.SelectedElementsChanged;
				if (selectedElementsChanged != null)
				{
					selectedElementsChanged(this, EventArgs.Empty);
				}
			}
			this.Selected = selected;
		}
		private static GraphicsPath RoundedRect(Rectangle rectangle, int radius)
		{
			// Traces four quarter arcs clockwise from the top-left corner, each in a square of
			// side 2 × radius, so radius 10 rounds each corner within a 20×20 box. Radius 0 gives
			// a plain rectangle.
			int diameter = radius * 2;
			Rectangle arcShape = new Rectangle(rectangle.Location, new Size(diameter, diameter));
			GraphicsPath path = new GraphicsPath();
			if (radius == 0)
			{
				path.AddRectangle(rectangle);
				return path;
			}
			path.AddArc(arcShape, 180f, 90f);
			arcShape.X = rectangle.Right - diameter;
			path.AddArc(arcShape, 270f, 90f);
			arcShape.Y = rectangle.Bottom - diameter;
			path.AddArc(arcShape, 0f, 90f);
			arcShape.X = rectangle.Left;
			path.AddArc(arcShape, 90f, 90f);
			path.CloseFigure();
			return path;
		}
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			// The rightmost 20 pixels are kept for the mode boxes. A 340-pixel-wide control gives
			// (340 − 20) / 16 = 20 pixels per slot, and any remainder is left blank.
			int elementWidth = (base.ClientSize.Width - 20) / 16;
			int elementHeight = base.ClientSize.Height / 2;
			int elementX = 0;
			int elementY = 0;
			for (int h = 0; h < 2; h++)
			{
				elementX = 0;
				for (int i = 0; i < 16; i++)
				{
					this.elements[h * 16 + i].Bounds = new Rectangle(elementX, elementY, elementWidth, elementHeight);
					elementX += elementWidth;
				}
				elementY += elementHeight;
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.Clear(this.BackColor);
			for (int i = 0; i < 32; i++)
			{
				this.DrawElement(e.Graphics, this.elements[i].Bounds, i);
			}
			if (this.mode == SlElementSelectionMode.Primary)
			{
				SmoothingMode oldSmoothing = e.Graphics.SmoothingMode;
				// Slots 0 to 18 span the three left columns of both rows, and slots 13 to 31 span
				// the three right columns; these are the slots without primary numbers.
				// DrawElement drew nothing there, so these ControlLight panels fill the gaps.
				Rectangle rect = Rectangle.FromLTRB(this.elements[0].Bounds.Left, this.elements[0].Bounds.Top, this.elements[18].Bounds.Right, this.elements[18].Bounds.Bottom);
				rect.Inflate(-3, -3);
				GraphicsPath path = SlElementSelection.RoundedRect(rect, 10);
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				e.Graphics.FillPath(SystemBrushes.ControlLight, path);
				e.Graphics.DrawPath(SystemPens.ControlDark, path);
				Rectangle rect2 = Rectangle.FromLTRB(this.elements[13].Bounds.Left, this.elements[13].Bounds.Top, this.elements[31].Bounds.Right, this.elements[31].Bounds.Bottom);
				rect2.Inflate(-3, -3);
				GraphicsPath path2 = SlElementSelection.RoundedRect(rect2, 10);
				e.Graphics.FillPath(SystemBrushes.ControlLight, path2);
				e.Graphics.DrawPath(SystemPens.ControlDark, path2);
				e.Graphics.SmoothingMode = oldSmoothing;
			}
			this.DrawModeSelectors(e.Graphics);
		}
		private void DrawModeSelectors(Graphics g)
		{
			// The A box selects Permanent mode and the M box, 24 pixels lower, selects Primary;
			// the active box is drawn in highlight colours. OnMouseClick hit-tests the same two
			// rectangles, so both places must change together.
			Rectangle permanentRect = new Rectangle(base.ClientSize.Width - 21, 0, 20, 20);
			Rectangle primaryRect = new Rectangle(base.ClientSize.Width - 21, 24, 20, 20);
			Color textColor = (this.mode == SlElementSelectionMode.Permanent) ? SystemColors.HighlightText : SystemColors.ControlText;
			Brush backgroundColor = (this.mode == SlElementSelectionMode.Permanent) ? SystemBrushes.Highlight : SystemBrushes.Window;
			g.FillRectangle(backgroundColor, permanentRect);
			g.DrawRectangle(SystemPens.ControlDark, permanentRect);
			TextRenderer.DrawText(g, "A", base.Font, new Rectangle(base.ClientSize.Width - 20, 0, 20, 20), textColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			textColor = ((this.mode == SlElementSelectionMode.Permanent) ? SystemColors.ControlText : SystemColors.HighlightText);
			backgroundColor = ((this.mode == SlElementSelectionMode.Permanent) ? SystemBrushes.Window : SystemBrushes.Highlight);
			g.FillRectangle(backgroundColor, primaryRect);
			g.DrawRectangle(SystemPens.ControlDark, primaryRect);
			TextRenderer.DrawText(g, "M", base.Font, new Rectangle(base.ClientSize.Width - 20, 24, 20, 20), textColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
		private void DrawElement(Graphics graphics, Rectangle bounds, int index)
		{
			// The 3-pixel inset leaves a gap between neighbouring slots, and a slot with no number
			// in the current mode is not drawn at all.
			bounds.Inflate(-3, -3);
			GraphicsPath path = SlElementSelection.RoundedRect(bounds, 10);
			Brush backgroundColor = this.elements[index].Selected ? SystemBrushes.Highlight : Brushes.White;
			SmoothingMode oldSmoothing = graphics.SmoothingMode;
			string text = (this.mode == SlElementSelectionMode.Permanent) ? this.elements[index].Number[0] : this.elements[index].Number[1];
			if (text.Length > 0)
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				graphics.FillPath(backgroundColor, path);
				graphics.DrawPath(SystemPens.ControlDark, path);
				using (StringFormat fmt = new StringFormat())
				{
					fmt.Alignment = StringAlignment.Center;
					fmt.LineAlignment = StringAlignment.Center;
					backgroundColor = (this.elements[index].Selected ? SystemBrushes.HighlightText : Brushes.Black);
					graphics.DrawString(text, base.Font, backgroundColor, bounds, fmt);
				}
				graphics.SmoothingMode = oldSmoothing;
			}
		}
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			Rectangle permanentRect = new Rectangle(base.ClientSize.Width - 21, 0, 20, 20);
			if (permanentRect.Contains(e.Location))
			{
				this.Mode = SlElementSelectionMode.Permanent;
			}
			Rectangle primaryRect = new Rectangle(base.ClientSize.Width - 21, 24, 20, 20);
			if (primaryRect.Contains(e.Location))
			{
				this.Mode = SlElementSelectionMode.Primary;
			}
			int selected = 0;
			// The count is taken over all 32 slots, and the event fires only when it differs from
			// Selected, so a click that only switches mode raises nothing.
			for (int i = 0; i < 32; i++)
			{
				if (this.elements[i].Bounds.Contains(e.Location))
				{
					this.elements[i].Selected = !this.elements[i].Selected;
				}
				if (this.elements[i].Selected)
				{
					selected++;
				}
			}
			if (selected != this.Selected)
			{
				this.Selected = selected;
				EventHandler<EventArgs> selectedElementsChanged = this.SelectedElementsChanged;
				if (selectedElementsChanged != null)
				{
					selectedElementsChanged(this, EventArgs.Empty);
				}
			}
			base.Invalidate();
		}
		public int[] GetSelectedElements()
		{
			List<int> result = new List<int>();
			for (int i = 0; i < this.elements.Length; i++)
			{
				if (this.elements[i].Selected)
				{
					// Numbers come back in slot order for the current mode: slot 3 gives 15 in
					// Permanent and 55 in Primary. Slots with no number in that mode are skipped.
					string element = (this.mode == SlElementSelectionMode.Permanent) ? this.elements[i].Number[0] : this.elements[i].Number[1];
					if (element.Length > 0)
					{
						result.Add(int.Parse(element));
					}
				}
			}
			return result.ToArray();
		}
	}
}
