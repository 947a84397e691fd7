/*
 * Builds the page for moving a lineup's starting slot: the starters, bench and IR action layouts
 * get their row templates before the page binds to its view model.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class EditLineupMoveStartingSlotPage : ContentPage
{
    public EditLineupMoveStartingSlotPage(EditLineupMoveStartingSlotPageViewModel editLineupMoveStartingSlotPageViewModel)
    {
        vm = editLineupMoveStartingSlotPageViewModel;
        InitializeComponent();
        // The action rows, with their MOVE button, come from the code template of
        // EditLineupMoveStartingSlotPage.SlotActionTemplate.
        BindableLayout.SetItemTemplate(StartersActionsLayout, CreateLineupActionTemplate());
        BindableLayout.SetItemTemplate(BenchActionsLayout, CreateLineupActionTemplate());
        BindableLayout.SetItemTemplate(IRActionsLayout, CreateLineupActionTemplate());
        // This is set last, so the three layouts already have templates when their bound item
        // lists arrive.
        BindingContext = editLineupMoveStartingSlotPageViewModel;
    }
}
