/*
 * Drives a page where the user picks rostered players to drop as part of a FAAB bid group and
 * orders them by priority. The group arrives as serialized text through the Shell query. On
 * appearing it is parsed, filled with player details from the web API, and paired with the team's
 * FAAB state, whose roster is listed beside it. The commands add, remove and reorder drop players
 * by editing a deep copy of CurrentBidGroup and assigning it back, and the save command sends that
 * group to the web API. The doNotRefresh flag lets a trip to the player card return without the
 * group being rebuilt, and the connectivity handler is attached on appearing and detached on
 * disappearing.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell copies the BidGroupSerialized query parameter into the property of the same name when
    /// navigating here, which Appearing and Refresh then parse.
    /// </summary>
    [QueryProperty(nameof(BidGroupSerialized), nameof(BidGroupSerialized))]
    public class BidGroupsDropPlayerViewModel : ViewModelBase
    {
        /// <summary>
        /// Set just before opening a player card, so the next Appearing keeps the current, possibly
        /// unsaved, edits; Appearing clears it again after one use.
        /// </summary>
        public bool doNotRefresh;
        /// <summary>
        /// Holds the group as it was when the page was opened; edits made here live only in
        /// CurrentBidGroup until Back or SaveBidGroup passes them on.
        /// </summary>
        public string BidGroupSerialized { get; set; }
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound is computed from the same field, so its notice is
                // raised here by hand.
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }
        public bool NetworkConnectionNotFound => !networkConnectionFound;
        /// <summary>
        /// Refilled by Refresh from FAABStateVM.TeamRoster, so its items are the same objects whose
        /// AddedToBidGroup flags the drop commands set and clear.
        /// </summary>
        public ObservableRangeCollection<FAABRosteredPlayer> Roster { get; set; }
        private FAABStateForLeagueTeam faabStateVM;
        public FAABStateForLeagueTeam FAABStateVM
        {
            get => faabStateVM;
            set
            {
                SetProperty(ref faabStateVM, value);
            }
        }
        private BidGroup currentBidGroup;
        public BidGroup CurrentBidGroup
        {
            get => currentBidGroup;
            set
            {
                SetProperty(ref currentBidGroup, value);
                OnPropertyChanged("DropPlayerSet");
            }
        }
        private string validationMessage;
        public string ValidationMessage
        {
            get => validationMessage;
            set
            {
                SetProperty<string>(ref validationMessage, value);
            }
        }
        /// <summary>
        /// False when no group is loaded yet or its drop list is empty; it is re-announced only
        /// when CurrentBidGroup is assigned, not when the list is edited in place.
        /// </summary>
        public bool DropPlayerSet => CurrentBidGroup != null && CurrentBidGroup.BidGroupDropPlayers.Count > 0;
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand<FAABRosteredPlayer> PlayerCardCommand { get; }
        public AsyncCommand<FAABRosteredPlayer> DropPlayerCommand { get; }
        public AsyncCommand<BidGroupDropPlayer> MovePlayerDownCommand { get; }
        public AsyncCommand<BidGroupDropPlayer> MovePlayerUpCommand { get; }
        public AsyncCommand<BidGroupDropPlayer> RemovePlayerCommand { get; }
        public AsyncCommand SaveBidGroupCommand { get; }
        private bool networkConnectionFound = true;
        public BidGroupsDropPlayerViewModel()
        {
            Title = "Bid Groups Drop Player";
            Roster = new ObservableRangeCollection<FAABRosteredPlayer>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            BackCommand = new AsyncCommand(Back);
            PlayerCardCommand = new AsyncCommand<FAABRosteredPlayer>(ShowPlayerCard);
            DropPlayerCommand = new AsyncCommand<FAABRosteredPlayer>(DropPlayer);
            MovePlayerUpCommand = new AsyncCommand<BidGroupDropPlayer>(MovePlayerUp);
            MovePlayerDownCommand = new AsyncCommand<BidGroupDropPlayer>(MovePlayerDown);
            RemovePlayerCommand = new AsyncCommand<BidGroupDropPlayer>(RemovePlayer);
            SaveBidGroupCommand = new AsyncCommand(SaveBidGroup);
        }
        private async Task Appearing()
        {
            try
            {
                // Setting the property raises change notices for both connection properties, here
                // and in the connectivity handler.
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                // Subscribed on every appearance, including the early return below; Disappearing
                // removes it again, which keeps one subscription per appearance.
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // Returning from the player card: skip reloading so the pending changes in
                // CurrentBidGroup survive.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }
                BidGroup bg = new BidGroup(BidGroupSerialized);
                // Sorted first so drop players are held in priority order, which the move commands
                // rely on when they treat the neighbour by index as the next priority.
                bg.SortPlayersByPriority();
                // One web call fetches details for the group's players; drop players without a
                // matching PlayerID keep their details unfilled.
                IEnumerable<BidGroupPlayer> bidGroupPlayers = await CALMEDORWebAPIService.GetBidGroupPlayerDetails(new FAABBidGroupInputModel(App.ltuid, App.sessionID, bg));

                foreach (BidGroupDropPlayer dp in bg.BidGroupDropPlayers)
                {
                    BidGroupPlayer m = bidGroupPlayers.ToList().Find(x => x.PlayerID == dp.PlayerID);
                    if (m != null)
                    {
                        dp.FillPlayerDetails(m);
                    }
                }

                CurrentBidGroup = bg;
                // Fetched before Refresh, which reads FAABStateVM.TeamRoster and would throw if
                // the state were still null.
                FAABStateVM = await CALMEDORWebAPIService.GetFAABStateForLeagueTeam(new FAABStateInputModel(App.sessionID, App.ltuid));
                await Refresh();
            }
            catch (Exception ex)
            {
                // A failure in parsing or in either web call ends up here; the message is kept for
                // binding and also shown as a long alert, and whatever group was already assigned
                // stays in place.
                ValidationMessage = ex.Message;
                DependencyService.Get<IMessage>().LongAlert(ValidationMessage);
            }
        }
        /// <summary>
        /// Parses BidGroupSerialized again, fills drop player details from the team roster instead
        /// of the API results, and replaces CurrentBidGroup. Each matched roster player gets
        /// AddedToBidGroup, the same flag DropPlayer sets and RemovePlayer clears.
        /// </summary>
        private async Task Refresh()
        {
            BidGroup bg = new BidGroup(BidGroupSerialized);
            bg.SortPlayersByPriority();
            foreach (BidGroupDropPlayer dp in bg.BidGroupDropPlayers)
            {
                FAABRosteredPlayer bid = FAABStateVM.TeamRoster.Find(x => x.PlayerID == dp.PlayerID);
                if (bid != null)
                {
                    dp.FillPlayerDetails(bid);
                    bid.AddedToBidGroup = true;
                }
            }
            CurrentBidGroup = bg;
            // Cleared and refilled rather than replaced, so the collection instance that bindings
            // hold stays the same.
            Roster.Clear();
            Roster.AddRange(FAABStateVM.TeamRoster);
        }
        private async Task ShowPlayerCard(FAABRosteredPlayer playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }
            doNotRefresh = true;
            string route = $"{nameof(Views.PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(route);
        }
        private async Task DropPlayer(FAABRosteredPlayer player)
        {
            if (player == null)
            {
                return;
            }
            // Only players found on the team roster can be dropped; the roster object found here
            // is the one whose flag is set below.
            FAABRosteredPlayer dp = FAABStateVM.TeamRoster.Find(rp => rp.PlayerID == player.PlayerID);
            if (dp == null)
            {
                return;
            }

            // A player the group is bidding for cannot also be dropped by it, so such a selection
            // changes nothing.
            bool playerNeeded = CurrentBidGroup.BidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID);
            if (!playerNeeded)
            {
                // New drops go to the end: the new one gets one more than the highest priority
                // already listed.
                int bidPriority = CurrentBidGroup.BidGroupDropPlayers.Select(p => p.Priority).DefaultIfEmpty(0).Max() + 1;
                // Example: drops at priorities 1 and 2 give the new drop 3; with no drops
                // DefaultIfEmpty yields 0, so the first drop gets 1.
                BidGroupDropPlayer addDropPlayer = new BidGroupDropPlayer(player, bidPriority);
                // The change goes into a deep copy that then replaces CurrentBidGroup, so the
                // setter runs and DropPlayerSet is re-announced.
                BidGroup newBidGroup = CurrentBidGroup.DeepCopy();
                newBidGroup.BidGroupDropPlayers.Add(addDropPlayer);
                newBidGroup.SortPlayersByPriority();
                CurrentBidGroup = newBidGroup;
                dp.AddedToBidGroup = true;
            }
        }
        private async Task MovePlayerUp(BidGroupDropPlayer player)
        {
            // do nothing if player is null
            if (player == null)
            {
                return;
            }
            // if player is found in list
            bool bidFound = CurrentBidGroup.BidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID);
            if (bidFound)
            {
                BidGroupDropPlayer bidMove = CurrentBidGroup.BidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID);
                int bidMoveIndex = CurrentBidGroup.BidGroupDropPlayers.IndexOf(bidMove);
                // Index 0 is already first; otherwise, since the list is sorted by priority, index
                // - 1 is the drop just ahead of this one.
                if (bidMoveIndex > 0)
                {
                    int currentPriority = bidMove.Priority;
                    // The priorities are exchanged through values: with 1,2,3, moving the third
                    // sets it to 2 and the second to 3. With a gap such as 1,3, the moved drop
                    // gets 2 and the other gets 3, which still swaps their order.
                    CurrentBidGroup.BidGroupDropPlayers[bidMoveIndex].Priority = currentPriority - 1;
                    CurrentBidGroup.BidGroupDropPlayers[bidMoveIndex - 1].Priority = currentPriority;

                    // The priority writes above change the current group's items; copying
                    // afterwards and sorting the copy gives the setter a new group in the new
                    // order.
                    BidGroup newBidGroup = CurrentBidGroup.DeepCopy();
                    newBidGroup.SortPlayersByPriority();
                    CurrentBidGroup = newBidGroup;
                }
            }

        }
        private async Task MovePlayerDown(BidGroupDropPlayer player)
        {
            // do nothing if player is null
            if (player == null)
            {
                return;
            }
            bool playerFound = CurrentBidGroup.BidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID);
            if (playerFound)
            {
                // Despite its name this is the last index: with three drops it is 2, so the drop
                // at index 2 cannot move down.
                int lastPriority = CurrentBidGroup.BidGroupDropPlayers.Count - 1;
                BidGroupDropPlayer bidMove = CurrentBidGroup.BidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID);
                int bidMoveIndex = CurrentBidGroup.BidGroupDropPlayers.IndexOf(bidMove);
                if (bidMoveIndex != -1 && bidMoveIndex < lastPriority)
                {
                    int currentPriority = bidMove.Priority;
                    // Mirrors MovePlayerUp: with 1,2,3, moving the first sets it to 2 and the
                    // second to 1, and the sort after the copy swaps them.
                    CurrentBidGroup.BidGroupDropPlayers[bidMoveIndex].Priority = currentPriority + 1;
                    CurrentBidGroup.BidGroupDropPlayers[bidMoveIndex + 1].Priority = currentPriority;

                    BidGroup newBidGroup = CurrentBidGroup.DeepCopy();
                    newBidGroup.SortPlayersByPriority();
                    CurrentBidGroup = newBidGroup;
                }
            }

        }
        private async Task RemovePlayer(BidGroupDropPlayer player)
        {
            // do nothing if player is null
            if (player == null)
            {
                return;
            }
            // The roster entry is looked up first because its AddedToBidGroup flag is cleared once
            // the drop is removed; a drop not on the roster is left in the group.
            FAABRosteredPlayer rosteredPlayer = FAABStateVM.TeamRoster.Find(rp => rp.PlayerID == player.PlayerID);
            if (rosteredPlayer == null)
            {
                return;
            }

            bool playerFound = CurrentBidGroup.BidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID);
            if (playerFound)
            {
                BidGroup newBidGroup = CurrentBidGroup.DeepCopy();
                // Removing a drop leaves a gap in the priorities, for example 1,3 after removing
                // 2. A later add uses the highest priority + 1 and moves swap by ±1.
                newBidGroup.BidGroupDropPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
                newBidGroup.SortPlayersByPriority();
                CurrentBidGroup = newBidGroup;
                rosteredPlayer.AddedToBidGroup = false;
            }

        }
        private async Task SaveBidGroup()
        {
            // Cleared before the call so an earlier error does not linger.
            ValidationMessage = string.Empty;
            ResponseModel response = await CALMEDORWebAPIService.SaveBidGroup(new FAABBidGroupInputModel(App.ltuid, App.sessionID, CurrentBidGroup));
            if (response.Status)
            {
                // On success the app jumps by absolute route to the bid groups landing page; the
                // success message is set only after that navigation.
                await Shell.Current.GoToAsync($"//{nameof(Views.MyTeamsPage)}/{nameof(Views.SetLineupPage)}/{nameof(Views.BidGroupsLandingPage)}");
                ValidationMessage = "Bid group created successfully.";
            }
            else
            {
                // A failed save keeps the user on this page, with the server's message both as
                // binding text and as an alert.
                ValidationMessage = response.Message;
                DependencyService.Get<IMessage>().LongAlert(ValidationMessage);
            }
        }
        private async Task Back()
        {
            // Hands the edited group, not the original BidGroupSerialized, back to the previous
            // page as a query parameter, so unsaved changes travel with the back navigation.
            await Shell.Current.GoToAsync($"..?BidGroupSerialized={CurrentBidGroup.BidGroupSerialized}");
        }
        private async Task Disappearing()
        {
            // Pairs with the subscription made in Appearing.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Only full Internet access counts as connected; any other NetworkAccess value sets
            // the not-found state.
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
