using System.Drawing;

namespace OpenDental.UI {
	///<summary>Has a collection of cells that correspond with the columns.  ODGrid actually displays a collection of ODGridRows.</summary>
	public class ODGridRow {

		///<summary>Collection of cells.  The indices will correspond with the indices of the columns.  Each cell is an object that stores the text color for this cell and the cell text.  The easiest way to add a new item is by using rowinstance.Cells.Add("celltext").</summary>
		public ODGridCellList Cells { get; }

		///<summary>The default value is white.  Set the color per row.  Be careful not to obscure the text color with a background color that is too similar.</summary>
		public Color ColorBackG { get; set; }

		///<summary>Default is false.  Applies bold to the entire row of the grid.  Or for fine granularity set YN.Unknown which uses the row bold setting or grid bold setting.  Set each cell to show as bold with Cell.Bold</summary>
		public bool Bold { get; set; }

		///<summary>The default value is black.  Most text will be this color unless the cell itself has a special color assigned.</summary>
		public Color ColorText { get; set; }

		public Color ColorLborder { get; set; }

		///<summary>You can store anything you want to associate with this row.  Make sure to typecast when you use it.</summary>
		public object Tag { get; set; }

		public string Note { get; set; }

		///<summary>Default constructor.</summary>
		public ODGridRow() {
			// Cells has no setter, so this is the row's only list; callers fill it rather than
			// replace it.
			Cells=new ODGridCellList();
			ColorBackG=Color.White;
			Bold=false;
			ColorText=Color.Black;
			// Unlike the white and black defaults above, this starts as Color.Empty.
			ColorLborder=Color.Empty;
			Tag=null;
			// Starts empty rather than null, so callers can read it without a null check.
			Note="";
		}
	}
}
