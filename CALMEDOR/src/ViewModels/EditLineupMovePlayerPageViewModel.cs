/*
 * Backs a page that lists lineup moves available for one rostered player and carries out the one
 * the user picks. On appearing, Refresh fetches the swap options for the player in
 * SiteSettings.MovePlayerID and splits them into starter, bench and IR lists, each shown only when
 * non-empty. Choosing an action builds a LineupActionInputModel from the loaded LineupSwapVM and
 * closes the page when the service reports success. Opening a player card sets doNotRefresh, so
 * the next appearing event skips one reload.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(Mode), nameof(Mode))]
    [INotifyPropertyChanged]
    public partial class EditLineupMovePlayerPageViewModel : BaseViewModel
    {
        public string Mode { get; set; } = "MOVE";

        /// <summary>
        /// One-shot flag: set before leaving for a player card and cleared by the next
        /// AppearingAsync, so returning keeps the current lists instead of fetching again.
        /// </summary>
        public bool doNotRefresh = false;

        private readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        LineupSwapViewModelForMobile lineupSwapVM;

        [ObservableProperty]
        RosteredPlayerViewModel actionPlayer;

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

        public EditLineupMovePlayerPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task AppearingAsync()
        {
            try
            {
                // The flag is reset before returning, so only the first appearance after a player
                // card is skipped.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }
                await Refresh();
            }
            catch (Exception)
            {
                // Any exception from the fetch ends the command quietly, leaving whatever
                // properties were already assigned.
                return;
            }
        }

        [RelayCommand]
        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        async Task Refresh()
        {
            // Every input comes from SiteSettings except superflexLeague, which is always sent as
            // false.
            LineupSwapVM = await calmedorWebService.GetTeamLineupSwapActions(new TeamRosterSwapInputModel(SiteSettings.LeagueID, SiteSettings.TeamID, SiteSettings.NFLWeek, superflexLeague: false, SiteSettings.MovePlayerID));
            this.ActionPlayer = LineupSwapVM.PlayerForAction;
            // FindAll filters each flag separately, so an action with several flags set appears in
            // several lists, and one with none appears in no list.
            StartingLineupActions = LineupSwapVM.LineupActions.FindAll(la => la.StartingLineupAction);
            BenchActions = LineupSwapVM.LineupActions.FindAll(la => la.BenchAction);
            IRActions = LineupSwapVM.LineupActions.FindAll(la => la.IRAction);
            // Each section is hidden when its list is empty.
            ShowStartersSection = StartingLineupActions.Count > 0;
            ShowBenchSection = BenchActions.Count > 0;
            ShowIRSection = IRActions.Count > 0;
        }

        [RelayCommand]
        async Task ShowPlayerCard(RosteredPlayerViewModel playerSelected)
        {
            if (playerSelected == null)
                return;
            doNotRefresh = true;

            string url = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(url);
        }

        [RelayCommand]
        async Task ExecuteLineupAction(LineupActionForMobile lineupAction)
        {
            if (lineupAction == null)
                return;

            LineupActionInputModel model = new LineupActionInputModel();
            model.SessionID = SiteSettings.SessionID;
            model.LTUID = SiteSettings.LTUID;
            
            model.ActionType = lineupAction.ActionType;
            model.PlayerID = LineupSwapVM.PlayerForAction.PlayerID;
            model.ActionPlayerIsStarter = LineupSwapVM.Starter;
            // Labels and swap partner default to empty strings, so action types the switch does
            // not name send only the action type, player and starter flag.
            model.ActionPlayerSlotLabel = string.Empty;
            model.TargetSlotLabel = string.Empty;
            model.PlayerIDSwappingWith = string.Empty;

            // Each listed action type copies a different subset of slot labels and target player
            // from the chosen action and LineupSwapVM.
            switch (lineupAction.ActionType)
            {
                case 2:
                    model.TargetSlotLabel = lineupAction.TargetStartingSlot.SlotLabelForAPI;
                    break;
                case 3:
                    model.ActionPlayerSlotLabel = LineupSwapVM.StartingSlotLabel;
                    model.TargetSlotLabel = lineupAction.TargetStartingSlot.SlotLabelForAPI;
                    model.PlayerIDSwappingWith = lineupAction.TargetPlayer.PlayerID;
                    break;
                case 4:
                    model.ActionPlayerSlotLabel = LineupSwapVM.StartingSlotLabel;
                    model.PlayerIDSwappingWith = lineupAction.TargetPlayer.PlayerID;
                    break;
                case 7:
                    model.PlayerIDSwappingWith = lineupAction.TargetPlayer.PlayerID;
                    break;
                default:
                    break;
            }

            var status = await calmedorWebService.ExecuteLineupAction(model);
            // On a false status the page stays open and is not refreshed.
            if (status.Status == true)
                await Close();
        }
    }
}
