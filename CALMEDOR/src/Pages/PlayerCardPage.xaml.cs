using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class PlayerCardPage : ContentPage
{
    /// <summary>
    /// View model arrives by constructor injection.
    /// </summary>
    public PlayerCardPage(PlayerCardPageViewModel playerCardPageViewModel)
    {
        // The page has no XAML: BuildPlayerCardLayout builds the layout, and its bindings resolve
        // against this view model.
        BindingContext = playerCardPageViewModel;
        BuildPlayerCardLayout();

        // Templates the named StackLayouts that BuildPlayerCardLayout placed in the stats section.
        this.ApplyStatsRowBindings();
    }
}
