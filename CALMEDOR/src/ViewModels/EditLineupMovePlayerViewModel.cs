/*
 * Drives a page that lists the lineup moves open to one rostered player and carries out the one
 * the user picks. Each time the page appears it subscribes to connectivity changes. Unless it is
 * coming back from the player card, it asks the web API for swap actions for the player whose ID
 * is in App.movePlayerID. It then splits those actions into starter, bench and IR lists, and the
 * size of each list decides whether its section shows. Picking an action builds a
 * LineupActionInputModel from that action and the fetched swap data and sends it; on success it
 * clears App.movePlayerID and navigates back.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class EditLineupMovePlayerViewModel : ViewModelBase
    {
        #region Properties
        /// <summary>
        /// One-shot flag: ShowPlayerCard sets it just before opening the player card. The next
        /// Appearing clears it and returns before Refresh, so the lists already fetched stay on
        /// screen.
        /// </summary>
        public bool doNotRefresh = false;
        /// <summary>
        /// Starts true; Refresh returns early while this is false, leaving whatever lists were
        /// loaded before.
        /// </summary>
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set => SetProperty(ref networkConnectionFound, value);
        }
        private bool loading = true;
        private LineupSwapViewModelForMobile lineupSwapVM;
        public LineupSwapViewModelForMobile LineupSwapVM
        {
            get { return lineupSwapVM; }
            set => SetProperty(ref lineupSwapVM, value);
        }
        private RosteredPlayerViewModel actionPlayer;
        public RosteredPlayerViewModel ActionPlayer
        {
            get { return actionPlayer; }
            set => SetProperty(ref actionPlayer, value);
        }
        private List<LineupActionForMobile> startingLineupActions;
        public List<LineupActionForMobile> StartingLineupActions
        {
            get { return startingLineupActions; }
            set => SetProperty(ref startingLineupActions, value);
        }
        private List<LineupActionForMobile> benchActions;
        public List<LineupActionForMobile> BenchActions
        {
            get { return benchActions; }
            set => SetProperty(ref benchActions, value);
        }
        private List<LineupActionForMobile> irActions;
        public List<LineupActionForMobile> IRActions
        {
            get { return irActions; }
            set => SetProperty(ref irActions, value);
        }
        private bool showStartersSection;
        public bool ShowStartersSection
        {
            get { return showStartersSection; }
            set => SetProperty(ref showStartersSection, value);
        }
        private bool showBenchSection;
        public bool ShowBenchSection
        {
            get { return showBenchSection; }
            set => SetProperty(ref showBenchSection, value);
        }
        private bool showIRSection;
        public bool ShowIRSection
        {
            get { return showIRSection; }
            set => SetProperty(ref showIRSection, value);
        }
        #endregion

        #region Constructor
        public EditLineupMovePlayerViewModel()
        {
            Title = "Move Player";
            // With allowsMultipleExecutions false, a command cannot start again while its previous
            // task is still running, so repeated taps do not send duplicate requests or
            // navigations.
            PageAppearingCommand = new AsyncCommand(Appearing, allowsMultipleExecutions: false);
            PageDisappearingCommand = new AsyncCommand(Disappearing, allowsMultipleExecutions: false);
            CloseCommand = new AsyncCommand(Close, allowsMultipleExecutions: false);
            ExecuteLineupActionCommand = new AsyncCommand<LineupActionForMobile>(ExecuteLineupAction, allowsMultipleExecutions: false);
            PlayerCardCommand = new AsyncCommand<RosteredPlayerViewModel>(ShowPlayerCard, allowsMultipleExecutions: false);
        }
        #endregion

        #region Commands
        #region Inherited
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        #endregion

        #region New
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand<LineupActionForMobile> ExecuteLineupActionCommand { get; }
        public AsyncCommand<RosteredPlayerViewModel> PlayerCardCommand { get; }
        #endregion
        #endregion

        #region Methods
        private async Task Appearing()
        {
            /// Verify NetWork Connectivity
            networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            // Subscribes on every appearance, and Disappearing removes one subscription, so the
            // handler is attached once as long as appearing and disappearing alternate.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            if (doNotRefresh)
            {
                doNotRefresh = false;
                return;
            }
            await Refresh();
            loading = false;
        }
        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
                return;
            }
            networkConnectionFound = false;
        }
        /// <summary>
        /// Fetches the swap actions for App.movePlayerID in the current league, team and week. An
        /// action with several flags set lands in each matching list. For example, three starter
        /// actions and no bench actions give ShowStartersSection true and ShowBenchSection false.
        /// </summary>
        private async Task Refresh()
        {
            if (!networkConnectionFound)
            {
                return;
            }
            /// GetTeamLineupSwapActions
            LineupSwapVM =
                await CALMEDORWebAPIService.GetTeamLineupSwapActions(
                    new TeamRosterSwapInputModel(App.leagueID, App.teamID, App.nflWeek, false, App.movePlayerID));
            // The player being moved, shown at the top of the page and used later as the PlayerID
            // of the executed action.
            ActionPlayer = LineupSwapVM.PlayerForAction;
            StartingLineupActions = LineupSwapVM.LineupActions.FindAll(la => la.StartingLineupAction == true);
            BenchActions = LineupSwapVM.LineupActions.FindAll(la => la.BenchAction == true);
            IRActions = LineupSwapVM.LineupActions.FindAll(la => la.IRAction == true);
            ShowStartersSection = (StartingLineupActions.Count > 0);
            ShowBenchSection = (BenchActions.Count > 0);
            ShowIRSection = (IRActions.Count > 0);
        }
        /// <summary>
        /// Ignores a null selection; otherwise it opens the player card, passing the league and
        /// player IDs in the query string.
        /// </summary>
        private async Task ShowPlayerCard(RosteredPlayerViewModel playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }
            /// Set doNotRefresh so we retain info when returning to this page
            doNotRefresh = true;
            var pageToGoTo = $"{PageIdentifier.PlayerCardPage}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(pageToGoTo);
        }
        /// <summary>
        /// Every optional field is first set to an empty string, so only the fields that a given
        /// action type fills carry values. ActionType 2 sends only the target slot; 3 sends both
        /// slot labels and the other player; 4 sends the moving player's slot and the other player;
        /// 7 sends only the other player. Any other type sends just the IDs and the starter flag.
        /// </summary>
        private async Task ExecuteLineupAction(LineupActionForMobile lineupAction)
        {
            if (lineupAction == null)
            {
                return;
            }
            LineupActionInputModel lineupActionToExecute = new LineupActionInputModel();
            lineupActionToExecute.LeagueID = App.leagueID;
            lineupActionToExecute.TeamID = App.teamID;
            lineupActionToExecute.ActionType = lineupAction.ActionType;
            // Reads LineupSwapVM, so Refresh must have loaded swap data before an action can be
            // executed.
            lineupActionToExecute.PlayerID = LineupSwapVM.PlayerForAction.PlayerID;
            lineupActionToExecute.ActionPlayerIsStarter = LineupSwapVM.Starter;
            lineupActionToExecute.ActionPlayerSlotLabel = string.Empty;
            lineupActionToExecute.TargetSlotLabel = string.Empty;
            lineupActionToExecute.PlayerIDSwappingWith = string.Empty;
            if (lineupAction.ActionType == 2) /// MoveToStarter
            {
                lineupActionToExecute.TargetSlotLabel = lineupAction.TargetStartingSlot.SlotLabelForAPI;
            }
            else if (lineupAction.ActionType == 3) /// SwapStarters
            {
                lineupActionToExecute.ActionPlayerSlotLabel = LineupSwapVM.StartingSlotLabel;
                lineupActionToExecute.TargetSlotLabel = lineupAction.TargetStartingSlot.SlotLabelForAPI;
                lineupActionToExecute.PlayerIDSwappingWith = lineupAction.TargetPlayer.PlayerID;
            }
            else if (lineupAction.ActionType == 4) /// SwapStarterForBenched
            {
                lineupActionToExecute.ActionPlayerSlotLabel = LineupSwapVM.StartingSlotLabel;
                lineupActionToExecute.PlayerIDSwappingWith = lineupAction.TargetPlayer.PlayerID;
            }
            else if (lineupAction.ActionType == 7) /// MoveToBench
            {
                lineupActionToExecute.PlayerIDSwappingWith = lineupAction.TargetPlayer.PlayerID;
            }
            var ar = await CALMEDORWebAPIService.ExecuteLineupAction(lineupActionToExecute);
            // When Status is false nothing else happens: the page stays open with the same actions
            // and no message is shown.
            if (ar.Status == true)
            {
                await Close();
            }
        }
        /// <summary>
        /// Clears App.movePlayerID before popping one level with "..", so the moved player's ID
        /// does not remain set after this page closes.
        /// </summary>
        private async Task Close()
        {
            App.movePlayerID = string.Empty;
            await Shell.Current.GoToAsync("..");
        }
        #endregion
    }
}
