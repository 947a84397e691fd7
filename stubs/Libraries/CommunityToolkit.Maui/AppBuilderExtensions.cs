// Stand-in for CommunityToolkit.Maui's start-up hook, which NuGet does not serve here:
// AppBuilderExtensions.UseMauiCommunityToolkit. Calling it loads this assembly, so the toolkit's
// XAML namespace resolves when pages are inflated.
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}
