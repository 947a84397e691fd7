/*
 * Lets the user choose which of their own players and draft picks go into a trade offer, which is
 * carried between pages as a serialized string. On appearing it reads connectivity and subscribes
 * to changes. Unless it is returning from a player card, it then loads the team's roster and picks
 * and marks those already in the offer. Tapping a player or pick toggles it in the offer's offered
 * list and flips AddedToTrade on the matching roster entry. Back and Next pass the updated
 * serialized offer to the previous page or to the confirm page.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels
{
    [QueryProperty("TradeOfferSerialized", "TradeOfferSerialized")]
    public class TradeCreationMyAssetsViewModel : ViewModelBase
    {
        public string TradeOfferSerialized { get; set; }
        /// <summary>
        /// Set by ShowPlayerCard and cleared by Appearing, so a return from a player card keeps the
        /// marked roster instead of reloading it.
        /// </summary>
        public bool doNotRefresh;
        /// <summary>
        /// The setter also notifies NetworkConnectionNotFound, which is derived from the same
        /// field.
        /// </summary>
        public bool NetworkConnectionFound
        {
            get
            {
                return networkConnectionFound;
            }
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }

        public bool NetworkConnectionNotFound
        {
            get
            {
                return !networkConnectionFound;
            }
        }

        /// <summary>
        /// Starts true, so the offline state is not shown before Appearing checks connectivity.
        /// </summary>
        private bool networkConnectionFound = true;
        /// <summary>
        /// Roster and picks of the user's team. Refresh and both toggle handlers look up and mark
        /// entries here, so it must be loaded before any of them runs.
        /// </summary>
        private NewTradeViewModelForMobile myTradeInfoVM;
        private TradeOfferViewModelForMobile currentTradeOffer;
        
        public TradeCreationMyAssetsViewModel()
        {
            Title = "Trade Creation - My Team";
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            BackCommand = new AsyncCommand(Back);
            AddPlayerToTradeOfferCommand = new AsyncCommand<RosteredPlayerForTradeViewModel>(AddPlayerToTradeOffer);
            AddDraftPickToTradeOfferCommand = new AsyncCommand<DraftPickForTradeViewModel>(AddDraftPickToTradeOffer);
            NextCommand = new AsyncCommand(Next);
            PlayerCardCommand = new AsyncCommand<RosteredPlayerForTradeViewModel>(ShowPlayerCard);
        }
        private async Task Appearing()
        {
            try
            {
                // Sets the property so bound views receive the change notification.
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
                if (doNotRefresh == true)
                {
                    doNotRefresh = false;
                    return;
                }

                // Loaded before Refresh, because Refresh marks entries of this roster.
                MyTradeInfoVM = await CALMEDORWebAPIService.GetInitiatingTeamInfoForNewTrade(new NewTradeInputModel(App.leagueID, App.teamID));
                await Refresh();
            }
            catch(Exception)
            {
                // A failure anywhere in the load or marking shows an alert and returns to the
                // previous page.
                await Shell.Current.DisplayAlert("Error", "Unable to load your team's assets. Please try again.", "OK");
                await Shell.Current.GoToAsync("..");
            }
        }

        private async Task Refresh()
        {
            // Rebuilds the offer from the query string; its PlayersInTrade and DraftPicksInTrade
            // lists decide which roster entries get marked.
            TradeOfferViewModelForMobile tOff = new TradeOfferViewModelForMobile(TradeOfferSerialized);
            tOff.ViewingTeamID = App.teamID;
            CurrentTradeOffer = tOff;
            // Each player in the offer that is found on this roster by PlayerID is marked
            // AddedToTrade; unmatched players are skipped.
            foreach(RosteredPlayerForTradeViewModel tp in CurrentTradeOffer.PlayersInTrade)
            {
                RosteredPlayerForTradeViewModel playerInMyAssets = MyTradeInfoVM.InitiatingTeamRoster.Find(x => x.PlayerID == tp.PlayerID);
                if (playerInMyAssets != null)
                {
                    playerInMyAssets.AddedToTrade = true;
                }
            }

            // Picks are matched by SerializedIdentifier and marked the same way.
            foreach (DraftPickForTradeViewModel tdp in CurrentTradeOffer.DraftPicksInTrade)
            {
                DraftPickForTradeViewModel pickInMyAssets = MyTradeInfoVM.InitiatingTeamDraftPicks.Find(x => x.SerializedIdentifier == tdp.SerializedIdentifier);
                if (pickInMyAssets != null)
                {
                    pickInMyAssets.AddedToTrade = true;
                }
            }
        }

        /// <summary>
        /// Toggles a player. A null argument or a player not on the user's roster is ignored; a
        /// listed PlayerID is removed and unmarked, and any other player is added and marked.
        /// Tapping the same player twice leaves the offer as it was.
        /// </summary>
        private async Task AddPlayerToTradeOffer(RosteredPlayerForTradeViewModel player)
        {
            if (player == null)
                return;

            RosteredPlayerForTradeViewModel playerOnRoster = MyTradeInfoVM.InitiatingTeamRoster.Find(rp => rp.PlayerID == player.PlayerID);
            if (playerOnRoster == null)
                return;

            if (CurrentTradeOffer.PlayersOfferedByUsersTeam.Exists(p => p.PlayerID == player.PlayerID))
            {
                playerOnRoster.AddedToTrade = false;
                // RemoveAll drops every entry with that PlayerID, so no duplicate stays behind.
                CurrentTradeOffer.PlayersOfferedByUsersTeam.RemoveAll(x => x.PlayerID == playerOnRoster.PlayerID);
            }
            else
            {
                playerOnRoster.AddedToTrade = true;
                // The tapped object is added to the offer, while the flag is set on the roster
                // entry it matched.
                CurrentTradeOffer.PlayersOfferedByUsersTeam.Add(player);
            }
        }

        /// <summary>
        /// Same toggle for draft picks, keyed by SerializedIdentifier; a null pick or a pick the
        /// team does not own is ignored.
        /// </summary>
        private async Task AddDraftPickToTradeOffer(DraftPickForTradeViewModel draftPick)
        {
            if (draftPick == null)
                return;

            DraftPickForTradeViewModel draftPickInTeamAssets = MyTradeInfoVM.InitiatingTeamDraftPicks.Find(dp => dp.SerializedIdentifier == draftPick.SerializedIdentifier);
            if (draftPickInTeamAssets == null)
                return;

            if (CurrentTradeOffer.DraftPicksOfferedByUsersTeam.Exists(p => p.SerializedIdentifier == draftPick.SerializedIdentifier))
            {
                draftPickInTeamAssets.AddedToTrade = false;
                CurrentTradeOffer.DraftPicksOfferedByUsersTeam.RemoveAll(x => x.SerializedIdentifier == draftPickInTeamAssets.SerializedIdentifier);
            }
            else
            {
                draftPickInTeamAssets.AddedToTrade = true;
                CurrentTradeOffer.DraftPicksOfferedByUsersTeam.Add(draftPick);
            }
        }

        private async Task Back()
        {
            // The serialized offer carries the toggles made here back to the previous page.
            await Shell.Current.GoToAsync($"..?TradeOfferSerialized={CurrentTradeOffer.TradeOfferSerialized}");
        }

        private async Task Next()
        {
            // AllowTransitionToMyAssetsPage returns true, so Next navigates on every call.
            if (AllowTransitionToMyAssetsPage())
            {
                // Pushes the confirm page, whose view model receives the offer through its
                // TradeOfferSerialized query property.
                string link = $"{nameof(TradeCreationConfirmPage)}?TradeOfferSerialized={CurrentTradeOffer.TradeOfferSerialized}";
                await Shell.Current.GoToAsync(link);
            }
        }

        private bool AllowTransitionToMyAssetsPage()
        {
            return (true);
        }

        private async Task ShowPlayerCard(RosteredPlayerForTradeViewModel playerSelected)
        {
            if (playerSelected == null)
                return;

            // Set before navigating, so the next Appearing keeps the current selections.
            doNotRefresh = true;
            string playerCardLink = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(playerCardLink);
        }

        /// <summary>
        /// Bound through PageDisappearingCommand; it removes the handler that Appearing adds, so
        /// handlers do not pile up across appearances.
        /// </summary>
        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Only full Internet access counts as connected.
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


        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand NextCommand { get; }
        public AsyncCommand<RosteredPlayerForTradeViewModel> AddPlayerToTradeOfferCommand { get; }
        public AsyncCommand<DraftPickForTradeViewModel> AddDraftPickToTradeOfferCommand { get; }
        public AsyncCommand<RosteredPlayerForTradeViewModel> PlayerCardCommand { get; }
        
        /// <summary>
        /// Bindable, so the asset lists update when the roster is loaded.
        /// </summary>
        public NewTradeViewModelForMobile MyTradeInfoVM
        {
            get { return myTradeInfoVM; }
            set
            {
                SetProperty(ref this.myTradeInfoVM, value);
            }
        }
        public TradeOfferViewModelForMobile CurrentTradeOffer
        {
            get { return currentTradeOffer; }
            set
            {
                SetProperty(ref this.currentTradeOffer, value);
            }
        }
    
    }
}
