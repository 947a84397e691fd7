/*
 * Builds and submits a trade offer confirmation from a serialized offer that Shell passes in as a
 * query parameter. Refresh parses that string, loads league details and both teams' trade info
 * from the web service, and fills each offered or received player and draft pick with the matching
 * details. It then sets the two team headings. Submit sends the offer and routes by the returned
 * result code. The shared doNotRefresh flag lets a return from the player card skip one rebuild,
 * and Back hands the serialized offer to the previous page.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Microsoft.Maui.ApplicationModel.Communication;
using Mopups.Services;
using System.Text.Json;


namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(TradeOfferSerialized), nameof(TradeOfferSerialized))]
    [INotifyPropertyChanged]
    public partial class TradeCreationConfirmPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Set by ShowPlayerCard just before it navigates away. The next Appearing clears it and
        /// skips Refresh once.
        /// </summary>
        public bool doNotRefresh;
        private readonly IFFPCWebService calmedorWebService;
        /// <summary>
        /// Starts as an empty offer so bindings and Back have an object before the first Refresh
        /// completes.
        /// </summary>
        [ObservableProperty] TradeOfferViewModelForMobile currentTradeOffer = new TradeOfferViewModelForMobile();
        [ObservableProperty] string otherTeamHeading;
        [ObservableProperty] string myTeamHeading;
        [ObservableProperty] string tradeMessage;
        [ObservableProperty] TradeResponseModel response;
        [ObservableProperty] NewTradeViewModelForMobile myTradeInfoVM;
        /// <summary>
        /// Filled by Shell from the query parameter of the same name, through the QueryProperty
        /// attribute. Refresh reads it each time the page appears without the skip flag.
        /// </summary>
        public string TradeOfferSerialized { get; set; }
        public TradeCreationConfirmPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        private async Task Appearing()
        {
            try
            {
                if (doNotRefresh)
                {
                    // Cleared before returning, so only the one appearance right after the player
                    // card is skipped.
                    doNotRefresh = false;
                    return;
                }
                await Refresh();
            }
            catch (Exception ex)
            {

            }
        }

        [RelayCommand]
        private async Task Back()
        {
            // ".." goes back one level. The current offer's serialized form travels with it so the
            // previous page receives the offer as it now stands.
            string navToBackString = "..?TradeOfferSerialized=" + CurrentTradeOffer.TradeOfferSerialized;
            await Shell.Current.GoToAsync(navToBackString);
            return;
        }

        private async Task Refresh()
        {
            // The parsed offer supplies the other team's ID and the lists of players and picks
            // that the loops below complete.
            TradeOfferViewModelForMobile newTradeOffer = new TradeOfferViewModelForMobile(TradeOfferSerialized);

            newTradeOffer.ViewingTeamID = SiteSettings.TeamID;

            LeagueDetailsVMForMobile lg;
            lg = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));


            LeagueDetailsVMForMobileTeamInfo viewingTeam;
            LeagueDetailsVMForMobileTeamInfo otherTeam;

            NewTradeViewModelForMobile myTradeInfoVM = await calmedorWebService.GetInitiatingTeamInfoForNewTrade(new NewTradeInputModel(SiteSettings.LeagueID, SiteSettings.TeamID));
            // The other team comes from the parsed offer, while the initiating team always comes
            // from SiteSettings.TeamID.
            TradeTeamViewModelForMobile otherTeamTradeInfoVM = await calmedorWebService.GetOtherTeamInfoForNewTrade(new NewTradeInputModel(SiteSettings.LeagueID, newTradeOffer.OtherTeamID, true));

            // Both teams are looked up only for their names in the headings. An exception anywhere
            // in Refresh ends it before any bound property changes, and Appearing's catch absorbs
            // it.
            viewingTeam = lg.Teams.Find(t => t.TeamID == myTradeInfoVM.InitiatingTeamID);
            otherTeam = lg.Teams.Find(t => t.TeamID == otherTeamTradeInfoVM.OtherTeamID);

            // Players are matched by PlayerID against the initiating roster. A player with no
            // match keeps only what the parsed offer carried.
            foreach (RosteredPlayerForTradeViewModel tp in newTradeOffer.PlayersOfferedByUsersTeam)
            {
                RosteredPlayerForTradeViewModel tProspective = myTradeInfoVM.InitiatingTeamRoster.Find(x => x.PlayerID == tp.PlayerID);
                if (tProspective != null)
                {
                    tp.FillPlayerDetails(tProspective);

                }
            }
            foreach (RosteredPlayerForTradeViewModel tp in newTradeOffer.PlayersReceivedByUsersTeam)
            {
                RosteredPlayerForTradeViewModel tProspective = otherTeamTradeInfoVM.OtherTeamRoster.Find(x => x.PlayerID == tp.PlayerID);
                if (tProspective != null)
                {
                    tp.FillPlayerDetails(tProspective);
                }
            }


            // Draft picks have no player ID, so they are matched by SerializedIdentifier.
            foreach (DraftPickForTradeViewModel tdp in newTradeOffer.DraftPicksOfferedByUsersTeam)
            {
                DraftPickForTradeViewModel tProspective = myTradeInfoVM.InitiatingTeamDraftPicks.Find(x => x.SerializedIdentifier == tdp.SerializedIdentifier);
                if (tProspective != null)
                {
                    tdp.FillPickDetails(tProspective);

                }
            }
            foreach (DraftPickForTradeViewModel tdp in newTradeOffer.DraftPicksReceivedByUsersTeam)
            {
                DraftPickForTradeViewModel tProspective = otherTeamTradeInfoVM.OtherTeamDraftPicks.Find(x => x.SerializedIdentifier == tdp.SerializedIdentifier);
                if (tProspective != null)
                {
                    tdp.FillPickDetails(tProspective);
                }
            }



            // Assigned only after every player and pick is filled, so the bound view receives the
            // complete offer in one change.
            CurrentTradeOffer = newTradeOffer;
            // Each heading names the team that receives that side, for example "Hawks" becomes
            // "Hawks RECEIVES".
            OtherTeamHeading = otherTeam.TeamName + " RECEIVES";
            MyTeamHeading = viewingTeam.TeamName + " RECEIVES";

        }

        [RelayCommand]
        private async Task Submit()
        {
            NewTradeInputModel ngti = new NewTradeInputModel(SiteSettings.LTUID, SiteSettings.SessionID, CurrentTradeOffer);
            Response = await calmedorWebService.CreateAndOfferTrade2021(ngti);
            // 0 means the offer was sent, 4 leads to the drop player page, 17 opens the deposit
            // popup, and any other code only shows the service message.
            switch (Response.ResultCode)
            {
                case 0:
                    await Application.Current.Windows[0].Page.DisplayAlert("Trade Offer Submitted", Response.Message, "OK");
                    string offerSentNavTargetString = "//MyTeamsPage/setlineuppage/tradeslandingpage";
                    // The leading "//" makes this an absolute route, replacing the navigation
                    // stack with the trades landing page.
                    await Shell.Current.GoToAsync(offerSentNavTargetString);
                    break;
                case 4:
                    await Application.Current.Windows[0].Page.DisplayAlert("Trade Not Created", Response.Message, "OK");
                    // The offer is passed on serialized so the drop player page can work from the
                    // same trade.
                    string roRuleViolatedNavTargetString = "tradedropplayerpage?TradeOfferSerialized=" + CurrentTradeOffer.TradeOfferSerialized;
                    await Shell.Current.GoToAsync(roRuleViolatedNavTargetString);
                    break;
                case 17:
                    // The cast expects Data to hold a JsonElement, which is then deserialized into
                    // the deposit status shown in the popup.
                    JsonElement dynamicObject = (JsonElement)Response.Data;
                    DynastyDepositStatus dds = JsonSerializer.Deserialize<DynastyDepositStatus>(dynamicObject);
                    DynastyFutureSeasonDepositPopupViewModel pageViewModel = new DynastyFutureSeasonDepositPopupViewModel(calmedorWebService);
                    pageViewModel.FutureSeasonDepositInfo = dds;
                    var modalPage = new DynastyFutureSeasonDepositPopup(pageViewModel);
                    await MopupService.Instance.PushAsync(modalPage);
                    // Waits until the popup closes. Only result 2 navigates, passing the deposit
                    // with two decimals, so 25 becomes "25.00". Any other result leaves the user
                    // on this page.
                    int popupResult2 = await modalPage.PopupClosedTask;
                    switch (popupResult2)
                    {
                        case 0:
                            break;

                        case 1:
                            break;
                        case 2:
                            string navToAddFunds = "addfundspage?PrepopulatedDepositAmount=" + dds.DepositAmount.ToString("F2");
                            await Shell.Current.GoToAsync(navToAddFunds);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    await Application.Current.Windows[0].Page.DisplayAlert("Trade Not Created", Response.Message, "OK");
                    break;
            }
        }

        [RelayCommand]
        private async Task ShowPlayerCard(RosteredPlayerForTradeViewModel playerSelected)
        {
            if (playerSelected == null) return;
            // Set before navigating so that returning from the player card keeps the offer already
            // built instead of reloading it.
            doNotRefresh = true;


            string navigation = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(navigation);
        }
    }
}
