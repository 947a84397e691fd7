/*
 * Shows a review of a trade offer that arrives as a serialized string in the navigation query, and
 * submits it to the web API. On each appearance it reads connectivity and subscribes to changes.
 * Unless a player-card visit set doNotRefresh, it then rebuilds the offer from the string and
 * fills each listed player and draft pick with details from both teams' current rosters and pick
 * lists. Submit sends the offer and branches on the response: success alerts and navigates to the
 * trades landing page, result code 17 opens a deposit popup, and any other result alerts the
 * server message. Back hands the serialized offer to the previous page so the selections survive.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using CALMEDOR.Services;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using Humanizer;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using Newtonsoft.Json.Linq;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell sets TradeOfferSerialized from the query parameter of the same name, so Refresh reads
    /// the string passed by the previous step.
    /// </summary>
    [QueryProperty("TradeOfferSerialized", "TradeOfferSerialized")]
    public class TradeCreationConfirmViewModel : ViewModelBase
    {
        public string TradeOfferSerialized { get; set; }
        /// <summary>
        /// Set by ShowPlayerCard so that the next Appearing, on return from the player card, skips
        /// the network reload; Appearing clears it again, so it affects one appearance only.
        /// </summary>
        public bool doNotRefresh;
        /// <summary>
        /// The setter also raises a change for NetworkConnectionNotFound, because that property is
        /// computed from the same field and has no setter of its own.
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
        /// Starts true, so bound views do not show the offline state before Appearing reads the
        /// actual connectivity.
        /// </summary>
        private bool networkConnectionFound = true;
        private string otherTeamHeading;
        private string myTeamHeading;
        private string tradeMessage;
        private TradeOfferViewModelForMobile currentTradeOffer;
        /// <summary>
        /// Holds the last submit response; Submit reads its Data, Message and ResultCode.
        /// </summary>
        private TradeResponseModel response;
     
        public TradeCreationConfirmViewModel()
        {
            Title = "Trade Creation - Confirm";
            PageAppearingCommand = new AsyncCommand(Appearing);
            BackCommand = new AsyncCommand(Back);
            SubmitCommand = new AsyncCommand(Submit);
            PlayerCardCommand = new AsyncCommand<RosteredPlayerForTradeViewModel>(ShowPlayerCard);
        }
        private async Task Appearing()
        {
            try
            {
                // Sets the property so that bound views show the current connection state.
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                // Subscribes on each appearance; the handler keeps NetworkConnectionFound current
                // while the page is shown.
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
                // Checked after the connectivity setup, so a return from the player card still
                // updates the network flag but keeps the offer already shown.
                if (doNotRefresh == true)
                {
                    doNotRefresh = false;
                    return;
                }

                // Any exception from the reload, including API failures, is caught below, and the
                // page keeps whatever it showed before.
                await Refresh();
            }
            catch(Exception)
            {

            }
        }

        private async Task Refresh()
        {
            // The offer is rebuilt from the serialized string, and the loops below complete its
            // entries with details from the server data.
            TradeOfferViewModelForMobile tOff = new TradeOfferViewModelForMobile(TradeOfferSerialized);
            tOff.ViewingTeamID = App.teamID;
            // Three requests are awaited in sequence: league details for team names, the user's
            // team roster and picks, and the other team's roster and picks.
            LeagueDetailsVMForMobile viewingLeagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));
            NewTradeViewModelForMobile myTradeInfoVM = await CALMEDORWebAPIService.GetInitiatingTeamInfoForNewTrade(new NewTradeInputModel(App.leagueID, App.teamID));
            TradeTeamViewModelForMobile otherTeamTradeInfoVM = await CALMEDORWebAPIService.GetOtherTeamInfoForNewTrade(new NewTradeInputModel(App.leagueID, tOff.OtherTeamID, true));
            LeagueDetailsVMForMobileTeamInfo myTeam, otherTeam;
            // Team names come from the league details, matched by the team IDs that each
            // trade-info response returns; Find yields null when no team matches.
            myTeam = viewingLeagueDetails.Teams.Find(t => t.TeamID == myTradeInfoVM.InitiatingTeamID);
            otherTeam = viewingLeagueDetails.Teams.Find(t => t.TeamID == otherTeamTradeInfoVM.OtherTeamID);

            // Players the user gives are matched by PlayerID against the user's own roster; an
            // entry with no match stays as deserialized.
            foreach(RosteredPlayerForTradeViewModel tp in tOff.PlayersOfferedByUsersTeam)
            {
                RosteredPlayerForTradeViewModel copy = myTradeInfoVM.InitiatingTeamRoster.Find(x => x.PlayerID == tp.PlayerID);

                if(copy != null)
                {
                    tp.FillPlayerDetails(copy);
                }
            }

            // Players the user receives are matched against the other team's roster instead.
            foreach (RosteredPlayerForTradeViewModel tp in tOff.PlayersReceivedByUsersTeam)
            {
                RosteredPlayerForTradeViewModel copy = otherTeamTradeInfoVM.OtherTeamRoster.Find(x => x.PlayerID == tp.PlayerID);

                if (copy != null)
                {
                    tp.FillPlayerDetails(copy);
                }
            }

            // Draft picks are matched by SerializedIdentifier rather than by an ID, here against
            // the user's own picks.
            foreach (DraftPickForTradeViewModel tdp in tOff.DraftPicksOfferedByUsersTeam)
            {
                DraftPickForTradeViewModel copy = myTradeInfoVM.InitiatingTeamDraftPicks.Find(x => x.SerializedIdentifier == tdp.SerializedIdentifier);

                if (copy != null)
                {
                    tdp.FillPickDetails(copy);
                }
            }

            // Received picks are matched against the other team's picks.
            foreach (DraftPickForTradeViewModel tdp in tOff.DraftPicksReceivedByUsersTeam)
            {
                DraftPickForTradeViewModel copy = otherTeamTradeInfoVM.OtherTeamDraftPicks.Find(x => x.SerializedIdentifier == tdp.SerializedIdentifier);
                if (copy != null)
                {
                    tdp.FillPickDetails(copy);
                }
            }

            // Assigned only after every entry is filled, so bound views are notified once, with
            // the completed offer.
            CurrentTradeOffer = tOff;
            // Each heading names the team that gets a set of assets; for example, a team named
            // Hawks yields "Hawks RECEIVES".
            OtherTeamHeading = $"{otherTeam.TeamName} RECEIVES";
            MyTeamHeading = $"{myTeam.TeamName} RECEIVES";
        }
      

        private async Task Back()
        {
            // Passes the serialized offer back as a query parameter so the previous page restores
            // the selections. It falls back to the incoming string when Refresh never set
            // CurrentTradeOffer, for example after a failed load.
            await Shell.Current.GoToAsync($"..?TradeOfferSerialized={CurrentTradeOffer?.TradeOfferSerialized ?? TradeOfferSerialized}");
        }

        private async Task Submit()
        {
            // The request carries ltuid, sessionID and the whole current offer.
            response = await CALMEDORWebAPIService.CreateAndOfferTrade2021(new NewTradeInputModel(App.ltuid, App.sessionID, CurrentTradeOffer));

            var success = false;
            // Data holds a boolean on success but an object for some other results, so a failed
            // conversion counts as not successful.
            try
            {
                success = Convert.ToBoolean(response.Data);
            }
            catch(Exception)
            {
            }
            
            if (success)
            {
                await Application.Current.MainPage.DisplayAlert("Trade Offer Submitted", response.Message, "OK");
                // The leading "//" makes this an absolute Shell route, so the navigation stack is
                // rebuilt down to the trades landing page.
                await Shell.Current.GoToAsync($"//MyTeamsPage/SetLineupPage/TradesLandingPage");
            }
            else
            {
                switch  (response.ResultCode)
                {
                    // Code 4 and any code not listed show the same alert with the server's
                    // message.
                    case 4:
                        await Application.Current.MainPage.DisplayAlert("Trade Not Created", response.Message, "OK");
                        break;
                    // Code 17 carries a deposit status in Data as a JObject. It is converted and
                    // shown in a popup, and the popup's close result decides what happens next.
                    case 17:
                        JObject jObject = (JObject)response.Data;
                        DynastyDepositStatus depStat = jObject.ToObject<DynastyDepositStatus>();
                        DynastyFutureSeasonDepositPopup popup = new DynastyFutureSeasonDepositPopup();
                        popup.BindingContext = new DynastyFutureSeasonDepositPopupViewModel { FutureSeasonDepositInfo = depStat };
                        await PopupNavigation.Instance.PushAsync(popup);
                        // PopupClosedTask completes with the popup's result; 0, 1 and any unlisted
                        // value do nothing, while 2 opens the add-funds page.
                        int ret = await popup.PopupClosedTask;
                        switch (ret)
                        {
                            case 0:
                                break;
                            case 1:
                                break;
                            case 2://add funds
                                // The amount is formatted with two decimals in the current
                                // culture; for example, 25 becomes 25.00.
                                string link = $"AddFundsPage?PrepopulatedDepositAmount={depStat.DepositAmount.ToString("F2")}";
                                await Shell.Current.GoToAsync(link);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        await Application.Current.MainPage.DisplayAlert("Trade Not Created", response.Message, "OK");
                        break;
                }
            }
        }

        /// <summary>
        /// A null selection is ignored. Otherwise the flag is set before navigating, so coming back
        /// from the player card does not reload the offer.
        /// </summary>
        private async Task ShowPlayerCard(RosteredPlayerForTradeViewModel playerSelected)
        {
            if (playerSelected == null)
                return;

            doNotRefresh = true;
            string playerCardLink = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(playerCardLink);
        }

        /// <summary>
        /// Removes the handler that Appearing adds.
        /// </summary>
        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Only full Internet access counts as connected; local, constrained or no access shows the
        /// offline state.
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
        public AsyncCommand BackCommand { get; }
        public AsyncCommand SubmitCommand { get; }
        public AsyncCommand<RosteredPlayerForTradeViewModel> PlayerCardCommand { get; }
        public TradeOfferViewModelForMobile CurrentTradeOffer
        {
            get { return currentTradeOffer; }
            set
            {
                SetProperty(ref this.currentTradeOffer, value);
            }
        }
        
        public string OtherTeamHeading
        {
            get { return otherTeamHeading; }
            set
            {
                SetProperty(ref this.otherTeamHeading, value);
            }
        }
        public string MyTeamHeading
        {
            get { return myTeamHeading; }
            set
            {
                SetProperty(ref this.myTeamHeading, value);
            }
        }
       
        public string TradeMessage
        {
            get { return tradeMessage; }
            set
            {
                SetProperty(ref this.tradeMessage, value);
            }
        }
    }
}
