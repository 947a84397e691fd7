/*
 * Replaces the default back-button navigation on this page with a close message sent through the
 * weak-reference messenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using Mopups.Interfaces;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.ListView.Helpers;


namespace CALMEDOR.Pages;

public partial class EditLineupMovePlayerPage : ContentPage
{
    protected override bool OnBackButtonPressed()
    {
        WeakReferenceMessenger.Default.Send(new CALMEDOR.Messages.CloseEditLineupMovePlayerPageMessageMessage("Back Button pressed"));
        // Returning true marks the press as handled, so the page closes only if a recipient of the
        // message acts on it.
        return true;
    }
}
