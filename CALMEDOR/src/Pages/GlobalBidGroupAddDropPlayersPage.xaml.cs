/*
 * Builds a page around a supplied view model, which becomes its binding context before the
 * rostered players list gets its item template.
 */
using CALMEDOR.ViewModels;


namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
{
    public GlobalBidGroupAddDropPlayersPage(GlobalBidGroupAddDropPlayersPageViewModel viewModel)
    {
        // Creates the XAML-defined elements, so RosteredPlayersList exists before it is used
        // below.
        InitializeComponent();

        this.BindingContext = viewModel;
        // The rostered players' rows are built by CreateRosteredPlayerTemplate.
        this.RosteredPlayersList.ItemTemplate = CreateRosteredPlayerTemplate();
    }
}
