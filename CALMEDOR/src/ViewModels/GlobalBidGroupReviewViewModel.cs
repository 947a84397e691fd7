/*
 * Drives the review step of building a global bid group: it shows the group's requested and drop
 * players in priority order and the proposed per-league bid groups the web API builds from them.
 * Appearing copies App.CurrentGlobalBidGroup into CurrentGlobalBidGroup, loads the bidding state,
 * fetches the proposed league groups and snapshots each league's exclude flag. Reorder and remove
 * commands edit the group in memory and replace CurrentGlobalBidGroup with a copy so bindings
 * refresh. Any full reload saves the players to the server first, so the proposals reflect local
 * edits. Per-league edits go through popups and then refetch only that league's proposal.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class GlobalBidGroupReviewViewModel : ViewModelBase
    {
        /// <summary>
        /// When true, the next Appearing skips the whole reload and clears the flag, so the page
        /// keeps its current state for that one return.
        /// </summary>
        public bool doNotRefresh = false;
        public bool biddingEnabled = false;
        public bool biddingDisabled = false;
        public bool showAvailablePlayers = false;
        public bool showYourLeagues = false;
        public bool orderTeamsByUsersSortOrder = false;
        public bool hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers = false;

        string stepNumber;
        string biddingDisabledMessage;
        string createBidGroupsButtonLabel;

        CreateGlobalBidGroupVM createGlobalBidGroupVM;
        GlobalBidGroup currentGlobalBidGroup;

        /// <summary>
        /// Each league's exclude flag as captured when Appearing last finished a load;
        /// SaveLeaguesWhereExludeStatusHasChanged compares the live flags against this list.
        /// </summary>
        List<ProposedLeagueBidGroupOriginalValue> ProposedLeagueBidGroupOriginalValues;

        bool networkConnectionFound = true;
        /// <summary>
        /// Raises the change for NetworkConnectionNotFound as well, because that property is
        /// computed from the same field and has no setter of its own.
        /// </summary>
        public bool NetworkConnectionFound { get => networkConnectionFound; set { SetProperty(ref networkConnectionFound, value); OnPropertyChanged("NetworkConnectionNotFound"); } }
        public bool NetworkConnectionNotFound { get { return !networkConnectionFound; } }
        public bool loadingScreen = true;

        /// <summary>
        /// The four player properties below read the backing field, so a new group must announce
        /// them too or the view keeps showing the old players.
        /// </summary>
        public GlobalBidGroup CurrentGlobalBidGroup { get => currentGlobalBidGroup; set { SetProperty(ref currentGlobalBidGroup, value); OnPropertyChanged("PrimaryPlayer"); OnPropertyChanged("ContingencyPlayers"); OnPropertyChanged("PrimaryPlayerSet"); OnPropertyChanged("ContingencyPlayersSet"); } }
        /// <summary>
        /// Index 0 of the requested list is the primary player. When there is no group or the list
        /// is empty, an empty instance is returned rather than null, so bindings always have an
        /// object.
        /// </summary>
        public GlobalBidGroupRequestedPlayer PrimaryPlayer { get { if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0) { return currentGlobalBidGroup.GlobalBidGroupRequestedPlayers[0]; } return new GlobalBidGroupRequestedPlayer(); } }
        /// <summary>
        /// Every requested player after the first is a contingency. For example, with 4 requested
        /// players, GetRange(1, 3) returns the entries at indices 1 to 3. Fewer than 2 players
        /// gives an empty list.
        /// </summary>
        public List<GlobalBidGroupRequestedPlayer> ContingencyPlayers { get { if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1) { int resultCount = currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count - 1; return currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.GetRange(1, resultCount); } return new List<GlobalBidGroupRequestedPlayer>(); } }
        public bool PrimaryPlayerSet { get { if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0) { return true; } return false; } }
        public bool ContingencyPlayersSet { get { if (currentGlobalBidGroup != null && currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1) { return true; } return false; } }
        
        public string StepNumber { get => stepNumber; set => SetProperty(ref stepNumber, value); }
        public bool BiddingEnabled { get => biddingEnabled; set => SetProperty(ref biddingEnabled, value); }
        public bool BiddingDisabled { get => biddingDisabled; set => SetProperty(ref biddingDisabled, value); }
        public string BiddingDisabledMessage { get => biddingDisabledMessage; set => SetProperty(ref biddingDisabledMessage, value); }
        public string CreateBidGroupsButtonLabel { get => createBidGroupsButtonLabel; set => SetProperty(ref createBidGroupsButtonLabel, value); }
        /// <summary>
        /// Only a real change triggers a reload. The returned task is not awaited, so the setter
        /// returns before the server reload finishes.
        /// </summary>
        public bool OrderTeamsByUsersSortOrder { get => orderTeamsByUsersSortOrder; set { if (value != orderTeamsByUsersSortOrder) { orderTeamsByUsersSortOrder = value; UpdateProposedLeagueBidGroups(); } } }
        /// <summary>
        /// Same pattern as OrderTeamsByUsersSortOrder: a changed value starts an unawaited reload
        /// that passes the new flag to the server.
        /// </summary>
        public bool HideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers { get => hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers; set { if (value != hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers) { hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers = value; UpdateProposedLeagueBidGroups(); } } }
        /// <summary>
        /// One entry per league type, each holding that type's proposed league bid groups
        /// (UsersTeamsBidGroups). It is replaced as a whole by full reloads and re-raised after
        /// single-league updates.
        /// </summary>
        public ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup> ProposedLeagueBidGroups { get; set; }
        
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand ReturnToBidGroupsLandingCommand { get; }
        public AsyncCommand<string> ShowRequestedPlayerAvailabilityCommand { get; }
        public AsyncCommand<string> ShowDropPlayerAvailabilityCommand { get; }
        public AsyncCommand<ProposedLeagueBidGroup> ExcludeLeagueFromBidGroupCreationCommand { get; }
        public AsyncCommand PreviewCreateLeagueBidGroupsCommand { get; }
        public AsyncCommand<GlobalBidGroupRequestedPlayer> MoveRequestedPlayerDownCommand { get; }
        public AsyncCommand<GlobalBidGroupRequestedPlayer> MoveRequestedPlayerUpCommand { get; }
        public AsyncCommand<GlobalBidGroupRequestedPlayer> RemoveRequestedPlayerCommand { get; }
        public AsyncCommand<GlobalBidGroupDropPlayer> MoveDropPlayerDownCommand { get; }
        public AsyncCommand<GlobalBidGroupDropPlayer> MoveDropPlayerUpCommand { get; }
        public AsyncCommand<GlobalBidGroupDropPlayer> RemoveDropPlayerCommand { get; }
        public AsyncCommand<ProposedLeagueBidGroup_RequestedPlayer> EditPlayerBidAmountForLeagueCommand { get; }
        public AsyncCommand<ProposedLeagueBidGroup> EditDropPlayersForLeagueCommand { get; }
        public AsyncCommand RefreshProposedLeagueBidGroupsCommand { get; }
        public AsyncCommand GoToPreviousStepCommand { get; }

        public GlobalBidGroupReviewViewModel()
        {
            Title = "Global Bid Group Review";
            ProposedLeagueBidGroups = new ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);            
            ReturnToBidGroupsLandingCommand = new AsyncCommand(ReturnToBidGroupsLanding);
            ShowRequestedPlayerAvailabilityCommand = new AsyncCommand<string>(ShowRequestedPlayerAvailability);
            ShowDropPlayerAvailabilityCommand = new AsyncCommand<string>(ShowDropPlayerAvailability);
            ExcludeLeagueFromBidGroupCreationCommand = new AsyncCommand<ProposedLeagueBidGroup>(ExcludeLeagueFromBidGroupCreation);
            PreviewCreateLeagueBidGroupsCommand = new AsyncCommand(PreviewCreateLeagueBidGroups);
            MoveRequestedPlayerUpCommand = new AsyncCommand<GlobalBidGroupRequestedPlayer>(MoveRequestedPlayerUp);
            MoveRequestedPlayerDownCommand = new AsyncCommand<GlobalBidGroupRequestedPlayer>(MoveRequestedPlayerDown);
            RemoveRequestedPlayerCommand = new AsyncCommand<GlobalBidGroupRequestedPlayer>(RemoveRequestedPlayer);
            MoveDropPlayerUpCommand = new AsyncCommand<GlobalBidGroupDropPlayer>(MoveDropPlayerUp);
            MoveDropPlayerDownCommand = new AsyncCommand<GlobalBidGroupDropPlayer>(MoveDropPlayerDown);
            RemoveDropPlayerCommand = new AsyncCommand<GlobalBidGroupDropPlayer>(RemoveDropPlayer);
            EditPlayerBidAmountForLeagueCommand = new AsyncCommand<ProposedLeagueBidGroup_RequestedPlayer>(EditPlayerBidAmountForLeague);
            EditDropPlayersForLeagueCommand = new AsyncCommand<ProposedLeagueBidGroup>(EditDropPlayersForLeague);
            RefreshProposedLeagueBidGroupsCommand = new AsyncCommand(RefreshProposedLeagueBidGroups);
            GoToPreviousStepCommand = new AsyncCommand(GoToPreviousStep);
        }

        /// <summary>
        /// Runs on every appearance. It checks connectivity, then, unless doNotRefresh is set,
        /// rebuilds everything from the server. Any exception in the load shows an alert and
        /// navigates back one level.
        /// </summary>
        async Task Appearing()
        {
            try
            {
                // Assigns the field directly, so no change notification is raised here. Later
                // changes arrive through Connectivity_ConnectivityChanged, which goes through the
                // property.
                networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                // Subscribed on every appearance; Disappearing removes it, so the two must stay
                // paired to avoid duplicate handlers.
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                // Sorts the shared group before it is taken as the current group, so index 0 and
                // the order of the lists match priority from the start.
                App.CurrentGlobalBidGroup.SortPlayersByPriority();
                CurrentGlobalBidGroup = App.CurrentGlobalBidGroup;
                // This response supplies the system bidding state used below. It must arrive
                // before the proposals are loaded.
                createGlobalBidGroupVM = await CALMEDORWebAPIService.GetCreateGlobalBidGroupVM(new GlobalBidGroupInputModel(App.sessionID, App.CurrentGlobalBidGroup.GlobalBidGroupID));
                if (createGlobalBidGroupVM.SystemBiddingState.BiddingOpen)
                {
                    BiddingDisabled = false;
                }
                else
                {
                    BiddingDisabled = true;
                }

                // Open bidding shows step "3". Closed bidding instead shows the server's status
                // message, and StepNumber keeps its previous value.
                if (createGlobalBidGroupVM.SystemBiddingState.BiddingOpen)
                {
                    StepNumber = "3";
                }
                else
                {
                    BiddingDisabledMessage = createGlobalBidGroupVM.SystemBiddingState.StatusMessage;
                }

                CreateBidGroupsButtonLabel = CurrentGlobalBidGroup.LeagueBidGroupsCreated ? "Submit" : "Submit";
                // Saves the current players and loads the proposals. It must finish before the
                // snapshot below, which reads the loaded proposals.
                await UpdateProposedLeagueBidGroups();

                // A fresh snapshot is taken after each full load here. Reloads triggered by the
                // refresh command or the sort and hide flags do not retake it.
                ProposedLeagueBidGroupOriginalValues = new List<ProposedLeagueBidGroupOriginalValue>();
                foreach (var proposedLeagueTypeGroup in ProposedLeagueBidGroups)
                {
                    foreach (var proposedBidGroup in proposedLeagueTypeGroup.UsersTeamsBidGroups)
                    {
                        ProposedLeagueBidGroupOriginalValues.Add(new ProposedLeagueBidGroupOriginalValue(proposedBidGroup));
                    }
                }
            }
            catch (Exception)
            {
                await Shell.Current.DisplayAlert("Error", "Unable to load the proposed bid groups. Please try again.", "OK");
                await Shell.Current.GoToAsync("..");
            }
            finally
            {
                // Cleared whether the load succeeded, failed or was skipped by doNotRefresh.
                loadingScreen = false;
            }
        }

        /// <summary>
        /// playerID must match a requested player in the current group, because the found entry's
        /// BidAmount is read directly. The command completes only when the popup closes.
        /// </summary>
        async Task ShowRequestedPlayerAvailability(string playerID)
        {
            var targetPlayer = currentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(p => p.PlayerID == playerID);
            var popup = new GlobalBidGroupPlayerAvailabilityPopup();
            var viewModel = new GlobalBidGroupPlayerAvailabilityPopupViewModel();
            popup.BindingContext = viewModel;
            viewModel.TargetPlayer = targetPlayer;
            viewModel.TargetPlayerBidAmount = targetPlayer.BidAmount;
            await PopupNavigation.Instance.PushAsync(popup);
            await popup.PopupClosedTask;
        }

        /// <summary>
        /// Looks up the drop player by ID and opens the rostered-status popup for it, awaiting its
        /// closing like the requested-player version.
        /// </summary>
        async Task ShowDropPlayerAvailability(string playerID)
        {
            var targetPlayer = currentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == playerID);
            var popup = new GlobalBidGroupPlayerRosteredPopup();
            var viewModel = new GlobalBidGroupPlayerRosteredPopupViewModel();
            popup.BindingContext = viewModel;
            viewModel.TargetPlayer = targetPlayer;
            await PopupNavigation.Instance.PushAsync(popup);
            await popup.PopupClosedTask;
        }

        /// <summary>
        /// Saves the group's players before asking for proposals, so the server builds them from
        /// the local order and removals. IsBusy is reset in finally even if either call throws; the
        /// exception itself still reaches the caller.
        /// </summary>
        async Task UpdateProposedLeagueBidGroups()
        {
            IsBusy = true;
            try
            {
            await CALMEDORWebAPIService.SaveGlobalBidGroupPlayers(new GlobalBidGroupInputModel(App.sessionID, CurrentGlobalBidGroup));
            var response = await CALMEDORWebAPIService.GetProposedLeagueBidGroupsForGlobalBidGroupVM(new GlobalBidGroupInputModel(App.sessionID, App.CurrentGlobalBidGroup.GlobalBidGroupID) { OrderByUsersSortOrder = OrderTeamsByUsersSortOrder, HideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers = HideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers });
            // Replaces the whole collection in one operation instead of adding items one by one.
            ProposedLeagueBidGroups.ReplaceRange(response);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Walks every proposed league and sends the exclude state for each whose flag differs from
        /// the snapshot. Leagues absent from the snapshot are skipped.
        /// </summary>
        async Task SaveLeaguesWhereExludeStatusHasChanged()
        {
            foreach (var proposedLeagueTypeGroup in ProposedLeagueBidGroups)
            {
                foreach (var proposedBidGroup in proposedLeagueTypeGroup.UsersTeamsBidGroups)
                {
                    var originalLPBG = ProposedLeagueBidGroupOriginalValues.Find(x => x.LeagueID == proposedBidGroup.Team.LeagueID);
                    if (originalLPBG != null && originalLPBG.ExcludeFromBidGroupCreation != proposedBidGroup.ExcludeFromBidGroupCreation)
                    {
                        await ExcludeLeagueFromBidGroupCreation(proposedBidGroup);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the proposal's current ExcludeFromBidGroupCreation value for its league. It is
        /// bound directly to a command and also reused by the change-detection pass above.
        /// </summary>
        async Task ExcludeLeagueFromBidGroupCreation(ProposedLeagueBidGroup proposedLeagueBidGroup)
        {
            await CALMEDORWebAPIService.SetExcludeStateForProposedLeagueBidGroup(new GlobalBidGroupInputModel(App.sessionID, App.CurrentGlobalBidGroup.GlobalBidGroupID) { LeagueID = proposedLeagueBidGroup.Team.LeagueID, ExcludeFromBidGroupCreation = proposedLeagueBidGroup.ExcludeFromBidGroupCreation });
        }

        async Task PreviewCreateLeagueBidGroups()
        {
            var popup = new GlobalBidGroupConfirmCreateUpdatePopup();
            var viewModel = new GlobalBidGroupConfirmCreateUpdatePopupViewModel();
            popup.BindingContext = viewModel;
            await PopupNavigation.Instance.PushAsync(popup);
            await popup.PopupClosedTask;
        }

        /// <summary>
        /// Swaps priorities with the entry above. For example, priorities A=1, B=2, C=3 with C
        /// moved up give C=2 and B=3, and sorting yields A, C, B. The first entry (index 0) cannot
        /// move.
        /// </summary>
        async Task MoveRequestedPlayerUp(GlobalBidGroupRequestedPlayer player)
        {
            if (player == null)
            {
                return;
            }

            if (CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                var leaguePlayer = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(p => p.PlayerID == player.PlayerID);
                int index = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.IndexOf(leaguePlayer);
                if (index > 0)
                {
                    var priority = leaguePlayer.Priority;
                    // The priorities are changed on the current group before copying, so the copy
                    // carries the swapped values into the sort.
                    CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[index].Priority = priority - 1;
                    CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[index - 1].Priority = priority;
                    var updatedGroup = CurrentGlobalBidGroup.DeepCopy();
                    updatedGroup.SortPlayersByPriority();
                    // Assigning a different instance makes SetProperty raise change notifications,
                    // which the in-place edit alone would not.
                    CurrentGlobalBidGroup = updatedGroup;
                }
            }
        }

        /// <summary>
        /// Mirror of MoveRequestedPlayerUp. Despite its name, maxPriority is the last index, so the
        /// last entry cannot move down. For example, with 3 players, index 2 fails 2 &lt; 2.
        /// </summary>
        async Task MoveRequestedPlayerDown(GlobalBidGroupRequestedPlayer player)
        {
            if (player == null)
            {
                return;
            }

            if (CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                var maxPriority = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count - 1;
                var leaguePlayer = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(p => p.PlayerID == player.PlayerID);
                var index = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.IndexOf(leaguePlayer);
                // Find returned an existing entry because Exists passed, so index is not -1 in
                // practice. Together with the bound, this check only allows a real neighbour
                // below.
                if (index != -1 && index < maxPriority)
                {
                    var priority = leaguePlayer.Priority;
                    CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[index].Priority = priority + 1;
                    CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[index + 1].Priority = priority;
                    var updatedGroup = CurrentGlobalBidGroup.DeepCopy();
                    updatedGroup.SortPlayersByPriority();
                    CurrentGlobalBidGroup = updatedGroup;
                }
            }
        }

        /// <summary>
        /// Removes every requested entry with that PlayerID from a copy, re-sorts it and swaps it
        /// in, so duplicates by ID are removed together.
        /// </summary>
        async Task RemoveRequestedPlayer(GlobalBidGroupRequestedPlayer player)
        {
            if (player == null)
            {
                return;
            }

            if (CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                var updatedGroup = CurrentGlobalBidGroup.DeepCopy();
                updatedGroup.GlobalBidGroupRequestedPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
                updatedGroup.SortPlayersByPriority();
                CurrentGlobalBidGroup = updatedGroup;
            }
        }

        /// <summary>
        /// Same priority swap as MoveRequestedPlayerUp, applied to the drop-player list.
        /// </summary>
        async Task MoveDropPlayerUp(GlobalBidGroupDropPlayer player)
        {
            if (player == null)
            {
                return;
            }

            if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                var leaguePlayer = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID);
                int index = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.IndexOf(leaguePlayer);
                if (index > 0)
                {
                    var priority = leaguePlayer.Priority;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[index].Priority = priority - 1;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[index - 1].Priority = priority;
                    var updatedGroup = CurrentGlobalBidGroup.DeepCopy();
                    updatedGroup.SortPlayersByPriority();
                    CurrentGlobalBidGroup = updatedGroup;
                }
            }
        }

        /// <summary>
        /// Same bounded swap as MoveRequestedPlayerDown, applied to the drop-player list; the last
        /// drop player cannot move down.
        /// </summary>
        async Task MoveDropPlayerDown(GlobalBidGroupDropPlayer player)
        {
            if (player == null)
            {
                return;
            }

            if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                var maxPriority = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Count - 1;
                var leaguePlayer = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID);
                var index = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.IndexOf(leaguePlayer);
                if (index != -1 && index < maxPriority)
                {
                    var priority = leaguePlayer.Priority;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[index].Priority = priority + 1;
                    CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[index + 1].Priority = priority;
                    var updatedGroup = CurrentGlobalBidGroup.DeepCopy();
                    updatedGroup.SortPlayersByPriority();
                    CurrentGlobalBidGroup = updatedGroup;
                }
            }
        }

        /// <summary>
        /// Removes all drop entries with that PlayerID from a copy, then re-sorts it and swaps it
        /// in.
        /// </summary>
        async Task RemoveDropPlayer(GlobalBidGroupDropPlayer player)
        {
            if (player == null)
            {
                return;
            }

            if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                var updatedGroup = CurrentGlobalBidGroup.DeepCopy();
                updatedGroup.GlobalBidGroupDropPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
                updatedGroup.SortPlayersByPriority();
                CurrentGlobalBidGroup = updatedGroup;
            }
        }

        /// <summary>
        /// Looks up the FAAB balance of the team in the player's league to pass as the popup's
        /// limit. It then saves the new amount for that league and refreshes only that league's
        /// proposal.
        /// </summary>
        async Task EditPlayerBidAmountForLeague(ProposedLeagueBidGroup_RequestedPlayer player)
        {
            var leagueFAABBalance = 0;
            foreach (var proposedLeagueTypeGroup in ProposedLeagueBidGroups.ToList())
            {
                foreach (var proposedBidGroup in proposedLeagueTypeGroup.UsersTeamsBidGroups)
                {
                    if (proposedBidGroup.Team.LeagueID == player.LeagueID)
                    {
                        leagueFAABBalance = proposedBidGroup.Team.FAABBalance;
                        break;
                    }
                }
                // The outer loop stops only once a positive balance has been found. A matching
                // team with a zero balance leaves the value at 0, and the popup receives 0.
                if (leagueFAABBalance > 0)
                {
                    break;
                }
            }

            var popup = new GlobalBidGroupEditBidAmountPopup();
            var viewModel = new GlobalBidGroupEditBidAmountPopupViewModel() { PlayerEditing = player, LeagueFAABBalance = leagueFAABBalance };
            popup.BindingContext = viewModel;
            await PopupNavigation.Instance.PushAsync(popup);
            var saveResult = await popup.PopupClosedTask;

            // The popup's result is treated as the chosen amount. An unchanged amount makes no
            // server call and no refresh.
            if (saveResult != player.BidAmount)
            {
                await CALMEDORWebAPIService.SetRequestedPlayerBidAmountForProposedLeagueBidGroupAmmendment(new GlobalBidGroupInputModel(App.sessionID, App.CurrentGlobalBidGroup.GlobalBidGroupID) { LeagueID = player.LeagueID, PlayerID = player.PlayerID, BidAmount = saveResult });
                await UpdateProposedBidGroupForLeagueInGlobalBidGroupVM(player.LeagueID);
            }
        }

        /// <summary>
        /// The popup signals a save by returning the string "updated". Any other result leaves the
        /// proposal as shown.
        /// </summary>
        async Task EditDropPlayersForLeague(ProposedLeagueBidGroup proposedLeagueBidGroup)
        {
            var popup = new GlobalBidGroupEditDropPlayersPopup();
            var viewModel = new GlobalBidGroupEditDropPlayersPopupViewModel() { ProposedBidGroupEditing = proposedLeagueBidGroup };
            popup.BindingContext = viewModel;
            await PopupNavigation.Instance.PushAsync(popup);
            var saveResult = await popup.PopupClosedTask;

            if (saveResult == "updated")
            {
                await UpdateProposedBidGroupForLeagueInGlobalBidGroupVM(proposedLeagueBidGroup.Team.LeagueID);
            }
        }

        /// <summary>
        /// Fetches one league's proposal and swaps it into the first league-type group that
        /// contains that league. If no group contains it, nothing is replaced, but the collection
        /// is still re-raised.
        /// </summary>
        async Task UpdateProposedBidGroupForLeagueInGlobalBidGroupVM(int leagueID)
        {
            var reponse = await CALMEDORWebAPIService.GetProposedBidGroupForLeagueInGlobalBidGroupVM(new GlobalBidGroupInputModel(App.sessionID, App.CurrentGlobalBidGroup.GlobalBidGroupID) { LeagueID = leagueID });
            ProposedLeagueBidGroup currentProposedBidGroup = null;
            foreach (var proposedLeagueTypeGroup in ProposedLeagueBidGroups.ToList())
            {
                currentProposedBidGroup = proposedLeagueTypeGroup.UsersTeamsBidGroups.FirstOrDefault(x => x.Team.LeagueID == leagueID);
                if (currentProposedBidGroup != null)
                {
                    var index = proposedLeagueTypeGroup.UsersTeamsBidGroups.IndexOf(currentProposedBidGroup);
                    proposedLeagueTypeGroup.UsersTeamsBidGroups[index] = reponse;
                    break;
                }
            }

            // Replacing the collection with its own items raises a collection-change notification,
            // so the view rebinds and picks up the swapped inner entry.
            var tempList = ProposedLeagueBidGroups.ToList();
            ProposedLeagueBidGroups.ReplaceRange(tempList);
        }

        async Task RefreshProposedLeagueBidGroups()
        {
            await UpdateProposedLeagueBidGroups();
        }

        /// <summary>
        /// The route starts with "//", so it navigates to that absolute path instead of pushing
        /// onto the current stack.
        /// </summary>
        async Task ReturnToBidGroupsLanding()
        {
            await Shell.Current.GoToAsync($"//MyTeamsPage/SetLineupPage/BidGroupsLandingPage");
        }

        /// <summary>
        /// Saves the players first, then writes the edited group back to App.CurrentGlobalBidGroup
        /// so the earlier page starts from these edits. PrimaryPurposeCode 1 goes to the add/drop
        /// page; any other value goes to the requested-players page.
        /// </summary>
        async Task GoToPreviousStep()
        {
            await CALMEDORWebAPIService.SaveGlobalBidGroupPlayers(new GlobalBidGroupInputModel(App.sessionID, CurrentGlobalBidGroup));
            if (CurrentGlobalBidGroup.PrimaryPurposeCode == 1)
            {
                App.CurrentGlobalBidGroup = CurrentGlobalBidGroup;
                var route = $"GlobalBidGroupAddDropPlayersPage";
                await Shell.Current.GoToAsync(route);
            }
            else
            {
                App.CurrentGlobalBidGroup = CurrentGlobalBidGroup;
                var route = $"GlobalBidGroupAddRequestedPlayersPage";
                await Shell.Current.GoToAsync(route);
            }
        }

        /// <summary>
        /// Saves changed exclude flags before navigating one level back, so the server has them
        /// before the page is left.
        /// </summary>
        async Task Back()
        {
            await SaveLeaguesWhereExludeStatusHasChanged();
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Removes the handler added in Appearing, so the view model stops receiving connectivity
        /// events while the page is hidden.
        /// </summary>
        async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Goes through the property rather than the field, so both NetworkConnectionFound and
        /// NetworkConnectionNotFound notify the view. Only Internet access counts as connected.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }
    }
}
