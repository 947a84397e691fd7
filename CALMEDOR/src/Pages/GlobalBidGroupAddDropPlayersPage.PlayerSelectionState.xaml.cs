/*
 * Declares the page's nested PlayerSelectionState type with an empty, parameterless constructor.
 */
namespace CALMEDOR.Pages;
public partial class GlobalBidGroupAddDropPlayersPage : ContentPage {
    private sealed partial class PlayerSelectionState {
        public PlayerSelectionState() {
        }
    }
}
