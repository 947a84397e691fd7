/*
 * Drives a screen that lists a team's active trade offers in two tabs: offers the team made and
 * offers it received. When the page appears, it records network access, fetches every active offer
 * for the current league and team, and splits them by OfferedByTeam into two private lists with
 * counts. It then shows the received tab. Switching tabs copies the matching private list into a
 * bound collection and sets button styles, underlines and empty-state flags. Accept, reject and
 * withdraw ask the user to confirm, call the web API, and on success refetch and rebuild the
 * affected tab.
 */
using DLToolkit.Forms.Controls;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using CALMEDOR.Views;

namespace CALMEDOR.ViewModels
{
    public class TradesLandingViewModel : ViewModelBase
    {
        /// <summary>
        /// ShowPlayerCard sets this before navigating away. Appearing resets it to false and
        /// returns early, so coming back from the player card keeps the lists and the tab exactly
        /// as they were.
        /// </summary>
        public bool doNotRefresh = false;
        /// <summary>
        /// EditDropList sets this, and so does AcceptTrade when the server answers with result code
        /// 4, just before it navigates to the drop-player page.
        /// </summary>
        public bool returningFromDropListAsOfferingTeam = false;
        public bool returningFromDropListAsEvaluatingTeam = false;
        /// <summary>
        /// Starts as true and is overwritten by Appearing and by the connectivity handler. When
        /// false, both tab rebuild methods return at once and leave the bound collections
        /// unchanged.
        /// </summary>
        private bool networkConnectionFound = true;
        /// <summary>
        /// The full unsplit result of the last fetch. Refresh derives both private lists from it.
        /// </summary>
        private IEnumerable<TradeOfferViewModelForMobile> tradeOffersForTeam;
        public bool firstLoad = true;
        /// <summary>
        /// These private lists are the source data. The bound collections TradesOfferedByTeam and
        /// TradeOffersReceivedByTeam change only when a tab rebuild copies these lists into them.
        /// </summary>
        private List<TradeOfferViewModelForMobile> tradesOfferedByTeam;
        private List<TradeOfferViewModelForMobile> tradeOffersReceivedByTeam;
        /// <summary>
        /// Both tab buttons start inactive until ShowTradesSection makes one of them active.
        /// </summary>
        private Style tradesOfferedByTeamButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        private Style tradesOffersReceivedButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        private bool tradesOfferedByTeamUnderlineVisible;
        private bool tradesOffersReceivedUnderlineVisible;
        private bool showOfferedSection;
        private bool showReceivedSection;
        private bool showTradesOfferedByTeamSection;
        private bool showTradeOffersReceivedSection;
        private bool showNoTradesOfferedByTeamSection;
        private bool showNoTradeOffersReceivedSection;
        private int tradesOfferedByTeamCount;
        private int tradeOffersReceivedByTeamCount;
        /// <summary>
        /// Holds the result of the most recent accept call. Reject and withdraw keep their results
        /// in locals instead.
        /// </summary>
        private TradeResponseModel response;

        /// <summary>
        /// NetworkConnectionNotFound has no backing field of its own, so this setter also raises
        /// its change notification to keep both bindings in step.
        /// </summary>
        public bool NetworkConnectionFound { get => networkConnectionFound; set { SetProperty(ref networkConnectionFound, value); OnPropertyChanged(nameof(NetworkConnectionNotFound)); } }
        public bool NetworkConnectionNotFound { get => !networkConnectionFound; }
        public IEnumerable<TradeOfferViewModelForMobile> TradeOffersForTeam { get => tradeOffersForTeam; set => SetProperty(ref tradeOffersForTeam, value); }
        public Style TradesOfferedByTeamButtonStyle { get => tradesOfferedByTeamButtonStyle; set => SetProperty(ref tradesOfferedByTeamButtonStyle, value); }
        public Style TradesOffersReceivedButtonStyle { get => tradesOffersReceivedButtonStyle; set => SetProperty(ref tradesOffersReceivedButtonStyle, value); }
        public bool TradesOfferedByTeamUnderlineVisible { get => tradesOfferedByTeamUnderlineVisible; set => SetProperty(ref tradesOfferedByTeamUnderlineVisible, value); }
        public bool TradesOffersReceivedUnderlineVisible { get => tradesOffersReceivedUnderlineVisible; set => SetProperty(ref tradesOffersReceivedUnderlineVisible, value); }
        public bool ShowOfferedSection { get => showOfferedSection; set => SetProperty(ref showOfferedSection, value); }
        public bool ShowReceivedSection { get => showReceivedSection; set => SetProperty(ref showReceivedSection, value); }
        public bool ShowNoTradesOfferedByTeamSection { get => showNoTradesOfferedByTeamSection; set => SetProperty(ref showNoTradesOfferedByTeamSection, value); }
        public bool ShowTradesOfferedByTeamSection { get => showTradesOfferedByTeamSection; set => SetProperty(ref showTradesOfferedByTeamSection, value); }
        public bool ShowTradeOffersReceivedSection { get => showTradeOffersReceivedSection; set => SetProperty(ref showTradeOffersReceivedSection, value); }
        public bool ShowNoTradeOffersReceivedSection { get => showNoTradeOffersReceivedSection; set => SetProperty(ref showNoTradeOffersReceivedSection, value); }
        public int TradesOfferedByTeamCount { get => tradesOfferedByTeamCount; set => SetProperty(ref tradesOfferedByTeamCount, value); }
        public int TradeOffersReceivedByTeamCount { get => tradeOffersReceivedByTeamCount; set => SetProperty(ref tradeOffersReceivedByTeamCount, value); }
        /// <summary>
        /// A range collection lets the rebuild methods add a whole list with AddRange in one call.
        /// </summary>
        public ObservableRangeCollection<TradeOfferViewModelForMobile> TradesOfferedByTeam { get; set; }
        public ObservableRangeCollection<TradeOfferViewModelForMobile> TradeOffersReceivedByTeam { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand<string> ShowTradesCommand { get; }
        public AsyncCommand<TradeOfferViewModelForMobile> AcceptTradeCommand { get; }
        public AsyncCommand<TradeOfferViewModelForMobile> RejectTradeCommand { get; }
        public AsyncCommand<TradeOfferViewModelForMobile> WithdrawTradeCommand { get; }
        public AsyncCommand<TradeOfferViewModelForMobile> EditDropListCommand { get; }
        public AsyncCommand CreateTradeCommand { get; }
        public AsyncCommand<RosteredPlayerForTradeViewModel> PlayerCardCommand { get; }

        public TradesLandingViewModel()
        {
            Title = "Manage Trades";
            TradesOfferedByTeam = new ObservableRangeCollection<TradeOfferViewModelForMobile>();
            TradeOffersReceivedByTeam = new ObservableRangeCollection<TradeOfferViewModelForMobile>();

            // With allowsMultipleExecutions false, a command cannot run again while an earlier run
            // is still in progress. A double tap on Accept therefore sends only one request.
            PageAppearingCommand = new AsyncCommand(Appearing, allowsMultipleExecutions: false);
            CloseCommand = new AsyncCommand(Close, allowsMultipleExecutions: false);
            ShowTradesCommand = new AsyncCommand<string>(ShowTradesSection, allowsMultipleExecutions: false);
            AcceptTradeCommand = new AsyncCommand<TradeOfferViewModelForMobile>(AcceptTrade, allowsMultipleExecutions: false);
            RejectTradeCommand = new AsyncCommand<TradeOfferViewModelForMobile>(RejectTrade, allowsMultipleExecutions: false);
            WithdrawTradeCommand = new AsyncCommand<TradeOfferViewModelForMobile>(WithdrawTrade, allowsMultipleExecutions: false);
            EditDropListCommand = new AsyncCommand<TradeOfferViewModelForMobile>(EditDropList, allowsMultipleExecutions: false);
            CreateTradeCommand = new AsyncCommand(CreateTrade, allowsMultipleExecutions: false);
            PlayerCardCommand = new AsyncCommand<RosteredPlayerForTradeViewModel>(ShowPlayerCard, allowsMultipleExecutions: false);
        }

        async Task Appearing() //ContentPage.Appearing
        {
            try
            {
                // Only full internet access counts as connected. Any other NetworkAccess value
                // makes the tab rebuilds skip their work.
                networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // This is a one-shot skip: the flag is cleared here, so the next appearing after
                // this one refetches as usual.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                // Refresh has to finish first because ShowTradesSection reads the private lists it
                // fills. Every full appearing then opens on the received tab. Any exception from
                // the fetch or the split lands in the empty catch below, which leaves the page
                // showing its previous state.
                await Refresh();
                await ShowTradesSection("received");
            }

            catch (Exception) { }
        }

        /// <summary>
        /// Suppose the API returns 5 offers, 2 of them with OfferedByTeam true. Then
        /// tradesOfferedByTeam holds 2 and tradeOffersReceivedByTeam holds 3, and the counts become
        /// 2 and 3. The bound collections are not touched here; a tab rebuild must follow.
        /// </summary>
        async Task Refresh()
        {
            TradeOffersForTeam = await CALMEDORWebAPIService.GetActiveTradeOffersForTeam(new TradeOffersInputModel(App.leagueID, App.teamID));
            tradesOfferedByTeam = TradeOffersForTeam.ToList().FindAll(t => t.OfferedByTeam);
            tradeOffersReceivedByTeam = TradeOffersForTeam.ToList().FindAll(t => !t.OfferedByTeam);
            TradesOfferedByTeamCount = tradesOfferedByTeam.Count;
            TradeOffersReceivedByTeamCount = tradeOffersReceivedByTeam.Count;
        }

        /// <summary>
        /// Rebuilds the offered tab from the private list. Offline, it returns and keeps the old
        /// items and flags.
        /// </summary>
        async Task RefreshTradesOffered()
        {
            if (!networkConnectionFound) //do nothing if no internet
                return;

            // Exactly one of the two flags is true: with 0 offers the empty-state section shows,
            // otherwise the list shows.
            ShowNoTradesOfferedByTeamSection = tradesOfferedByTeam.Count == 0;
            ShowTradesOfferedByTeamSection = tradesOfferedByTeam.Count > 0;
            // Clearing before AddRange means each rebuild replaces the contents instead of
            // appending duplicates.
            TradesOfferedByTeam.Clear();
            TradesOfferedByTeam.AddRange(tradesOfferedByTeam, NotifyCollectionChangedAction.Add);
        }

        /// <summary>
        /// Mirrors RefreshTradesOffered for the received tab, with the same offline early return.
        /// </summary>
        async Task RefreshTradeOffersReceived()
        {
            if (!networkConnectionFound) //do nothing if no internet
                return;

            ShowNoTradeOffersReceivedSection = tradeOffersReceivedByTeam.Count == 0;
            ShowTradeOffersReceivedSection = tradeOffersReceivedByTeam.Count > 0;
            TradeOffersReceivedByTeam.Clear();
            TradeOffersReceivedByTeam.AddRange(tradeOffersReceivedByTeam, NotifyCollectionChangedAction.Add);
        }

        /// <summary>
        /// Only the exact string "offered" selects the offered tab. Any other value, including
        /// null, selects received. The default applies only when no argument is passed.
        /// </summary>
        async Task ShowTradesSection(string type = "offered")
        {
            if (type == "offered")
            {
                TradesOfferedByTeamButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
                TradesOffersReceivedButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
                TradesOfferedByTeamUnderlineVisible = true;
                TradesOffersReceivedUnderlineVisible = false;
                ShowOfferedSection = true;
                ShowReceivedSection = false;
                await RefreshTradesOffered();
            }

            else
            {
                TradesOfferedByTeamButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
                TradesOffersReceivedButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
                TradesOfferedByTeamUnderlineVisible = false;
                TradesOffersReceivedUnderlineVisible = true;
                ShowOfferedSection = false;
                ShowReceivedSection = true;
                await RefreshTradeOffersReceived();
            }
        }

        /// <summary>
        /// Returns quietly on a null offer. Otherwise it asks for confirmation, and the dialog
        /// result decides whether any request is sent.
        /// </summary>
        async Task AcceptTrade(TradeOfferViewModelForMobile offer)
        {
            if (offer == null)
                return;

            string question = $"Are you sure you want to accept this trade?\nThis action cannot be undone.\r\n \r\nNOTE: if this trade includes any players who are already locked then the trade won\'t be processed until Tuesday morning. Otherwise trades should process within 2 minutes.";

            if (await Application.Current.MainPage.DisplayAlert("Accept Trade", question, "Yes", "Cancel"))
            {
                // Unlike reject and withdraw, accept sends the whole offer along with the user and
                // session identifiers. The reply message is trimmed, and null or empty becomes an
                // empty string.
                var input = new CreateTradeOfferInputModel(App.ltuid, App.sessionID, offer);
                string tradeMessage = string.IsNullOrEmpty(offer.TradeReplyMessage) ? string.Empty : offer.TradeReplyMessage.Trim();
                input.TradeMessage = tradeMessage;

                response = await CALMEDORWebAPIService.AcceptTradeOffer2021(input, App.teamID);

                bool status = false;

                // If response is null, reading Status throws. The catch swallows it and status
                // stays false, so the code goes to the failure branch.
                try
                {
                    status = response.Status;
                }

                catch (Exception) { }

                if (status == true)
                {
                    DependencyService.Get<IMessage>().ShortAlert($"The trade offer has been accepted.");
                    // An accepted offer was one the team received, so after refetching only the
                    // received tab is rebuilt.
                    await Refresh();
                    await RefreshTradeOffersReceived();
                }

                else
                {
                    // The null-conditional read means a null response gives a null code. That
                    // falls to the default case, which shows a failure alert with a null message.
                    var resultCode = response?.ResultCode;

                    switch (resultCode)
                    {
                        // Code 4 sends the user to the drop-player page and passes the serialized
                        // offer in the query string. The flag is set first so it is already in
                        // place when that navigation happens.
                        case 4:
                            returningFromDropListAsEvaluatingTeam = true;
                            string routeA = $"TradeDropPlayerPage?TradeOfferSerialized={offer.TradeOfferSerialized}";
                            await Shell.Current.GoToAsync(routeA);
                            break;
                        case 99:
                            await Application.Current.MainPage.DisplayAlert("Trade cannot be executed", response.Message, "OK");
                            break;
                        default:
                            await Application.Current.MainPage.DisplayAlert("Action Failed", response?.Message, "OK");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same confirm, call, then refresh pattern as AcceptTrade. The input carries
        /// league, team and offer IDs plus the trimmed reply message.
        /// </summary>
        async Task RejectTrade(TradeOfferViewModelForMobile offer)
        {
            if (offer == null)
                return;

            string question = $"Are you sure you want to reject this trade?\nThis action cannot be undone.";

            if (await Application.Current.MainPage.DisplayAlert("Reject Trade", question, "Yes", "Cancel"))
            {
                var input = new TradeActionInputModel(App.leagueID, App.teamID, offer.TradeOfferID);
                string tradeMessage = string.IsNullOrEmpty(offer.TradeReplyMessage) ? string.Empty : offer.TradeReplyMessage.Trim();
                input.TradeMessage = tradeMessage;
                var response = await CALMEDORWebAPIService.RejectTradeOffer(input);
                bool status = false;

                try
                {
                    // Success here comes from Data, not from a status field. A null Data converts
                    // to false. A value that cannot be converted throws, is caught, and leaves
                    // status false.
                    status = Convert.ToBoolean(response.Data);
                }

                catch (Exception) { }

                if (status == true)
                {
                    DependencyService.Get<IMessage>().ShortAlert($"The trade offer has been rejected.");
                    await Refresh();
                    // A rejected offer was a received one, so only the received tab is rebuilt
                    // after the refetch.
                    await RefreshTradeOffersReceived();
                }

                else
                {
                    await Application.Current.MainPage.DisplayAlert("Action Failed", response.Message, "OK");
                }
            }
        }

        /// <summary>
        /// Sends no reply message. On success it rebuilds the offered tab, because a withdrawn
        /// offer is one this team made.
        /// </summary>
        async Task WithdrawTrade(TradeOfferViewModelForMobile offer)
        {
            if (offer == null)
                return;

            string question = $"Are you sure you want to withdraw this trade?\nThis action cannot be undone.";

            if (await Application.Current.MainPage.DisplayAlert("Withdraw Trade", question, "Yes", "Cancel"))
            {
                var input = new TradeActionInputModel(App.leagueID, App.teamID, offer.TradeOfferID);
                var response = await CALMEDORWebAPIService.WithdrawTradeOffer(input);
                bool status = false;

                try
                {
                    status = Convert.ToBoolean(response.Data);
                }

                catch (Exception) { }

                if (status == true)
                {
                    DependencyService.Get<IMessage>().ShortAlert($"The trade offer has been withdrawn.");
                    await Refresh();
                    await RefreshTradesOffered();
                }

                else
                {
                    await Application.Current.MainPage.DisplayAlert("Action Failed", response.Message, "OK");
                }
            }
        }

        /// <summary>
        /// Compares the offer's initiator with the current team, so exactly one of the two flags
        /// ends up true. No navigation happens in this method.
        /// </summary>
        async Task EditDropList(TradeOfferViewModelForMobile offer)
        {
            returningFromDropListAsOfferingTeam = offer.InitiatorTeamID == App.teamID;
            returningFromDropListAsEvaluatingTeam = offer.InitiatorTeamID != App.teamID;
        }

        async Task CreateTrade()
        {
            // The route is just the page type's name, resolved by Shell as a relative route.
            string route = $"{nameof(TradeCreationOtherTeamAssetsPage)}";
            await Shell.Current.GoToAsync(route);
        }

        async Task ShowPlayerCard(RosteredPlayerForTradeViewModel playerSelected)
        {
            if (playerSelected == null)
                return;

            // Set before navigating, so that returning from the player card makes Appearing skip
            // its refetch.
            doNotRefresh = true;
            var route = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(route);
        }

        async Task Close()
        {
            // The leading slashes make this an absolute Shell route, which replaces the navigation
            // stack with SetLineupPage under MyTeamsPage.
            string route = $"//MyTeamsPage/SetLineupPage";
            await Shell.Current.GoToAsync(route);
        }

        /// <summary>
        /// Removes the handler that Appearing adds, so the page stops reacting to connectivity
        /// changes.
        /// </summary>
        async Task Disappearing() //ContentPage.Disappearing
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Updates only the stored flag. It neither refetches nor rebuilds a tab; the change takes
        /// effect the next time a tab rebuild runs.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            var access = e.NetworkAccess;

            if (access == NetworkAccess.Internet)
            {
                // Connection to internet is available
                networkConnectionFound = true;
            }

            else
            {
                // Any access level other than full internet, for example local-only or none, is
                // treated as no connection.
                networkConnectionFound = false;
            }
        }
    }
}
