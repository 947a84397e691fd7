/*
 * Builds in code a full-screen splash page that hides Shell's tab and navigation bars and shows a
 * single image filling the screen. When the page appears, it runs the injected view model's
 * AppearingCommand. The view model is set as the binding context as the last step.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public class LoadingPage : ContentPage
{
    public LoadingPage(LoadingPageViewModel loadingPageViewModel)
    {
        Title = "LoadingPage";
        BackgroundImageSource = "calmedor_splash_2025.jpg";
        // The resource indexer throws if "Blue3" is not in the application resources.
        BackgroundColor = (Color)Application.Current!.Resources["Blue3"];
        Shell.SetTabBarIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, false);

        var eventToCommand = new EventToCommandBehavior
        {
            EventName = "Appearing",
        };
        eventToCommand.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("AppearingCommand"));
        // Behaviors do not inherit the page's binding context, so this binding supplies it;
        // without it the AppearingCommand binding would not resolve.
        eventToCommand.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: this));
        Behaviors.Add(eventToCommand);

        Content = new Grid
        {
            Margin = new Thickness(0),
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Star },
            },
            Children =
            {
                new Image
                {
                    Source = "calmedor_splash_2025.jpg",
                    Aspect = Aspect.AspectFill,
                },
            },
        };

        BindingContext = loadingPageViewModel;
    }
}
