// Stand-in for CommunityToolkit.Maui's StatusBarBehavior (CommunityToolkit.Maui.Behaviors),
// which NuGet does not serve here. There is no status bar without a phone: the behavior keeps
// the colour it is given.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Behaviors
{
    public class StatusBarBehavior : Behavior<Page>
    {
        public static readonly BindableProperty StatusBarColorProperty =
            BindableProperty.Create(nameof(StatusBarColor), typeof(Color), typeof(StatusBarBehavior), Colors.Transparent);

        public Color StatusBarColor
        {
            get => (Color)GetValue(StatusBarColorProperty);
            set => SetValue(StatusBarColorProperty, value);
        }

        Page page;

        protected override void OnAttachedTo(Page bindable)
        {
            base.OnAttachedTo(bindable);
            page = bindable;
            // Bound paths resolve against the page's view model, as the toolkit's behaviors do.
            SetInheritedBindingContext(this, bindable.BindingContext);
            bindable.BindingContextChanged += OnPageBindingContextChanged;
        }

        protected override void OnDetachingFrom(Page bindable)
        {
            bindable.BindingContextChanged -= OnPageBindingContextChanged;
            page = null;
            base.OnDetachingFrom(bindable);
        }

        void OnPageBindingContextChanged(object sender, System.EventArgs e) =>
            SetInheritedBindingContext(this, page?.BindingContext);
    }
}
