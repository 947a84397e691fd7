/*
 * Backs a popup that lists the moves available for one rostered player, identified by
 * App.movePlayerID in the current league, team and week. On appearing it fetches the swap actions
 * from the web API and splits them into starter, bench and IR lists, each with a flag that shows
 * its section only when the list is non-empty. Choosing an action builds a LineupActionInputModel
 * whose extra fields depend on ActionType and sends it; on success the popup clears
 * App.movePlayerID and closes itself. Opening a player card sets doNotRefresh so that returning to
 * the popup skips one reload.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CALMEDOR.Services;
using CALMEDOR.Shared.GoogleAnalyticsHelper;
using CALMEDOR.Shared.Models;
using Humanizer;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Services;
using CALMEDOR.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class MovePlayerPopupViewModel : ViewModelBase
    {
        /// <summary>
        /// One-shot flag: ShowPlayerCard sets it before navigating away, and the next Appearing
        /// clears it and skips Refresh so the lists already shown are kept.
        /// </summary>
        public bool doNotRefresh;
        /// <summary>
        /// Read by Refresh to skip the API call when offline; Appearing and the connectivity
        /// handler write the field directly.
        /// </summary>
        private bool networkConnectionFound = true;
        private bool loading = true;
        private LineupSwapViewModelForMobile lineupSwapVM;
        private RosteredPlayerViewModel actionPlayer;
        /// <summary>
        /// The three lists are filtered from one action set, so an action with more than one of the
        /// starter, bench and IR flags set appears in each matching list.
        /// </summary>
        private List<LineupActionForMobile> startingLineupActions;
        private List<LineupActionForMobile> benchActions;
        private List<LineupActionForMobile> irActions;
        private bool showStartersSection;
        private bool showBenchSection;
        private bool showIRSection;

        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set { SetProperty(ref networkConnectionFound, value); }
        }

        public LineupSwapViewModelForMobile LineupSwapVM
        {
            get { return lineupSwapVM; }
            set { SetProperty(ref lineupSwapVM, value); }
        }

        public RosteredPlayerViewModel ActionPlayer
        {
            get { return actionPlayer; }
            set { SetProperty(ref actionPlayer, value); }
        }
        
        public List<LineupActionForMobile> StartingLineupActions
        {
            get { return startingLineupActions; }
            set { SetProperty(ref startingLineupActions, value); }
        }

        public List<LineupActionForMobile> BenchActions
        {
            get { return benchActions; }
            set { SetProperty(ref benchActions, value); }
        }

        public List<LineupActionForMobile> IRActions
        {
            get { return irActions; }
            set { SetProperty(ref irActions, value); }
        }

        public bool ShowStartersSection
        {
            get { return showStartersSection; }
            set { SetProperty(ref showStartersSection, value); }
        }

        public bool ShowBenchSection
        {
            get { return showBenchSection; }
            set { SetProperty(ref showBenchSection, value); }
        }

        public bool ShowIRSection
        {
            get { return showIRSection; }
            set { SetProperty(ref showIRSection, value); }
        }
        
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand<LineupActionForMobile> ExecuteLineupActionCommand { get; }
        public AsyncCommand<RosteredPlayerViewModel> PlayerCardCommand { get; }


        public MovePlayerPopupViewModel()
        {
            Title = "Move Player Popup";
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            CloseCommand = new AsyncCommand(Close);
            ExecuteLineupActionCommand = new AsyncCommand<LineupActionForMobile>(ExecuteLineupAction);
            PlayerCardCommand = new AsyncCommand<RosteredPlayerViewModel>(ShowPlayerCard);

        }

        async Task Appearing()
        {
            // The network state is read before the doNotRefresh check, so it is current even when
            // the reload is skipped.
            networkConnectionFound = (Connectivity.NetworkAccess == NetworkAccess.Internet);
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            if (doNotRefresh)
            {
                doNotRefresh = false;
                return;
            }
            await Refresh();
            loading = false;
        }

        async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
            }
            else
            {
                networkConnectionFound = false;
            }
        }

        async Task Refresh()
        {
            if (!networkConnectionFound)
                return;

            // The request is built entirely from static App state, so App.movePlayerID must be set
            // before the popup appears.
            LineupSwapVM = await CALMEDORWebAPIService.GetTeamLineupSwapActions(new TeamRosterSwapInputModel(App.leagueID, App.teamID, App.nflWeek, false, App.movePlayerID));
            ActionPlayer = LineupSwapVM.PlayerForAction;

            StartingLineupActions = LineupSwapVM.LineupActions.FindAll(la => la.StartingLineupAction);
            BenchActions = LineupSwapVM.LineupActions.FindAll(la => la.BenchAction);
            IRActions = LineupSwapVM.LineupActions.FindAll(la => la.IRAction);

            // For example, 3 bench actions and 0 IR actions make the bench section visible and
            // hide the IR section.
            ShowStartersSection = StartingLineupActions.Count > 0;
            ShowBenchSection = BenchActions.Count > 0;
            ShowIRSection = IRActions.Count > 0;
        }

        async Task ShowPlayerCard(RosteredPlayerViewModel playerSelected)
        {
            if (playerSelected == null)
                return;
            doNotRefresh = true;
            // The literal {1} interpolates as the constant 1, so league 12 and player "abc" give
            // "PlayerCardPage?SourcePageID=1&LeagueID=12&PlayerID=abc".
            string route = @$"{nameof(PlayerCardPage)}?SourcePageID={1}&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(route);
        }

        async Task ExecuteLineupAction(LineupActionForMobile lineupAction)
        {
            if (lineupAction == null)
                return;

            // Unused slot and player fields are sent as empty strings, never null, and only the
            // switch below fills those that apply.
            LineupActionInputModel lineupActionInput = new LineupActionInputModel();
            lineupActionInput.LeagueID = App.leagueID;
            lineupActionInput.TeamID = App.teamID;
            lineupActionInput.ActionType = lineupAction.ActionType;
            lineupActionInput.PlayerID = this.LineupSwapVM.PlayerForAction.PlayerID;
            lineupActionInput.ActionPlayerIsStarter = this.LineupSwapVM.Starter;
            lineupActionInput.ActionPlayerSlotLabel = String.Empty;
            lineupActionInput.TargetSlotLabel = String.Empty;
            lineupActionInput.PlayerIDSwappingWith = String.Empty;

            // Types 2 and 3 read TargetStartingSlot, and types 3, 4 and 7 read TargetPlayer, so
            // those must be non-null for those types; any other type is sent with only the base
            // fields.
            switch (lineupAction.ActionType)
            {
                case 2:
                {
                    lineupActionInput.TargetSlotLabel = lineupAction.TargetStartingSlot.SlotLabelForAPI;
                    break;
                }
                case 3:
                {
                    lineupActionInput.ActionPlayerSlotLabel = this.LineupSwapVM.StartingSlotLabel;
                    lineupActionInput.TargetSlotLabel = lineupAction.TargetStartingSlot.SlotLabelForAPI;
                    lineupActionInput.PlayerIDSwappingWith = lineupAction.TargetPlayer.PlayerID;
                    break;
                }
                case 4:
                {
                    lineupActionInput.ActionPlayerSlotLabel = this.LineupSwapVM.StartingSlotLabel;
                    lineupActionInput.PlayerIDSwappingWith = lineupAction.TargetPlayer.PlayerID;
                    break;
                }
                case 7:
                {
                    lineupActionInput.PlayerIDSwappingWith = lineupAction.TargetPlayer.PlayerID;
                    break;
                }
            }

            var lineupActionOutput = await CALMEDORWebAPIService.ExecuteLineupAction(lineupActionInput);
            // On failure the popup stays open and App.movePlayerID is kept, so another action can
            // be chosen for the same player.
            if(lineupActionOutput.Status)
            {
                await Close();
            }
        }

        async Task Close()
        {
            // The selected player is cleared before the popup is popped, so the next popup that
            // opens does not reuse the old ID.
            App.movePlayerID = string.Empty;
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
