/*
 * Holds only an integer Id for a patient.
 */
namespace Dalritor
{
	public class ClaimPatient
	{
		public int Id
		{
			get;
			set;
		}
	}
}
