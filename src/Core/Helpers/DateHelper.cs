using System;

namespace Dalritor.Core.Helpers
{
	public static class DateHelper
	{
		public static DateTime FirstDayOfYear(DateTime date)
		{
			return new DateTime(date.Year, 1, 1);
		}

		/// <summary>The last moment of the year of the date.</summary>
		public static DateTime LastaDayOfYear(DateTime date)
		{
			return new DateTime(date.Year, 12, 31, 23, 59, 59);
		}
	}
}
