using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class EditLineupMovePlayerPage : ContentPage
{
    /// <summary>
    /// View model comes from dependency injection; the page never constructs it.
    /// </summary>
    public EditLineupMovePlayerPage(EditLineupMovePlayerPageViewModel editLineupMovePlayerPageViewModel) 
    {
        InitializeComponent();
        // Set after InitializeComponent so XAML bindings resolve against this view model.
        BindingContext = editLineupMovePlayerPageViewModel;
    }
}
