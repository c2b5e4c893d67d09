/*
 * Records one procedure for a patient, with its user, date, unit amount and quantity.
 */
using System;

namespace Dalritor
{
	public class ClaimPatientProcedure
	{
		public int Id
		{
			get;
			set;
		}

		public int PatientId
		{
			get;
			set;
		}

		public int UserId
		{
			get;
			set;
		}

		public DateTime Date
		{
			get;
			set;
		}

		public decimal Amount
		{
			get;
			set;
		}

		public decimal Total
		{
			// Total is computed on each read and is never stored: for example, Quantity 3 and
			// Amount 12.50 give 37.50.
			get
			{
				return Quantity * Amount;
			}
		}

		public int Quantity
		{
			get;
			set;
		}
	}
}
