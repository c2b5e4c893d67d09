using System.Windows.Forms;

namespace OpenDental.UI {
	///<summary>A single column in an ODCcontrol.</summary>
	public class ODGridColumn {

		#region Fields
		#endregion Fields

		#region Properties
		///<summary>Default is "".</summary>
		public string Heading { get; set; } = "";

		///<summary>Default is 80.</summary>
		public int Width { get; set; } = 80;

		///<summary>Default is left.</summary>
		public HorizontalAlignment Alignment { get; set; }

		///<summary>These columns are read-only by default.  Set this property for each column that should allow cell-based editing.</summary>
		public bool IsEditable { get; set; }
		public ImageList ImageList { get; set; }
		/// <summary>
		/// Unset, this holds StringCompare, the enum's first member.
		/// </summary>
		public ODGridSortingStrategy SortingStrategy { get; set; }
		#endregion Properties

		#region Constructors
		/// <summary>
		/// Leaves Heading empty, Width 80, left alignment and read-only.
		/// </summary>
		public ODGridColumn() {
		}

		/// <summary>
		/// Use this overload when a column needs both non-left alignment and editing.
		/// </summary>
		public ODGridColumn(string heading,int width,HorizontalAlignment alignment,bool editable) {
			Heading=heading;
			Width=width;
			Alignment=alignment;
			IsEditable=editable;
		}

		///<summary>Left aligned.</summary>
		public ODGridColumn(string heading,int width,bool editable=false) {
			// Alignment stays at its default, HorizontalAlignment.Left.
			Heading=heading;
			Width=width;
			IsEditable=editable;
		}

		///<summary>Non-editable.</summary>
		public ODGridColumn(string heading,int width,HorizontalAlignment alignment) {
			Heading=heading;
			Width=width;
			Alignment=alignment;
		}
		#endregion Constructors

		#region Methods
		#endregion Methods

    }
}
