// Stand-in for the platform's named font sizes (FontSize="Micro", "Subtitle"...): MAUI asks the
// platform for them through DependencyService (IFontNamedSizeService); with none registered, XAML
// that names a size fails to load. The sizes are Android's.
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace Host;

#pragma warning disable CS0612 // named font sizes are obsolete in MAUI, yet pages still use them
sealed class FontNamedSizes : IFontNamedSizeService
{
    [ModuleInitializer]
    internal static void Install() => DependencyService.RegisterSingleton<IFontNamedSizeService>(new FontNamedSizes());

    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 18, NamedSize.Large => 22, NamedSize.Body => 16,
        NamedSize.Caption => 12, NamedSize.Header => 96, NamedSize.Title => 24, NamedSize.Subtitle => 16, _ => 14,
    };
}
#pragma warning restore CS0612
