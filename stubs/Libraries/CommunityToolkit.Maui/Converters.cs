// Stand-in for CommunityToolkit.Maui's converters (CommunityToolkit.Maui.Converters:
// BoolToObjectConverter, IsNotNullConverter, ItemTappedEventArgsConverter), which NuGet does not
// serve here.
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Converters
{
    /// <summary>Gives TrueObject for true and FalseObject for false (the other way round with Invert).</summary>
    public class BoolToObjectConverter : IValueConverter
    {
        public object TrueObject { get; set; }
        public object FalseObject { get; set; }
        public bool Invert { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not bool flag)
                throw new ArgumentException("BoolToObjectConverter expects a bool.", nameof(value));
            return flag != Invert ? TrueObject : FalseObject;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Equals(value, TrueObject))
                return !Invert;
            if (Equals(value, FalseObject))
                return Invert;
            throw new ArgumentException("The value is neither TrueObject nor FalseObject.", nameof(value));
        }
    }

    /// <summary>True when the value is not null.</summary>
    public class IsNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException("IsNotNullConverter converts one way only.");
    }

    /// <summary>Gives the tapped item of an ItemTappedEventArgs.</summary>
    public class ItemTappedEventArgsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            if (value is not ItemTappedEventArgs args)
                throw new ArgumentException("ItemTappedEventArgsConverter expects an ItemTappedEventArgs.", nameof(value));
            return args.Item;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException("ItemTappedEventArgsConverter converts one way only.");
    }
}
