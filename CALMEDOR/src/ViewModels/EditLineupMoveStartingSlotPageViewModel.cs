/*
 * Loads from the web service the lineup actions for filling one open starting slot, taken from
 * SiteSettings.MoveOpenSlot. It then splits those actions by current roster status into three
 * lists, each with a visibility flag for the page. Choosing an action posts it with the session
 * and target slot, and the page closes when the call succeeds. The doNotRefresh flag is shared by
 * the commands: opening a player card sets it, so the next appearance skips reloading.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels;

[QueryProperty("Mode", "Mode")]
[INotifyPropertyChanged]
public partial class EditLineupMoveStartingSlotPageViewModel : BaseViewModel
{
    public bool doNotRefresh = false;

    readonly IFFPCWebService calmedorWebService;

    /// <summary>
    /// Filled from the "Mode" navigation query parameter and defaults to "MOVE".
    /// </summary>
    public string Mode { get; set; } = "MOVE";

    [ObservableProperty]
    LineupSwapViewModelForMobile lineupSwapVM;

    [ObservableProperty]
    string moveToOpenSlotLabel;

    [ObservableProperty]
    List<LineupActionForMobile> startingLineupActions;

    [ObservableProperty]
    List<LineupActionForMobile> benchActions;

    [ObservableProperty]
    List<LineupActionForMobile> iRActions;

    [ObservableProperty]
    bool showStartersSection;

    [ObservableProperty]
    bool showBenchSection;

    [ObservableProperty]
    bool showIRSection;

    public EditLineupMoveStartingSlotPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task AppearingAsync()
    {
        try
        {
            if (doNotRefresh)
            {
                // The flag is cleared on use, so only the one return from the player card skips
                // the reload.
                doNotRefresh = false;
                return;
            }

            await Refresh();
        }
        catch (Exception)
        {
        }
    }

    [RelayCommand]
    async Task Close()
    {
        await Shell.Current.GoToAsync("..");
    }

    async Task Refresh()
    {
        LineupSwapVM = await calmedorWebService.GetTeamLineupSwapActionsForStartingSlot(new TeamRosterSwapInputModel(SiteSettings.LeagueID, SiteSettings.TeamID, SiteSettings.NFLWeek, false, SiteSettings.MoveOpenSlot.SlotLabel));
        // For example, a StartingSlotLabel of "RB" gives "Move to Open RB Slot".
        MoveToOpenSlotLabel = "Move to Open " + LineupSwapVM.StartingSlotLabel + " Slot";
        // Status 1 goes to starters, 2 to bench and 3 to IR; an action with any other status lands
        // in no list.
        StartingLineupActions = LineupSwapVM.LineupActions.FindAll(la => la.CurrentRosterStatus == 1);
        BenchActions = LineupSwapVM.LineupActions.FindAll(la => la.CurrentRosterStatus == 2);
        IRActions = LineupSwapVM.LineupActions.FindAll(la => la.CurrentRosterStatus == 3);
        ShowStartersSection = StartingLineupActions.Count > 0;
        ShowBenchSection = BenchActions.Count > 0;
        ShowIRSection = IRActions.Count > 0;
    }

    [RelayCommand]
    async Task ShowPlayerCard(RosteredPlayerViewModel playerSelected)
    {
        if (playerSelected == null)
            return;

        // Set before navigating so that coming back from the player card keeps the current lists.
        doNotRefresh = true;
        var path = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
        await Shell.Current.GoToAsync(path);
    }

    [RelayCommand]
    async Task ExecuteLineupAction(LineupActionForMobile lineupAction)
    {
        if (lineupAction == null)
            return;

        var targetSlotLabel = LineupSwapVM.StartingSlotLabel;
        // Only "FLEX" is rewritten, to "FLX"; every other label is sent unchanged.
        if (targetSlotLabel == "FLEX")
            targetSlotLabel = "FLX";

        var lineupActionInputModel = new LineupActionInputModel();
        lineupActionInputModel.SessionID = SiteSettings.SessionID;
        lineupActionInputModel.LTUID = SiteSettings.LTUID;
        lineupActionInputModel.ActionType = lineupAction.ActionType;
        lineupActionInputModel.PlayerID = lineupAction.TargetPlayer.PlayerID;
        lineupActionInputModel.ActionPlayerIsStarter = lineupAction.CurrentRosterStatus == 1;
        lineupActionInputModel.TargetSlotLabel = targetSlotLabel;

        var message = await calmedorWebService.ExecuteLineupAction(lineupActionInputModel);
        // If the status is false, the page stays open.
        if (message.Status)
            await Close();
    }
}
