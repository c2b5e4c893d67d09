/*
 * Shows the current time, right-aligned and vertically centered, and redraws once a second from a
 * WinForms timer started in the constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Dalritor.UI
{
	public class SlClock : System.Windows.Forms.Control
	{
		Timer timer;

		StringFormat stringFormat;

		public SlClock()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);


			timer = new Timer { Enabled = true, Interval = 1000 };
			// Refresh forces an immediate repaint, and each repaint reads DateTime.Now again.
			timer.Tick += (a, b) => { Refresh(); };
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The StringFormat is built on the first paint and reused afterwards.
			if (stringFormat == null)
			{
				stringFormat = new StringFormat
				{
					Alignment = StringAlignment.Far,
					LineAlignment = StringAlignment.Center
				};
			}

			using (var brush = new SolidBrush(ForeColor))
			{
				e.Graphics.DrawString(
					DateTime.Now.ToLongTimeString(),
					Font,
					brush,
					ClientRectangle,
					stringFormat);
			}
		}
	}
}
