// Stand-in for CommunityToolkit.Maui's Expander (CommunityToolkit.Maui.Views.Expander), which
// NuGet does not serve here. Its Content shows only while IsExpanded is true.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Views
{
    /// <summary>
    /// Unlike the toolkit's Expander, this stub has no tappable Header, so only setting IsExpanded
    /// opens or closes it.
    /// </summary>
    public class Expander : ContentView
    {
        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false,
                BindingMode.TwoWay, propertyChanged: (b, o, n) => ((Expander)b).ShowContent());

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ContentProperty.PropertyName)
                ShowContent();
        }

        void ShowContent()
        {
            if (Content != null)
                Content.IsVisible = IsExpanded;
        }
    }
}
