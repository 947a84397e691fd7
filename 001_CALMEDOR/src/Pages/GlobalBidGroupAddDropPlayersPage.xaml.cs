using CALMEDOR.ViewModels;


namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
{
    public GlobalBidGroupAddDropPlayersPage()
    {
        InitializeComponent();

        // One view model instance is shared by the page, content view and busy grid, so their
        // bindings see the same state.
        this.ContentViewGlobalBidGroupAddDropPlayers.BindingContext =
            this.BindingContext =
            this.GridBusy.BindingContext =
            new GlobalBidGroupAddDropPlayersPageViewModel(page: this);
    }
}
