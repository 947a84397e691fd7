// Stand-in for CommunityToolkit.Maui.Markup's Bind and Column extensions (CommunityToolkit.Maui.Markup),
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

    public static class ElementExtensions
    {
        public static TBindable Column<TBindable>(this TBindable bindable, int column) where TBindable : BindableObject
        {
            bindable.SetValue(Grid.ColumnProperty, column);
            return bindable;
        }
    }
}
