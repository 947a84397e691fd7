// Stand-in for CommunityToolkit.Maui.Markup's Bind extension (CommunityToolkit.Maui.Markup),
// which NuGet does not serve here: binds a property of the element and returns the element, so
// calls can be chained.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Markup
{
    public static class BindableObjectExtensions
    {
        public static TBindable Bind<TBindable>(this TBindable bindable, BindableProperty targetProperty, string path = Binding.SelfPath,
            BindingMode mode = BindingMode.Default, IValueConverter converter = null, object source = null) where TBindable : BindableObject
        {
            bindable.SetBinding(targetProperty, new Binding(path, mode, converter, source: source));
            return bindable;
        }
    }
}
