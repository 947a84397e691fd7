using CALMEDOR.Constants;
using CALMEDOR.Enums;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class EditLineupMoveStartingSlotPage : ContentPage
{
    /// <summary>
    /// Receives its view model through the constructor, so the page must be resolved with that
    /// dependency available.
    /// </summary>
    public EditLineupMoveStartingSlotPage(EditLineupMoveStartingSlotPageViewModel editLineupMoveStartingSlotPageViewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent so bindings declared in XAML resolve against this view
        // model.
        BindingContext = editLineupMoveStartingSlotPageViewModel;
    }
}
