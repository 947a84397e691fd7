using CALMEDOR.ViewModels;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    /// <summary>
    /// Override to handle back button navigation
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        // Call the ViewModel's back button handler
        if (BindingContext is DraftRoomPlayerOnePageViewModel viewModel)
        {
            // Returning true below means the page never pops by itself; any navigation on back
            // press happens only through the view model's handler.
            viewModel.OnBackButtonPressed();
        }
        
        // Return true to prevent default back navigation since we handle it ourselves
        return true;
    }
}
