/*
 * A plain WinForms control with no members beyond an empty constructor.
 */
using System.Windows.Forms;

namespace Dalritor.UI
{
	public class SlDentalChartElementHost : Control
	{
		public SlDentalChartElementHost()
		{
		}
	}
}
