/*
 * Fetches the current team's active trade offers from the web service and lets the user accept,
 * reject or withdraw them. Appearing loads the offers, splits them into offers this team made and
 * offers it received, then opens the received tab. ShowTradesSection swaps the tab styling and
 * visibility, then calls the matching refresh command to set the list-or-empty flags from the
 * lists already loaded. Each trade action asks for confirmation, calls the service, and on success
 * shows a toast, fetches again and refreshes the affected list. The public flags carry state
 * across page navigation.
 */
using CALMEDOR.Communications;
using Microsoft.Maui.Controls;
using System;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.Linq;
using CALMEDOR.Services;


namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class TradesLandingPageViewModel : BaseViewModel
    {
        #region Properties & Constructor
        /// <summary>
        /// Supplied through the constructor and used for every fetch and trade action.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;

        public bool firstLoad = true;
        /// <summary>
        /// ShowPlayerCard sets this before navigating away. The next Appearing clears it and
        /// returns early, so the lists and selected tab stay as they were without a new fetch.
        /// </summary>
        public bool doNotRefresh;
        /// <summary>
        /// Set by EditDropList when the current team started the offer.
        /// </summary>
        public bool returningFromDropListAsOfferingTeam;
        /// <summary>
        /// Set by EditDropList when another team started the offer, and by AcceptTrade before it
        /// opens the drop-player page.
        /// </summary>
        public bool returningFromDropListAsEvaluatingTeam;
        /// <summary>
        /// Holds the full result of the last fetch. Refresh builds both split collections from it.
        /// </summary>
        [ObservableProperty] private IEnumerable<TradeOfferViewModelForMobile> tradeOffersForTeam;

        [ObservableProperty] private bool tradesOfferedByTeamUnderlineVisible = false;
        [ObservableProperty] private bool tradeOffersReceivedUnderlineVisible = false;

        /// <summary>
        /// Both tab styles start inactive until ShowTradesSection picks one. They are read from
        /// application resources when the object is built, so the resource keys must exist at that
        /// time.
        /// </summary>
        [ObservableProperty]
        private Style tradesOfferedByTeamButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

        [ObservableProperty]
        private Style tradeOffersReceivedButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

        /// <summary>
        /// These two flags choose which tab's content is visible. The four flags below choose
        /// between each tab's list and its empty-state section.
        /// </summary>
        [ObservableProperty] private bool showOfferedSection = false;
        [ObservableProperty] private bool showReceivedSection = false;

        [ObservableProperty] private bool showTradesOfferedByTeamSection = false;
        [ObservableProperty] private bool showTradeOffersReceivedSection = false;
        [ObservableProperty] private bool showNoTradesOfferedByTeamSection = false;
        [ObservableProperty] private bool showNoTradeOffersReceivedSection = false;
        /// <summary>
        /// Set in Refresh, so both counts are correct even for the tab that is not shown.
        /// </summary>
        [ObservableProperty] private int tradesOfferedByTeamCount = 0;
        [ObservableProperty] private int tradeOffersReceivedByTeamCount = 0;
        /// <summary>
        /// Refresh and the refresh commands replace this collection rather than change its
        /// contents.
        /// </summary>
        [ObservableProperty] private ObservableRangeCollection<TradeOfferViewModelForMobile> tradesOfferedByTeam = new ObservableRangeCollection<TradeOfferViewModelForMobile>();
        [ObservableProperty] private ObservableRangeCollection<TradeOfferViewModelForMobile> tradeOffersReceivedByTeam = new ObservableRangeCollection<TradeOfferViewModelForMobile>();

        public TradesLandingPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }
        #endregion

        #region Commands

        [RelayCommand]
        private async Task Appearing()
        {
            try
            {
                // The flag is consumed here, so only one Appearing is skipped per set.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                // The order matters: Refresh fills the lists before ShowTradesSection sets the
                // empty and non-empty flags from their counts.
                await Refresh();
                await this.ShowTradesSection("received");
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// The offers are split on OfferedByTeam. For example, 5 offers with 2 marked true give 2
        /// offered and 3 received. This method sets no visibility flags, so callers follow it with
        /// a refresh command.
        /// </summary>
        private async Task Refresh()
        {
            this.TradeOffersForTeam = await calmedorWebService.GetActiveTradeOffersForTeam(new TradeOffersInputModel(SiteSettings.LeagueID, SiteSettings.TeamID));
            this.TradesOfferedByTeam = new ObservableRangeCollection<TradeOfferViewModelForMobile>(this.TradeOffersForTeam.ToList().FindAll(t => t.OfferedByTeam));
            this.TradeOffersReceivedByTeam = new ObservableRangeCollection<TradeOfferViewModelForMobile>(this.TradeOffersForTeam.ToList().FindAll(t => !t.OfferedByTeam));
            this.TradesOfferedByTeamCount = TradesOfferedByTeam.Count;
            this.TradeOffersReceivedByTeamCount = TradeOffersReceivedByTeam.Count;
        }
        [RelayCommand]
        private async Task RefreshTradesOffered()
        {
            // Does not fetch; it reads the current list. Exactly one of the two flags is true: a
            // count of 0 shows the empty section.
            this.ShowNoTradesOfferedByTeamSection = TradesOfferedByTeam.Count == 0;
            this.ShowTradesOfferedByTeamSection = TradesOfferedByTeam.Count > 0;
            // Assigning a new collection with the same items raises a property change, so bound
            // views rebind to it.
            TradesOfferedByTeam = new ObservableRangeCollection<TradeOfferViewModelForMobile>(TradesOfferedByTeam);
        }
        [RelayCommand]
        private async Task RefreshTradeOffersReceived()
        {
            // Same rule as the offered tab: an empty received list shows the empty section,
            // otherwise the list is shown.
            this.ShowNoTradeOffersReceivedSection = TradeOffersReceivedByTeam.Count == 0;
            this.ShowTradeOffersReceivedSection = TradeOffersReceivedByTeam.Count > 0;
            TradeOffersReceivedByTeam = new ObservableRangeCollection<TradeOfferViewModelForMobile>(TradeOffersReceivedByTeam);
        }
        /// <summary>
        /// Only the exact string "offered" selects the offered tab. Any other value, including
        /// null, selects the received tab.
        /// </summary>
        [RelayCommand]
        private async Task ShowTradesSection(string type = "offered")
        {
            if (type == "offered")
            {
                TradesOfferedByTeamButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
                TradeOffersReceivedButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
                TradesOfferedByTeamUnderlineVisible = true;
                TradeOffersReceivedUnderlineVisible = false;
                ShowOfferedSection = true;
                ShowReceivedSection = false;
                await RefreshTradesOffered();
            }
            else
            {
                TradesOfferedByTeamButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
                TradeOffersReceivedButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
                TradesOfferedByTeamUnderlineVisible = false;
                TradeOffersReceivedUnderlineVisible = true;
                ShowOfferedSection = false;
                ShowReceivedSection = true;
                await RefreshTradeOffersReceived();
            }
        }
        [RelayCommand]
        private async Task AcceptTrade(TradeOfferViewModelForMobile offer)
        {
            if (offer == null)
                return;

            string phrase = "Are you sure you want to accept this trade?\nThis action cannot be undone.\r\n \r\nNOTE: if this trade includes any players who are already locked then the trade won't be processed until Tuesday morning. Otherwise trades should process within 2 minutes.";
            // DisplayAlert returns true only when the user taps "Yes". Cancel does nothing.
            if (await Application.Current.Windows[0].Page.DisplayAlert($"Accept Trade", phrase, "Yes", "Cancel"))
            {
                // The request carries the session identifiers along with the whole offer, unlike
                // reject and withdraw, which send only league, team and offer ID.
                CreateTradeOfferInputModel tradeAcceptModel = new CreateTradeOfferInputModel(SiteSettings.LTUID, SiteSettings.SessionID, offer);
                // A null or empty reply becomes an empty string; otherwise surrounding whitespace
                // is removed.
                string replyMsg = string.IsNullOrEmpty(offer.TradeReplyMessage) ? string.Empty : offer.TradeReplyMessage.Trim();
                tradeAcceptModel.TradeMessage = replyMsg;
                TradeResponseModel response = await calmedorWebService.AcceptTradeOffer2021(tradeAcceptModel, SiteSettings.TeamID);
                bool success = false;
                // Success depends only on Status; any exception here leaves it false.
                try { success = response.Status; }
                catch (Exception e) { }
                if (success)
                {
                    var cancellationTokenSource = new System.Threading.CancellationTokenSource();
                    var toast = Toast.Make("The trade offer has been accepted.", CommunityToolkit.Maui.Core.ToastDuration.Short, 14);
                    toast.Show(cancellationTokenSource.Token);
                    // Fetches again before refreshing the received flags, because the accepted
                    // offer came from the received list.
                    await Refresh();
                    await RefreshTradeOffersReceived();
                }
                else
                {
                    // Result code 4 sends the user to the drop-player page. Code 99 shows a
                    // "cannot be executed" alert. Every other code shows a generic failure. All
                    // alerts show the server's message.
                    int errorCode = response.ResultCode;
                    switch (errorCode)
                    {
                        case 4:
                            this.returningFromDropListAsEvaluatingTeam = true;
                            // The serialized offer is appended to the route query as it is.
                            string uri = $"tradedropplayerpage?TradeOfferSerialized=" + offer.TradeOfferSerialized;
                            await Shell.Current.GoToAsync(uri);
                            break;
                        case 99:
                            await Application.Current.Windows[0].Page.DisplayAlert($"Trade cannot be executed", response.Message, "OK");
                            break;
                        default:
                            await Application.Current.Windows[0].Page.DisplayAlert($"Action Failed", response.Message, "OK");
                            break;
                    }
                }
            }
        }
        [RelayCommand]
        private async Task RejectTrade(TradeOfferViewModelForMobile offer)
        {
            if (offer == null)
                return;

            string phrase = "Are you sure you want to reject this trade?\nThis action cannot be undone.";
            if (await Application.Current.Windows[0].Page.DisplayAlert($"Reject Trade", phrase, "Yes", "Cancel"))
            {
                // The request identifies the offer only by its ID, together with the current
                // league and team.
                TradeActionInputModel tradeRejectionModel = new TradeActionInputModel(SiteSettings.LeagueID, SiteSettings.TeamID, offer.TradeOfferID);
                string replyMsg = string.IsNullOrEmpty(offer.TradeReplyMessage) ? string.Empty : offer.TradeReplyMessage.Trim();
                tradeRejectionModel.TradeMessage = replyMsg;
                ResponseModel response = await calmedorWebService.RejectTradeOffer(tradeRejectionModel);
                bool success = false;
                // Convert.ToBoolean accepts a bool or a string such as "True". Anything that
                // cannot be converted leaves success false and leads to the failure alert.
                try { success = Convert.ToBoolean(response.Data); }
                catch (Exception e) { }
                if (success)
                {
                    var cancellationTokenSource = new System.Threading.CancellationTokenSource();
                    var toast = Toast.Make("The trade offer has been rejected.", CommunityToolkit.Maui.Core.ToastDuration.Short, 14);
                    toast.Show(cancellationTokenSource.Token);
                    // The rejected offer was in the received list, so the received flags are
                    // refreshed after the new fetch.
                    await Refresh();
                    await RefreshTradeOffersReceived();
                }
                else
                {
                    await Application.Current.Windows[0].Page.DisplayAlert($"Action Failed", response.Message, "OK");
                }
            }
        }
        [RelayCommand]
        private async Task WithdrawTrade(TradeOfferViewModelForMobile offer)
        {
            if (offer == null)
                return;

            string phrase = "Are you sure you want to withdraw this trade?\nThis action cannot be undone.";
            if (await Application.Current.Windows[0].Page.DisplayAlert($"Withdraw Trade", phrase, "Yes", "Cancel"))
            {
                // Unlike reject, no reply message is sent.
                TradeActionInputModel tradeWithdrawModel = new TradeActionInputModel(SiteSettings.LeagueID, SiteSettings.TeamID, offer.TradeOfferID);
                ResponseModel response = await calmedorWebService.WithdrawTradeOffer(tradeWithdrawModel);
                bool success = false;
                try { success = Convert.ToBoolean(response.Data); }
                catch (Exception e) { }
                if (success)
                {
                    var cancellationTokenSource = new System.Threading.CancellationTokenSource();
                    var toast = Toast.Make("The trade offer has been withdrawn.", CommunityToolkit.Maui.Core.ToastDuration.Short, 14);
                    toast.Show(cancellationTokenSource.Token);
                    // Withdrawn offers are ones this team made, so the offered list's flags are
                    // refreshed after the new fetch.
                    await Refresh();
                    await RefreshTradesOffered();

                }
                else
                {
                    await Application.Current.Windows[0].Page.DisplayAlert($"Action Failed", response.Message, "OK");
                }
            }
        }
        [RelayCommand]
        private async Task EditDropList(TradeOfferViewModelForMobile offer)
        {
            // Exactly one of the two flags ends up true, depending on whether the current team
            // started the offer. The offer must not be null, because InitiatorTeamID is read
            // without a check.
            returningFromDropListAsOfferingTeam = offer.InitiatorTeamID == SiteSettings.TeamID;
            returningFromDropListAsEvaluatingTeam = offer.InitiatorTeamID != SiteSettings.TeamID;
        }
        [RelayCommand]
        private async Task CreateTrade()
        {
            await Shell.Current.GoToAsync($"tradecreationotherteamassetspage");
        }
        [RelayCommand]
        private async Task ShowPlayerCard(RosteredPlayerForTradeViewModel playerSelected)
        {
            if (playerSelected == null)
                return;

            // Set before navigating so that Appearing, when the user comes back, keeps the current
            // lists instead of fetching and switching to the received tab.
            this.doNotRefresh = true;

            // The player card route gets a fixed SourcePageID, the current league and the selected
            // player's ID.
            string uri = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(uri);
        }
        [RelayCommand]
        private async Task Close()
        {
            // The route starts with "//", so it is absolute and leaves this page for the
            // set-lineup page under MyTeamsPage.
            string uri = $"//MyTeamsPage/setlineuppage";
            await Shell.Current.GoToAsync(uri);
        }
        #endregion
    }
}
