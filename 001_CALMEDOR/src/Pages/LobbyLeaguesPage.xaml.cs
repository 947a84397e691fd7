namespace CALMEDOR.Pages;

using CALMEDOR.ViewModels;

public partial class LobbyLeaguesPage : ContentPage
{
    /// <summary>
    /// View model comes from the caller, typically dependency injection, not created here.
    /// </summary>
    public LobbyLeaguesPage(LobbyLeaguesPageViewModel lobbyLeaguesPageViewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent so XAML bindings resolve against this view model.
        BindingContext = lobbyLeaguesPageViewModel;
    }
}
