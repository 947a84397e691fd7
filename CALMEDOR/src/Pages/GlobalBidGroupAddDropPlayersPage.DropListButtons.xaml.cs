/*
 * Event handlers for the drop-player rows on this page. Each one reads a GlobalBidGroupDropPlayer
 * from the event parameter or the tapped button's CommandParameter, casts BindingContext to the
 * page's view model and passes the item to one of its commands, so the view model does the actual
 * work. If the sender or item is not of the expected type, the handler does nothing. Exceptions
 * are logged and displayed through Logger.
 */
using CommunityToolkit.Maui.Converters;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
{ 
    /// <summary>
    /// Tap-gesture handler, so the row item arrives in TappedEventArgs.Parameter rather than in a
    /// button's CommandParameter.
    /// </summary>
    private async void ShowPlayerAvailabilityLink_clicked(object? sender, TappedEventArgs e)
    {
        try {
            // The as-cast yields null for a missing or differently typed parameter, and the tap is
            // then ignored.
            CALMEDOR.Communications.GlobalBidGroupDropPlayer? globalBidGroupDropPlayer = e.Parameter as CALMEDOR.Communications.GlobalBidGroupDropPlayer;
            if (globalBidGroupDropPlayer != null)
            {
                // The player ID fills the path segment and the constant fills the sd query value,
                // so ID 123 gives .../reports/123/fsy/?sd= followed by that constant.
                string urlToLaunch = String.Format("https://www.fantasypros.com/nfl/reports/{0}/fsy/?sd={1}", globalBidGroupDropPlayer.PlayerID, CALMEDOR.Constants.NFLConstants.FIRST_SCHEDULED_WEEK_IN_WEEKLY_MATCHUPS);
                // This is a direct cast, so a BindingContext of another type throws
                // InvalidCastException, which the catch below logs.
                GlobalBidGroupAddDropPlayersPageViewModel model = (GlobalBidGroupAddDropPlayersPageViewModel)BindingContext;
                // The command receives only the finished URL string.
                model.ShowPlayerAvailabilityCommand.Execute(urlToLaunch);
            }
        }
        catch(Exception ex)
        {
            // Catching here stops the exception from leaving an async void handler.
            Helpers.Logger.LogAndDisplayExceptionDetails(nameof(GlobalBidGroupAddDropPlayersPage), nameof(ShowPlayerAvailabilityLink_clicked), ex);
        }
    }

    private void MoveGlobalBidGroupDropPlayerUpButton_clicked(object? sender, EventArgs e)
    {
        try
        {
            // The sender is the row's Button, whose CommandParameter carries the bound player
            // item.
            Button? moveUpButton = sender as Button;
            if (moveUpButton != null)
            {
                CALMEDOR.Communications.GlobalBidGroupDropPlayer? globalBidGroupDropPlayer = moveUpButton.CommandParameter as CALMEDOR.Communications.GlobalBidGroupDropPlayer;
                if (globalBidGroupDropPlayer != null)
                {
                    GlobalBidGroupAddDropPlayersPageViewModel model = (GlobalBidGroupAddDropPlayersPageViewModel)BindingContext;
                    // The handler passes the item itself, and the command uses it to find the row
                    // to move up.
                    model.MovePlayerUpCommand.Execute(globalBidGroupDropPlayer);
                }
            }
        }
        catch (Exception ex)
        {
            Helpers.Logger.LogAndDisplayExceptionDetails(nameof(GlobalBidGroupAddDropPlayersPage), nameof(MoveGlobalBidGroupDropPlayerUpButton_clicked), ex);
        }
    }

    private void MoveGlobalBidGroupDropPlayerDownButton_clicked(object? sender, EventArgs e)
    {
        try {
            Button? moveDownButton = sender as Button;
            if (moveDownButton != null)
            {
                CALMEDOR.Communications.GlobalBidGroupDropPlayer? globalBidGroupDropPlayer = moveDownButton.CommandParameter as CALMEDOR.Communications.GlobalBidGroupDropPlayer;
                if (globalBidGroupDropPlayer != null)
                {
                    GlobalBidGroupAddDropPlayersPageViewModel model = (GlobalBidGroupAddDropPlayersPageViewModel)BindingContext;
                    // Same as the move-up handler, except it calls the move-down command.
                    model.MovePlayerDownCommand.Execute(globalBidGroupDropPlayer);
                }
            }
        }
        catch (Exception ex)
        {
            Helpers.Logger.LogAndDisplayExceptionDetails(nameof(GlobalBidGroupAddDropPlayersPage), nameof(MoveGlobalBidGroupDropPlayerDownButton_clicked), ex);
        }
    }

    private void RemoveGlobalBidGroupDropPlayerButton_clicked(object? sender, EventArgs e)
    {
        try
        {
            Button? removeButton = sender as Button;
            if (removeButton != null)
            {
                CALMEDOR.Communications.GlobalBidGroupDropPlayer? globalBidGroupDropPlayer = removeButton.CommandParameter as CALMEDOR.Communications.GlobalBidGroupDropPlayer;
                if (globalBidGroupDropPlayer != null)
                {
                    GlobalBidGroupAddDropPlayersPageViewModel model = (GlobalBidGroupAddDropPlayersPageViewModel)BindingContext;
                    // The same item instance is handed to the remove command.
                    model.RemovePlayerCommand.Execute(globalBidGroupDropPlayer);
                }
            }
        }
        catch (Exception ex)
        {
            Helpers.Logger.LogAndDisplayExceptionDetails(nameof(GlobalBidGroupAddDropPlayersPage), nameof(RemoveGlobalBidGroupDropPlayerButton_clicked), ex);
        }
    }
}
