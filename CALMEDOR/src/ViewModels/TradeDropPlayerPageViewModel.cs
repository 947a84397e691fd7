using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using System.Collections.ObjectModel;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(TradeOfferSerialized), nameof(TradeOfferSerialized))]
    [INotifyPropertyChanged]
    public partial class TradeDropPlayerPageViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;
        [ObservableProperty]
        private DropPlayersForTradeViewModel dropPlayerPageVM;
        [ObservableProperty]
        private TradeOfferViewModelForMobile currentTradeOffer;

        public string TradeOfferSerialized { get; set; }
        // Set by ShowPlayerCard so the return from the card keeps the drop choices made here:
        // Shell gives the page its first query value again on the way back.
        public bool doNotRefresh = false;
        [ObservableProperty]
        public ObservableCollection<RosteredPlayerViewModel> roster = new ObservableCollection<RosteredPlayerViewModel>();

        public TradeDropPlayerPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task AppearingAsync()
        {
            try
            {
                // One-shot flag: cleared here, so only the next appearance is skipped.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }
                await Refresh();
            }
            catch (Exception)
            {
                // Report the failure and leave the page, since it cannot work without the roster.
                await Application.Current.Windows[0].Page.DisplayAlert("Action Failed", "Unable to load roster.", "OK");
                await Shell.Current.GoToAsync("..");
            }
        }
        /// <summary>
        /// Rebuilds the offer from the query value each time the page appears, except on return
        /// from the player card, then asks the service for this team's roster and drop
        /// requirements.
        /// </summary>
        async Task Refresh()
        {
            Roster.Clear();
            TradeOfferViewModelForMobile tOff = new TradeOfferViewModelForMobile(TradeOfferSerialized);
            tOff.ViewingTeamID = SiteSettings.TeamID;

            TradeDropPlayersForTeamInputModel tdpinput = new TradeDropPlayersForTeamInputModel(SiteSettings.SessionID, SiteSettings.LTUID, tOff.OtherTeamInTradeID, tOff.OfferedPlayersSerializedForSaving, tOff.RequestedPlayersSerializedForSaving, tOff.DropListSerialized);
            DropPlayerPageVM = await calmedorWebService.GetTradeDropPlayersForTeamVM(tdpinput) ;
            List <RosteredPlayerViewModel> playerRoster = DropPlayerPageVM.Roster;
            foreach( RosteredPlayerViewModel rp in playerRoster)
            {
                // if player is in trade they can't be added to drop list
                rp.CanBeAddedToTradeDropList = !tOff.PlayersInTrade.Exists(p => p.PlayerID == rp.PlayerID);
                // Players start marked from the drop list the service returns.
                rp.AddedToDropList = DropPlayerPageVM.DropList.Exists(p => p.PlayerID == rp.PlayerID);
            }
            CurrentTradeOffer= tOff;
            // Assigning a new collection raises one change notification for the bound list instead
            // of one per added player.
            Roster = new ObservableCollection<RosteredPlayerViewModel>(playerRoster);
        }

        [RelayCommand]
        async Task Cancel()
        {
            await Shell.Current.GoToAsync("..");
        }
        [RelayCommand]
        async Task Back()
        {
            // Unlike Cancel, this hands the current offer back to the previous page through the
            // query string.
            string uri = "..?TradeOfferSerialized=" + CurrentTradeOffer.TradeOfferSerialized ;
            await Shell.Current.GoToAsync(uri);
        }
        [RelayCommand]
        async Task ShowPlayerCard(RosteredPlayerViewModel playerSelected)
        {
            if (playerSelected == null)
            { 
                return;
            }
            doNotRefresh = true;
            string pcp = "playercardpage";
            string uri = pcp + "?SourcePageID=" + "1" + "&" + "LeagueID=" + SiteSettings.LeagueID + "&" + "PlayerID=" + playerSelected.PlayerID;
            await Shell.Current.GoToAsync(uri);
        }
        [RelayCommand]
        async Task AddPlayerToTradeOfferDropList(RosteredPlayerViewModel player)
        {
            if (player == null)
            { 
                return;
            }

            // Only players on the roster returned by the service can be toggled; any other player
            // is ignored.
            RosteredPlayerViewModel playerOnRoster = DropPlayerPageVM.Roster.Find(rp => rp.PlayerID == player.PlayerID);
            if (playerOnRoster == null)
            { 
                return;
            }
            // Acts as a toggle: tapping a player already on the drop list takes them off it;
            // otherwise they are added.
            if (CurrentTradeOffer.DropPlayers.Exists(p => p.PlayerID == player.PlayerID))
            {
                playerOnRoster.AddedToDropList = false;
                CurrentTradeOffer.DropPlayers.RemoveAll(x => x.PlayerID == playerOnRoster.PlayerID);
            }
            else
            {
                playerOnRoster.AddedToDropList = true;
                CurrentTradeOffer.DropPlayers.Add(new TradeDropPlayer(player));
            }
            TradeOfferSerialized = CurrentTradeOffer.TradeOfferSerialized;
        }

        [RelayCommand]
        async Task SetDropPlayers()
        {
            // The count must match exactly, so selecting too few or too many players both stop
            // here and nothing is passed back or saved.
            if( CurrentTradeOffer.DropPlayers.Count != DropPlayerPageVM.NumPlayersToDrop ) 
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Action Failed", "You must select " + DropPlayerPageVM.NumPlayersToDrop.ToString() + " player(s) to drop.", "OK");
                return;
            }

            // A TradeOfferID of 0 marks an offer that has not been stored yet.
            if ( CurrentTradeOffer.TradeOfferID == 0) 
            {  // Viewing offer which isn't saved yet so just pass offer back to edit offer page.
                string uri = "..?TradeOfferSerialized=" + CurrentTradeOffer.TradeOfferSerialized;
                await Shell.Current.GoToAsync(uri);
            }
            else 
            {  // Saving players saves offer because offer is already saved to DB.
                SetTradeDropPlayersInputModel stdpinput = new SetTradeDropPlayersInputModel(SiteSettings.LTUID, SiteSettings.SessionID, CurrentTradeOffer.TradeOfferID, CurrentTradeOffer.DropPlayersSerializedForSaving);
                ResponseModel response = await calmedorWebService.SetTradeDropPlayers(stdpinput);
                // Navigation happens only after the server accepts the save; a refusal shows its
                // message and keeps the page.
                if (!response.Status)
                {
                    await Application.Current.Windows[0].Page.DisplayAlert("Action Failed", response.Message, "OK");
                    return;
                }
                string uri = "..";
                await Shell.Current.GoToAsync(uri);
            }
        }//SetDropPlayers

    }//class TradeDropPlayerPageViewModel : BaseViewModel
}
