/*
 * Mouse event arguments that also carry a chart element. The internal constructor copies the
 * button, clicks, position and wheel delta from an existing MouseEventArgs.
 */
using System.Windows.Forms;

namespace Dalritor.UI
{
	public class SlDentalChartMouseEventArgs : MouseEventArgs
	{
		private SlDentalChartElement element;
		public SlDentalChartElement Element
		{
			get
			{
				return this.element;
			}
		}
		internal SlDentalChartMouseEventArgs(SlDentalChartElement element, MouseEventArgs mevent) : base(mevent.Button, mevent.Clicks, mevent.X, mevent.Y, mevent.Delta)
		{
			this.element = element;
		}
		public SlDentalChartMouseEventArgs(SlDentalChartElement element, MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta)
		{
			this.element = element;
		}
	}
}
