/*
 * Lets the user choose roster players to drop as part of a trade offer. Unless it is returning
 * from a player card, each appearance parses the offer from the query value, asks the web API for
 * the team's roster, current drop list and required drop count, then marks each player as
 * droppable or already dropped before filling the bound Roster. Tapping a player toggles a
 * TradeDropPlayer in the offer's DropPlayers and the roster item's AddedToDropList flag.
 * SetDropPlayers requires exactly the required count; an unsaved offer goes back carrying the
 * updated serialized offer, while a saved one is sent to the server first.
 */
using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using MvvmHelpers;
using MvvmHelpers.Commands;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell fills TradeOfferSerialized from the query parameter of the same name, and Refresh
    /// parses it.
    /// </summary>
    [QueryProperty(nameof(TradeOfferSerialized), nameof(TradeOfferSerialized))]

    public class TradeDropPlayerViewModel : ViewModelBase
    {
        public string TradeOfferSerialized { get; set; } = "";
        /// <summary>
        /// Set before opening a player card so the return visit keeps the drop choices made here
        /// instead of rebuilding them from the query value.
        /// </summary>
        public bool doNotRefresh;
        /// <summary>
        /// A single bound instance that Refresh clears and refills, so bindings stay attached to
        /// it.
        /// </summary>
        public ObservableRangeCollection<RosteredPlayerViewModel> Roster { get; set; }

        private DropPlayersForTradeViewModel dropPlayerPageVM = null;
        public DropPlayersForTradeViewModel DropPlayerPageVM
        {
            get => dropPlayerPageVM;
            set
            {
                SetProperty(ref dropPlayerPageVM, value);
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
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand CancelCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand<RosteredPlayerViewModel> PlayerCardCommand { get; }
        public AsyncCommand<RosteredPlayerViewModel> AddPlayerToTradeOfferDropListCommand { get; }
        public AsyncCommand SetDropPlayersCommand { get; }
        #endregion
        public TradeDropPlayerViewModel()
        {
            Title = "Drop Players";
            Roster = new ObservableRangeCollection<RosteredPlayerViewModel>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            RefreshCommand = new AsyncCommand(Refresh);
            CancelCommand = new AsyncCommand(Cancel);
            BackCommand = new AsyncCommand(Back);
            PlayerCardCommand = new AsyncCommand<RosteredPlayerViewModel>(ShowPlayerCard);
            AddPlayerToTradeOfferDropListCommand = new AsyncCommand<RosteredPlayerViewModel>(AddPlayerToTradeOfferDropList);
            SetDropPlayersCommand = new AsyncCommand(SetDropPlayers);
        }

        #region Command Events
        async Task Appearing()
        {
            if (doNotRefresh)
            {
                doNotRefresh = false;
                return;
            }
            try
            {
                await Refresh();
            }
            catch (Exception)
            {
                // Report the failure and leave the page, since it cannot work without the roster.
                await Application.Current.MainPage.DisplayAlert("Action Failed", "Unable to load roster.", "OK");
                await Shell.Current.GoToAsync("..");
            }
        }
        async Task Disappearing()
        {

        }
        /// <summary>
        /// Rebuilds everything from the query value on each appearance except the return from the
        /// player card, which keeps the drop choices not yet sent back by Back or SetDropPlayers.
        /// </summary>
        async Task Refresh()
        {
            // Clearing first means a failed load leaves an empty list instead of a stale one.
            Roster.Clear();
            TradeOfferViewModelForMobile tOff = new TradeOfferViewModelForMobile(TradeOfferSerialized);
            tOff.ViewingTeamID = App.teamID;
            // Load VM, add players in Trade List objects
            DropPlayerPageVM = await CALMEDORWebAPIService.GetTradeDropPlayersForTeamVM(new TradeDropPlayersForTeamInputModel(App.sessionID,App.ltuid,tOff.OtherTeamInTradeID,tOff.OfferedPlayersSerializedForSaving,tOff.RequestedPlayersSerializedForSaving,tOff.DropListSerialized));
            List<RosteredPlayerViewModel> roster = DropPlayerPageVM.Roster;
            foreach (RosteredPlayerViewModel rp in roster)
            {
                // A player already in the trade cannot also be dropped; for example, a player with
                // PlayerID 12 in PlayersInTrade gets CanBeAddedToTradeDropList false.
                rp.CanBeAddedToTradeDropList = !tOff.PlayersInTrade.Exists(p => p.PlayerID == rp.PlayerID);
                // The initial drop flags come from the server's DropList, not from the parsed
                // offer's DropPlayers.
                rp.AddedToDropList = DropPlayerPageVM.DropList.Exists(p => p.PlayerID == rp.PlayerID);
            }
            // The offer is assigned before the players are added, so it is already in place when
            // the list shows.
            CurrentTradeOffer = tOff;
            // Adds the whole roster in one range operation, reported with the Add action.
            Roster.AddRange(roster, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        }
        private async Task Cancel()
        {
            // just go back to where we came from and ignore anything we did on this page
            await Shell.Current.GoToAsync($"..");
        }
        private async Task Back()
        {
            // Going up with the query value hands the updated serialized offer, including the drop
            // choices, back to the previous page's QueryProperty.
            string page = $"..?{nameof(TradeOfferSerialized)}={CurrentTradeOffer.TradeOfferSerialized}";
            await Shell.Current.GoToAsync(page);
        }
        private async Task ShowPlayerCard(RosteredPlayerViewModel playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }
            doNotRefresh = true;
            string page = $"PlayerCardPage?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(page);

        }
        private async Task AddPlayerToTradeOfferDropList(RosteredPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }
            // get the actual player object from the roster
            RosteredPlayerViewModel playerOnRoster = DropPlayerPageVM.Roster.Find(rp => rp.PlayerID == player.PlayerID);
            if (playerOnRoster == null)
            {
                return;
            }
            // Acts as a toggle keyed by PlayerID: a first tap adds a TradeDropPlayer, and a second
            // removes every entry with that ID.
            if (CurrentTradeOffer.DropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                playerOnRoster.AddedToDropList = false;
                CurrentTradeOffer.DropPlayers.RemoveAll(x => x.PlayerID == playerOnRoster.PlayerID);
            }
            else
            {
                playerOnRoster.AddedToDropList = true;
                // The offer stores a TradeDropPlayer wrapper built from the tapped player, not the
                // roster item itself.
                CurrentTradeOffer.DropPlayers.Add(new TradeDropPlayer(player));
            }
        }
        private async Task SetDropPlayers()
        {
            // For example, with NumPlayersToDrop 2 and one player selected, the alert shows and
            // the page stays.
            if (CurrentTradeOffer.DropPlayers.Count != DropPlayerPageVM.NumPlayersToDrop)
            {
                await Application.Current.MainPage.DisplayAlert("Action Failed", "You must select " + DropPlayerPageVM.NumPlayersToDrop.ToString() + " player(s) to drop.", "OK");
                return;
            }
            // this might be a trade with an invited user; if so, just return to the trade creation page
            if (CurrentTradeOffer.TradeOfferID == 0)
            {
                string page = $"..?{nameof(TradeOfferSerialized)}={CurrentTradeOffer.TradeOfferSerialized}";
                await Shell.Current.GoToAsync(page);
            }
            else
            {
                // A saved offer sends its drop list to the server, and on success returns with
                // ".." and no query value, so the previous page receives no serialized offer.
                ResponseModel response = await CALMEDORWebAPIService.SetTradeDropPlayers(new SetTradeDropPlayersInputModel(App.ltuid, App.sessionID, CurrentTradeOffer.TradeOfferID, CurrentTradeOffer.DropPlayersSerializedForSaving));
                // a refusal shows the server's message and keeps the page
                if (!response.Status)
                {
                    await Application.Current.MainPage.DisplayAlert("Action Failed", response.Message, "OK");
                    return;
                }
                // return to teams page
                string page = $"..";
                await Shell.Current.GoToAsync(page);
            }
        }

        #endregion

    }
}
