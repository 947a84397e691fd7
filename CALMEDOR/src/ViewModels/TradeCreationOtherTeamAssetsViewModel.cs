/*
 * Drives the trade-creation step where the user picks the opposing team and marks which of that
 * team's players and draft picks they want to receive. On each appearance it records network
 * state, loads the league's team list, and rebuilds the offer from the serialized query value. If
 * that offer has no opponent yet, the team-picker section shows; otherwise the opponent's assets
 * are fetched and any already in the offer are flagged. Choosing a team in the popup starts a
 * fresh offer for that team, tapping an asset toggles it in the offer, and Next hands the
 * serialized offer to the my-assets page. The doNotRefresh flag lets a return from a player card
 * skip the rebuild so the current selections survive.
 */
using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.Services;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Threading.Tasks;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using CALMEDOR.Views;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell copies the query parameter of the same name into TradeOfferSerialized on navigation,
    /// and Refresh parses it.
    /// </summary>
    [QueryProperty(nameof(TradeOfferSerialized), nameof(TradeOfferSerialized))]

    public class TradeCreationOtherTeamAssetsViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts empty, and Refresh builds a new TradeOfferViewModelForMobile from whatever value
        /// it holds.
        /// </summary>
        public string TradeOfferSerialized { get; set; } = "";
        /// <summary>
        /// ShowPlayerCard sets this, and Appearing consumes it once by resetting it to false and
        /// returning before any reload.
        /// </summary>
        public bool doNotRefresh = false;
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                // NetworkConnectionNotFound is computed from the same field, so its change is
                // raised here by hand.
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }
        public bool NetworkConnectionNotFound => !networkConnectionFound;
        /// <summary>
        /// Computed rather than stored, so Refresh and SelectOtherTeamInTrade raise its change
        /// explicitly after changing OtherTeamInTrade.
        /// </summary>
        public string OtherTeamInTradeName
        {
            get
            {
                if (OtherTeamInTrade == null)
                {
                    return "Select Opponent Team";
                }
                return OtherTeamInTrade.TeamName;
            }
        }

        /// <summary>
        /// Both section flags start false, and every place that changes them sets them to opposite
        /// values, so after a Refresh exactly one of the team picker and the asset list is visible.
        /// </summary>
        private bool showSelectOtherTeamSection = false;
        public bool ShowSelectOtherTeamSection
        {
            get => showSelectOtherTeamSection;
            set
            {
                SetProperty(ref showSelectOtherTeamSection, value);
            }
        }

        private bool showOtherTeamAssetsSection = false;
        public bool ShowOtherTeamAssetsSection
        {
            get => showOtherTeamAssetsSection;
            set
            {
                SetProperty(ref showOtherTeamAssetsSection, value);
            }
        }

        LeagueDetailsVMForMobileTeamInfo otherTeamInTrade = null;
        public LeagueDetailsVMForMobileTeamInfo OtherTeamInTrade
        {
            get => otherTeamInTrade;
            set
            {
                SetProperty(ref otherTeamInTrade, value);
            }
        }

        TradeTeamViewModelForMobile otherTeamTradeInfoVM = null;
        public TradeTeamViewModelForMobile OtherTeamTradeInfoVM
        {
            get => otherTeamTradeInfoVM;
            set
            {
                SetProperty(ref otherTeamTradeInfoVM, value);
            }
        }

        TradeOfferViewModelForMobile currentTradeOffer = null;
        public TradeOfferViewModelForMobile CurrentTradeOffer
        {
            get => currentTradeOffer;
            set
            {
                SetProperty(ref currentTradeOffer, value);
            }
        }

        #region Commands
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand NextCommand { get; }
        public AsyncCommand ShowLeagueTeamsModalCommand { get; }
        public AsyncCommand<RosteredPlayerForTradeViewModel> AddPlayerToTradeOfferCommand { get; }
        public AsyncCommand<DraftPickForTradeViewModel> AddDraftPickToTradeOfferCommand { get; }
        public AsyncCommand<RosteredPlayerForTradeViewModel> PlayerCardCommand { get; }
        #endregion

        /// <summary>
        /// League details holding the team list; it must be loaded before Refresh or
        /// SelectOtherTeamInTrade, which both look up teams in it.
        /// </summary>
        LeagueDetailsVMForMobile ViewingLeagueDetails = null;

        public TradeCreationOtherTeamAssetsViewModel()
        {
            Title = "Trade Creation - Other Team";
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);

            BackCommand = new AsyncCommand(Back);
            ShowLeagueTeamsModalCommand = new AsyncCommand(ShowLeagueTeamsModal);
            AddPlayerToTradeOfferCommand = new AsyncCommand<RosteredPlayerForTradeViewModel>(AddPlayerToTradeOffer);
            AddDraftPickToTradeOfferCommand = new AsyncCommand<DraftPickForTradeViewModel>(AddDraftPickToTradeOffer);

            NextCommand = new AsyncCommand(Next);

            PlayerCardCommand = new AsyncCommand<RosteredPlayerForTradeViewModel>(ShowPlayerCard);
        }

        #region Command Events
        async Task Appearing()
        {
            try
            {
                networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                // The handler is added on every appearance, including a skipped refresh, and
                // removed in Disappearing, so it is subscribed only while the page is shown.
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }
                // Get a VM for the teams in the league. We'll use this for the Team Select modal
                ViewingLeagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));
                // The old opponent, its assets and the offer are cleared before Refresh rebuilds
                // them from the query value.
                OtherTeamInTrade = null;
                OtherTeamTradeInfoVM = null;
                CurrentTradeOffer = null;
                await Refresh();
            }
            catch (Exception)
            {
                // A failure either in the league load or anywhere in Refresh ends up here, leaving
                // the page with whatever state had been set so far.
                await Shell.Current.DisplayAlert("Error", "Unable to load the trade details. Please try again.", "OK");
            }
        }
        async Task Refresh()
        {
            TradeOfferViewModelForMobile vmTradeOffer = new TradeOfferViewModelForMobile(TradeOfferSerialized);
            vmTradeOffer.ViewingTeamID = App.teamID;
            CurrentTradeOffer = vmTradeOffer;
            // An OtherTeamID of 0 means no opponent has been chosen yet, so only the picker is
            // shown.
            if (CurrentTradeOffer.OtherTeamID == 0)
            {
                ShowSelectOtherTeamSection = true;
                ShowOtherTeamAssetsSection = false;
            }
            else
            {

                // OtherTeamID must match a team in ViewingLeagueDetails.Teams, because the fetch
                // below reads OtherTeamInTrade.TeamID.
                OtherTeamInTrade = ViewingLeagueDetails.Teams.Find(x => x.TeamID == CurrentTradeOffer.OtherTeamID);
                OnPropertyChanged(nameof(OtherTeamInTradeName));
                OtherTeamTradeInfoVM = await CALMEDORWebAPIService.GetOtherTeamInfoForNewTrade(new NewTradeInputModel(App.leagueID, OtherTeamInTrade.TeamID, true));

                // add assets that were set prior to selecting the team to which we'll be trading (e.g. player/selected from the player search in the prev page first,
                // then selected the opponent team in trade creation)
                foreach (RosteredPlayerForTradeViewModel tp in CurrentTradeOffer.PlayersInTrade)
                {
                    // Matching is by PlayerID, and offer players not on this roster are left alone
                    // by the null check.
                    RosteredPlayerForTradeViewModel p = OtherTeamTradeInfoVM.OtherTeamRoster.Find(x => x.PlayerID == tp.PlayerID);
                    if (p != null)
                    {
                        p.AddedToTrade = true;
                    }
                }
                foreach (DraftPickForTradeViewModel tdp in CurrentTradeOffer.DraftPicksInTrade)
                {
                    // Draft picks are matched by SerializedIdentifier instead of by an ID.
                    DraftPickForTradeViewModel d = OtherTeamTradeInfoVM.OtherTeamDraftPicks.Find(x => x.SerializedIdentifier == tdp.SerializedIdentifier);
                    if (d != null)
                    {
                        d.AddedToTrade = true;
                    }
                }

                ShowSelectOtherTeamSection = false;
                ShowOtherTeamAssetsSection = true;
            }

        }
        async Task ShowLeagueTeamsModal()
        {
            App.hideUsersTeamInPopup = true;
            LeagueTeamSelectorPopup modalPage = new LeagueTeamSelectorPopup();
            await PopupNavigation.Instance.PushAsync(modalPage);
            // Waits until the popup closes and yields the chosen team ID.
            int selectedTeamID = await modalPage.PopupClosedTask;

            // For example, with no opponent yet and the popup returning 5, 0 != 5 leads to
            // selecting team 5; choosing the current opponent again changes nothing and keeps the
            // offer.
            int currentOtherTeamID = OtherTeamInTrade == null ? 0 : OtherTeamInTrade.TeamID;
            if (selectedTeamID != currentOtherTeamID)
            {
                SelectOtherTeamInTrade(selectedTeamID);
            }
        }
        async void SelectOtherTeamInTrade(int otherTeamID)
        {
            // An ID not in the league team list leaves everything unchanged.
            LeagueDetailsVMForMobileTeamInfo selectedTeam = ViewingLeagueDetails.Teams.Find(x => x.TeamID == otherTeamID);
            int teamToCompareWith = OtherTeamInTrade == null ? 0 : OtherTeamInTrade.TeamID;

            if (selectedTeam != null && otherTeamID != teamToCompareWith)
            {
                OtherTeamInTrade = ViewingLeagueDetails.Teams.Find(x => x.TeamID == otherTeamID);
                OnPropertyChanged(nameof(OtherTeamInTradeName));
                ShowSelectOtherTeamSection = false;
                ShowOtherTeamAssetsSection = true;
                // This call is not awaited, so the asset fetch finishes after this method has
                // returned.
                UpdateViewForSelectedOtherTeamInTrade();
            }
        }
        async void UpdateViewForSelectedOtherTeamInTrade()
        {
            // this starts a new offer to allow us to choose an opponent first
            CurrentTradeOffer = new TradeOfferViewModelForMobile(App.teamID, OtherTeamInTrade.TeamID);
            CurrentTradeOffer.ViewingTeamID = App.teamID;
            try
            {
                OtherTeamTradeInfoVM = await CALMEDORWebAPIService.GetOtherTeamInfoForNewTrade(new NewTradeInputModel(App.leagueID, OtherTeamInTrade.TeamID, true));
            }
            catch (Exception)
            {
                // CurrentTradeOffer already refers to the new team when this alert shows, while
                // OtherTeamTradeInfoVM keeps its earlier value.
                await Shell.Current.DisplayAlert("Error", "Unable to load the selected team. Please try again.", "OK");
            }
        }
        /// <summary>
        /// Acts as a toggle keyed by PlayerID, so a first tap adds the player to
        /// PlayersReceivedByUsersTeam and a second tap removes it.
        /// </summary>
        async Task AddPlayerToTradeOffer(RosteredPlayerForTradeViewModel player)
        {
            if (player == null)
            {
                return;
            }
            // The flag is set on the roster's own instance, so the listed item updates even when
            // the tapped object is a different instance with the same PlayerID.
            RosteredPlayerForTradeViewModel playerOnRoster = OtherTeamTradeInfoVM.OtherTeamRoster.Find(rp => rp.PlayerID == player.PlayerID);
            if (playerOnRoster == null)
            {
                return;
            }
            // RemoveAll clears every entry with that PlayerID, so duplicates are removed together.
            if (CurrentTradeOffer.PlayersReceivedByUsersTeam.Exists(p => p.PlayerID == player.PlayerID))
            {
                playerOnRoster.AddedToTrade = false;
                CurrentTradeOffer.PlayersReceivedByUsersTeam.RemoveAll(x => x.PlayerID == playerOnRoster.PlayerID);
            }
            else
            {
                playerOnRoster.AddedToTrade = true;
                // The passed object, not playerOnRoster, is what goes into the offer.
                CurrentTradeOffer.PlayersReceivedByUsersTeam.Add(player);
            }
        }
        /// <summary>
        /// Works the same toggle as AddPlayerToTradeOffer, keyed by SerializedIdentifier, on
        /// DraftPicksReceivedByUsersTeam.
        /// </summary>
        async Task AddDraftPickToTradeOffer(DraftPickForTradeViewModel draftPick)
        {
            if (draftPick == null)
            {
                return;
            }
            DraftPickForTradeViewModel draftPickInTeamAssets = OtherTeamTradeInfoVM.OtherTeamDraftPicks.Find(dp => dp.SerializedIdentifier == draftPick.SerializedIdentifier);
            if (draftPickInTeamAssets == null)
            {
                return;
            }
            if (CurrentTradeOffer.DraftPicksReceivedByUsersTeam.Exists(p => p.SerializedIdentifier == draftPick.SerializedIdentifier))
            {
                draftPickInTeamAssets.AddedToTrade = false;
                CurrentTradeOffer.DraftPicksReceivedByUsersTeam.RemoveAll(x => x.SerializedIdentifier == draftPickInTeamAssets.SerializedIdentifier);
            }
            else
            {
                draftPickInTeamAssets.AddedToTrade = true;
                CurrentTradeOffer.DraftPicksReceivedByUsersTeam.Add(draftPick);
            }
        }
        async Task Back()
        {
            // No query value is passed, so selections made here are not handed back to the
            // previous page.
            await Shell.Current.GoToAsync($"..");
        }
        async Task Next()
        {
            if (AllowTransitionToMyAssetsPage())
            {
                // The whole offer travels to the next page as its serialized query value.
                string page = $"TradeCreationMyAssetsPage?TradeOfferSerialized={CurrentTradeOffer.TradeOfferSerialized}";
                await Shell.Current.GoToAsync(page);
            }
        }
        /// <summary>
        /// It returns true in every case, so Next always navigates.
        /// </summary>
        bool AllowTransitionToMyAssetsPage()
        {
            return true;
        }
        private async Task ShowPlayerCard(RosteredPlayerForTradeViewModel playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }
            // Set before navigating so that Appearing on the return skips the reload and keeps the
            // current offer and flags.
            doNotRefresh = true;
            string page = $"PlayerCardPage?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(page);

        }
        async Task Disappearing()
        {
            // Undoes the subscription made in Appearing.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }
        #endregion
        #region Event Handlers
        private void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            // Any NetworkAccess other than Internet counts as having no connection.
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
            }
            else
            {
                networkConnectionFound = false;
            }
        }
        #endregion
    }
}
