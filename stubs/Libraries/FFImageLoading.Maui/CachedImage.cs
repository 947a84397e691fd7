// Stand-in for FFImageLoading.Maui (CachedImage, its ImageSourceConverter and RoundedTransformation),
// which NuGet does not serve here. CachedImage is a MAUI Image; its placeholders are kept as image sources and
// nothing is cached or downsampled.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace FFImageLoading.Maui
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty ErrorPlaceholderProperty =
            BindableProperty.Create(nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage), null);

        public static readonly BindableProperty LoadingPlaceholderProperty =
            BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage), null);

        public static readonly BindableProperty DownsampleToViewSizeProperty =
            BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);

        /// <summary>Shown when Source cannot be loaded.</summary>
        public ImageSource ErrorPlaceholder
        {
            get => (ImageSource)GetValue(ErrorPlaceholderProperty);
            set => SetValue(ErrorPlaceholderProperty, value);
        }

        /// <summary>Shown while Source loads.</summary>
        public ImageSource LoadingPlaceholder
        {
            get => (ImageSource)GetValue(LoadingPlaceholderProperty);
            set => SetValue(LoadingPlaceholderProperty, value);
        }

        public bool DownsampleToViewSize
        {
            get => (bool)GetValue(DownsampleToViewSizeProperty);
            set => SetValue(DownsampleToViewSizeProperty, value);
        }

        /// <summary>Transformations for the loaded image; they are kept, none is applied.</summary>
        public List<FFImageLoading.Work.ITransformation> Transformations { get; set; } = new();
    }

    /// <summary>Turns a file name or an http(s) address into an ImageSource.</summary>
    public class ImageSourceConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is not string text)
                return base.ConvertFrom(context, culture, value);
            if (string.IsNullOrWhiteSpace(text))
                return null;
            return Uri.TryCreate(text, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                ? ImageSource.FromUri(uri)
                : ImageSource.FromFile(text);
        }
    }
}

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Transformations
{
    /// <summary>Rounds the image's corners; only its settings are kept.</summary>
    public class RoundedTransformation : FFImageLoading.Work.ITransformation
    {
        public double Radius { get; set; }
        public double CropWidthRatio { get; set; } = 1;
        public double CropHeightRatio { get; set; } = 1;
    }
}
