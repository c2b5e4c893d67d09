using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
	/// <summary>
	/// Small card next to the mouse with the time of the time unit under it; shown without taking
	/// the focus from the calendar, like DialogAppointmentTooltip.
	/// </summary>
	public class TimeTooltipDialog : Form
	{
		private readonly Label timeLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 9.0f, FontStyle.Bold) };

		public DateTime Time
		{
			set { timeLabel.Text = value.ToString("t"); }
		}

		protected override bool ShowWithoutActivation => true;

		public TimeTooltipDialog()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			TopMost = true;
			StartPosition = FormStartPosition.Manual;
			Size = new Size(60, 24);
			BackColor = Theme.ThemeManager.PaperHigh;
			Controls.Add(timeLabel);
		}

		public void Show(int x, int y)
		{
			Location = new Point(x + 12, y + 12);
			if (!Visible) Show();
		}
	}
}
