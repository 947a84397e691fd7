/*
 * Drives a lineup page that loads a team's starters, bench and injured reserve for the current
 * week from the web service and applies one action, chosen by the Mode query value, to a tapped
 * player. Appearing fetches league details to decide whether the injured-reserve section shows,
 * then calls Refresh unless ShowPlayerCard set doNotRefresh. Refresh labels each player's button
 * with the mode and swaps in new collections. MovePlayer asks for confirmation and calls the
 * service to terminate or drop a player, or records the player and opens a move page. Close and
 * the successful terminate and drop paths return to the set-lineup route.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(Mode), nameof(Mode))]
[INotifyPropertyChanged]
public partial class EditLineupPageViewModel : BaseViewModel
{
    /// <summary>
    /// Set by ShowPlayerCard so the next Appearing keeps the current lists; Appearing clears it, so
    /// only one appearance is skipped.
    /// </summary>
    public bool doNotRefresh = false;

    private readonly IFFPCWebService calmedorWebService;

    /// <summary>
    /// Follows the league's DynastyLeague flag, which is read again on each appearance.
    /// </summary>
    [ObservableProperty]
    bool showIRSection = false;

    [ObservableProperty]
    LeagueDetailsVMForMobile viewingLeagueDetails;

    [ObservableProperty]
    LeagueDetailsVMForMobileTeamInfo viewingLeagueTeamDetails;

    /// <summary>
    /// Filled from the Shell query parameter of the same name and compared case-insensitively; any
    /// value other than TERMINATE or DROP acts as a move.
    /// </summary>
    public string Mode { get; set; } = "MOVE";

    [ObservableProperty]
    int startersGridHeight = 440;

    [ObservableProperty]
    ObservableCollection<StartingLineupSlotViewModel> startingLineup = new ObservableCollection<StartingLineupSlotViewModel>();

    [ObservableProperty]
    ObservableCollection<RosteredPlayerViewModel> bench = new ObservableCollection<RosteredPlayerViewModel>();

    [ObservableProperty]
    ObservableCollection<RosteredPlayerViewModel> injuredReserves = new ObservableCollection<RosteredPlayerViewModel>();

    public EditLineupPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task Appearing()
    {
        try
        {
            ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            // League details are fetched even when the lineup reload is skipped, so the
            // injured-reserve section stays current.
            ShowIRSection = ViewingLeagueDetails.DynastyLeague;

            // Returning from the player card skips the reload and keeps the lists as they were;
            // the flag is cleared first, so the next appearance reloads.
            if (doNotRefresh) { doNotRefresh = false; return; }

            await Refresh();
        }
        catch (Exception ex)
        { }
    }

    async Task Refresh()
    {
        LineupViewModelForMobile viewingLineup = await calmedorWebService.GetTeamLineup(new TeamRosterInputModel(SiteSettings.LeagueID, SiteSettings.TeamID, SiteSettings.NFLWeek, false));

        // Sixty units per starter row plus 21; for example, 7 starters give 7 × 60 + 21 = 441.
        StartersGridHeight = (viewingLineup.Starters.Count * 60) + 21;

        string moveButtonLabel = Mode.ToUpper() switch
        {
            "TERMINATE" => "TERMINATE",
            "DROP" => "DROP",
            _ => "MOVE"
        };

        foreach (StartingLineupSlotViewModel player in viewingLineup.Starters)
        {
            // Empty slots have no player or an empty PlayerID, and their label is left unchanged.
            if (player.Player != null)
                if (!string.IsNullOrEmpty(player.Player.PlayerID))
                {
                    player.Player.MoveButtonLabel = moveButtonLabel;
                }
        }

        foreach (RosteredPlayerViewModel player in viewingLineup.BenchPlayers)
        {
            player.MoveButtonLabel = moveButtonLabel;
        }

        foreach (RosteredPlayerViewModel player in viewingLineup.InjuredReserves)
        {
            player.MoveButtonLabel = moveButtonLabel;
        }

        // Labels are set before the collections are assigned, so the views see them when they bind
        // to the new collections; the generated setters raise the change notifications.
        StartingLineup = new ObservableCollection<StartingLineupSlotViewModel>(viewingLineup.Starters);
        Bench = new ObservableCollection<RosteredPlayerViewModel>(viewingLineup.BenchPlayers);
        InjuredReserves = new ObservableCollection<RosteredPlayerViewModel>(viewingLineup.InjuredReserves);
    }

    [RelayCommand]
    async Task MovePlayer(RosteredPlayerViewModel player)
    {
        if (player == null)
        {
            return;
        }

        // Locked players ignore taps in every mode.
        if (player.Locked)
        {
            return;
        }

        switch (Mode.ToUpper())
        {
            case "TERMINATE":
                string msg = "Are you sure you want to terminate " + player.FullName + ".";

                // Nothing is sent unless the user confirms with Yes.
                bool terminateAnswer = await App.Current.Windows[0].Page.DisplayAlert("Terminate Player", msg, "Yes", "Cancel");

                if (terminateAnswer)
                {
                    TerminatePlayerInputModel model = new TerminatePlayerInputModel(SiteSettings.SessionID, SiteSettings.LTUID, player.PlayerID);

                    ResponseModel response = await calmedorWebService.TerminatePlayer(model);

                    // Terminate success is read from Data converted to a boolean; on failure the
                    // toast shows the response's Message.
                    if (Convert.ToBoolean(response.Data))
                    {
                        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                        await Toast.Make(player.FullName + " has been terminated", CommunityToolkit.Maui.Core.ToastDuration.Long, 14).Show(cancellationTokenSource.Token);

                        // Absolute route back to the set-lineup page, so this page is left after a
                        // successful change.
                        string uri = "//MyTeamsPage/setlineuppage";
                        await Shell.Current.GoToAsync(uri);
                    }
                    else
                    {
                        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                        await Toast.Make(response.Message, CommunityToolkit.Maui.Core.ToastDuration.Long, 14).Show(cancellationTokenSource.Token);
                    }
                }
                break;
            case "DROP":
                string msg2 = "Are you sure you want to drop " + player.FullName + ".";

                bool dropAnswer = await App.Current.Windows[0].Page.DisplayAlert("Drop Player", msg2, "Yes", "Cancel");

                if (dropAnswer)
                {
                    DropPlayerInputModel model = new DropPlayerInputModel(SiteSettings.SessionID, SiteSettings.LTUID, player.PlayerID);

                    ResponseModel response = await calmedorWebService.DropPlayer(model);

                    // Drop success is read from Status, and the failure toast shows Data as text.
                    if (response.Status == true)
                    {
                        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                        await Toast.Make(player.FullName + " has been dropped", CommunityToolkit.Maui.Core.ToastDuration.Long, 14).Show(cancellationTokenSource.Token);
                        
                        string uri = "//MyTeamsPage/setlineuppage";
                        await Shell.Current.GoToAsync(uri);
                    }
                    else
                    {
                        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                        await Toast.Make(response.Data.ToString(), CommunityToolkit.Maui.Core.ToastDuration.Long, 14).Show(cancellationTokenSource.Token);
                    }
                }
                break;

            default:
                // The player's id is stored in the shared SiteSettings rather than in the route,
                // and navigation is relative to the current page.
                SiteSettings.MovePlayerID = player.PlayerID;
                await Shell.Current.GoToAsync("editlineupmoveplayerpage");
                break;
        }
    }

    [RelayCommand]
    async Task ShowPlayerCard(RosteredPlayerViewModel playerSelected)
    {
        if (playerSelected == null)
        {
            return;
        }

        // Marks the next appearance so that returning from the card keeps the lineup as shown.
        doNotRefresh = true;

        // SourcePageID=1 is sent as given, with the league and player ids as query values.
        string fullUri = "playercardpage" + "?SourcePageID=1&LeagueID=" + SiteSettings.LeagueID + "&PlayerID=" + playerSelected.PlayerID;

        await Shell.Current.GoToAsync(fullUri);
    }

    [RelayCommand]
    async Task Close()
    {
        // Same absolute route that is used after a successful terminate or drop.
        string fullUri = "//MyTeamsPage/setlineuppage";

        await Shell.Current.GoToAsync(fullUri);
    }
}
