/*
 * Read-only click details for a grid (column, row, mouse button) and the handler delegate that
 * receives them.
 */
using System.Windows.Forms;

namespace OpenDental.UI {
	public class ODGridClickEventArgs {
		private int col;
		private int row;
		private MouseButtons button;

		public int Row => row;

		public int Col => col;

		public MouseButtons Button => button;

		/// <summary>
		/// The constructor takes the column before the row.
		/// </summary>
		public ODGridClickEventArgs(int col,int row,MouseButtons button) {
			this.col=col;
			this.row=row;
			this.button=button;
		}
	}

	public delegate void ODGridClickEventHandler(object sender,ODGridClickEventArgs e);
}
