/*
 * Shows an integer as whole-dollar currency with no cents, and shows a bare "$" for zero. Edited
 * text turns back into a whole number made from its digits.
 */
using System;
using Xamarin.Forms;
using System.Globalization;
using System.Text.RegularExpressions;

namespace CALMEDOR.Shared.Utils
{
	public class CurrencyConverterWholeDollarsOnly : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only the exact text "0" takes this branch, so a zero amount shows just the symbol.
			if (value.ToString() == "0")
			{
				return "$";
			}

			int val = int.Parse(value.ToString());
			return val.ToString("C0");
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string valueAsInt = Regex.Replace(value.ToString(), @"\D", ""); //Get rid of non-numeric characters

			if (valueAsInt.Length <= 0)
			{
				return decimal.Zero;
			}

			if (!long.TryParse(valueAsInt, out long valueAsLong))
			{
				return decimal.Zero;
			}

			if (valueAsLong <= 0)
			{
				return decimal.Zero;
			}

			// The digits are not divided here, so "$1,250" returns 1250 as a boxed long, while the
			// zero cases return decimal.
			return valueAsLong;
		}
	}
}
