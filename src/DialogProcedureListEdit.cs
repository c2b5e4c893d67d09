namespace Dalritor
{
	/// <summary>
	/// Asks for the name of a price list: the same one-line dialog as a procedure category's.
	/// </summary>
	public class DialogProcedureListEdit : DialogProcedureCategory
	{
		public DialogProcedureListEdit()
		{
			Text = "Price list";
		}
	}
}
