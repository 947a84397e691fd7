using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;
public partial class PlayoffChallengeSetLineupPage
{
    /// <summary>
    /// The view model is supplied by the caller, typically through dependency injection.
    /// </summary>
    public PlayoffChallengeSetLineupPage(PlayoffChallengeSetLineupPageViewModel viewModel)
    {
        InitializeComponent();
        // The rows are built in code (CreateLineupSlotTemplate): one per starting slot.
        LineupCollectionView.ItemTemplate = CreateLineupSlotTemplate();
        // Set the context after InitializeComponent so the XAML bindings and the Appearing command
        // resolve against this view model.
        BindingContext = viewModel;
    }
}
