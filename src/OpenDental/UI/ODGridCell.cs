using System;
using System.Drawing;

namespace OpenDental.UI {
    /// <summary>
    /// Holds one cell's text plus per-cell color and bold overrides; Color.Empty and YN.Unknown
    /// defer to the row or grid.
    /// </summary>
    public class ODGridCell {
		//<summary>Text that is seen by the user.</summary>
		public string Text { get; set; } = "";

        //<summary>Text color, with the default of Color.Empty in which case it will use the Grid.ForeColor.
        //If there are different colors for the text depending on the properties of the row,
        //it can be overridden in this cell with any color including Color.Empty.</summary>
        public Color TextColor { get; set; } = Color.Empty;

        //<summary>Default option of YN.Unknown will use the bold font of the row, if not set then the default of the grid.
        //Option of YN.Yes will set the cell text to bold, Boolean does not allow a Yes, No, or use Default setting.</summary>
        public YN Bold { get; set; }

		//<summary>The only way to create a cell. Text is required.</summary>
		public ODGridCell(string text) {
			// A null argument is stored as given, replacing the empty-string default.
			Text=text;
			TextColor=Color.Empty;
			Bold=YN.Unknown;
		}
    }
}
