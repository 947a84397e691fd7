using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    /// <summary>
    /// View model comes in through the constructor; the page never creates its own.
    /// </summary>
    public DraftRoomPlayerOnePage(DraftRoomPlayerOnePageViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent so XAML bindings resolve against this view model.
        BindingContext = viewModel;
    }
}
