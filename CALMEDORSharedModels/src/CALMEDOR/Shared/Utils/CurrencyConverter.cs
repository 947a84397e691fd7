/*
 * Formats a numeric value as a currency string for display, and turns edited text back into a
 * decimal by reading its digits as cents.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Utils
{
	public class CurrencyConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			decimal val = decimal.Parse(value.ToString());
			return val.ToString("C");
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

			// Digits count as cents, so "$12.34" strips to "1234" and returns 12.34. A minus sign
			// is stripped too, and digit runs too long for a long give zero.
			return valueAsLong / 100.0m;
		}
	}
}
