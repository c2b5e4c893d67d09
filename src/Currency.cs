/*
 * Formats decimal amounts as currency text. The prefix, suffix and number of decimals are read
 * once from preferences in the static constructor.
 */
using System;

namespace Dalritor
{
	public static class Currency
	{
		private static readonly string currencyPrefix = "";
		private static readonly string currencySuffix = "";
		private static readonly int currencyDecimals = 2;

		static Currency()
		{
			currencyPrefix = Preferences.GetString("financial.currency.prefix", "");
			currencySuffix = Preferences.GetString("financial.currency.suffix", "");
			currencyDecimals = Preferences.GetInt("financial.currency.decimals", 2);

			// The number of decimals is kept within 0 to 4. For example, a stored 6 becomes 4 and
			// a stored -1 becomes 0.
			if (currencyDecimals < 0)
			{
				currencyDecimals = 0;
			}
			else if (currencyDecimals > 4)
			{
				currencyDecimals = 4;
			}
		}

		public static string ToString(decimal value)
		{
			// Here we round away from zero.
			var amount = currencyDecimals == 0
				? Math.Round(value, MidpointRounding.AwayFromZero).ToString()
				: value.ToString("N" + currencyDecimals);

			return currencyPrefix + amount + currencySuffix;
		}
	}
}
