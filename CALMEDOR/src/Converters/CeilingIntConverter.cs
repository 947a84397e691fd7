using System.Globalization;

namespace CALMEDOR.Converters
{
    /// <summary>
    /// Shows a number rounded up to a whole number (12.1 shows as 13).
    /// </summary>
    public class CeilingIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)Math.Ceiling(System.Convert.ToDecimal(value, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
