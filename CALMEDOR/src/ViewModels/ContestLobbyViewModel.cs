/*
 * Backs the lobby for one league type category. It shows the user's balance and the category's
 * draft leagues, and keeps open-spot counts current with a ten-second timer. Shell fills
 * CALMEDORLeagueTypeCategoryID and CategoryTitle from the route query, and Refresh then loads the
 * balance and the category and fills LobbyLeagues from draftLobbyLeagues. RefreshOpenSpotsCounters
 * runs on the timer, reconciles that same list with a summary from the service, and replaces
 * LobbyLeagues only when leagues were added or removed. Appearing starts the timer and subscribes
 * to connectivity changes. Disappearing stops the timer through keepRunningTimerFunctions and
 * unsubscribes.
 */
using CALMEDOR.Services;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;
using CALMEDOR.Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Plugin.GoogleAnalytics;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell sets each property from the query parameter of the same name and converts the ID text
    /// to int. ContestLobbyEntryViewModel builds that route when it opens this page.
    /// </summary>
    [QueryProperty(nameof(CALMEDORLeagueTypeCategoryID), nameof(CALMEDORLeagueTypeCategoryID))]
    [QueryProperty(nameof(CategoryTitle), nameof(CategoryTitle))]
    public class ContestLobbyViewModel : ViewModelBase
    {
        public int CALMEDORLeagueTypeCategoryID { get; set; }
        public string CategoryTitle { get; set; }
        /// <summary>
        /// The working list of leagues. Refresh replaces it with the category's Leagues, and
        /// RefreshOpenSpotsCounters adds and removes items in it before copying it into
        /// LobbyLeagues.
        /// </summary>
        List<DraftLobbyLeague> draftLobbyLeagues { get; set; }

        private string accountBalance;

        public string AccountBalance
        {
            get => accountBalance;
            set => SetProperty(ref accountBalance, value);
        }

        private string leagueCategoryTitle;
        public string LeagueCategoryTitle
        {
            get => leagueCategoryTitle;
            set => SetProperty(ref leagueCategoryTitle, value);
        }

        private bool showOpenTeamsCountSection;
        public bool ShowOpenTeamsCountSection
        {
            get => showOpenTeamsCountSection;
            set => SetProperty(ref showOpenTeamsCountSection, value);
        }

        /// <summary>
        /// Starts true until Appearing reads the real state. The setter also raises
        /// NetworkConnectionNotFound, which is computed from this field.
        /// </summary>
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        public bool NetworkConnectionNotFound => !networkConnectionFound;

        /// <summary>
        /// Disappearing clears this flag and Appearing sets it again. A timer callback that finds
        /// it false stops.
        /// </summary>
        private bool keepRunningTimerFunctions = true;

        public ObservableRangeCollection<DraftLobbyLeague> LobbyLeagues { get; set; }

        private CALMEDORLeagueTypeCategory category;
        public CALMEDORLeagueTypeCategory Category
        {
            get => category;
            set => SetProperty(ref category, value);
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }

        public AsyncCommand BackCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand AddFundsCommand { get; }

        public AsyncCommand<DraftLobbyLeague> ShowCommishInfoModalCommand { get; }
        public AsyncCommand<DraftLobbyLeague> ShowSlimRostersInfoModalCommand { get; }
        public AsyncCommand<DraftLobbyLeague> ShowLeaguePrizeInfoCommand { get; }
        public AsyncCommand<DraftLobbyLeague> ShowLeagueRulesCommand { get; }
        public AsyncCommand<DraftLobbyLeague> JoinLeagueCommand { get; }
        public AsyncCommand<DraftLobbyLeague> ShowDraftRoundsInfoModalCommand { get; }
        public AsyncCommand<DraftLobbyLeague> ShowRosterSizeInfoModalCommand { get; }
        public AsyncCommand CreatePrivateLeagueCommand { get; }

        public ContestLobbyViewModel()
        {
            Title = "Contest Lobby";
            LobbyLeagues = new ObservableRangeCollection<DraftLobbyLeague>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);

            BackCommand = new AsyncCommand(Back);
            RefreshCommand = new AsyncCommand(Refresh);

            AddFundsCommand = new AsyncCommand(AddFunds);
            ShowCommishInfoModalCommand = new AsyncCommand<DraftLobbyLeague>(ShowCommishInfoModal);
            ShowSlimRostersInfoModalCommand = new AsyncCommand<DraftLobbyLeague>(ShowSlimRostersInfoModal);
            ShowLeaguePrizeInfoCommand = new AsyncCommand<DraftLobbyLeague>(ShowPrizeInfo);
            ShowLeagueRulesCommand = new AsyncCommand<DraftLobbyLeague>(ShowLeagueRules);

            JoinLeagueCommand = new AsyncCommand<DraftLobbyLeague>(JoinLeague);
            CreatePrivateLeagueCommand = new AsyncCommand(CreatePrivateLeague);

            ShowDraftRoundsInfoModalCommand = new AsyncCommand<DraftLobbyLeague>(ShowDraftRoundsInfoModal);
            ShowRosterSizeInfoModalCommand = new AsyncCommand<DraftLobbyLeague>(ShowRosterSizeInfoModal);
        }

        private async Task Appearing()
        {
            try
            {
                // Sets the property so bound views are notified.
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet ? true : false;
                Xamarin.Essentials.Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // Placeholder until Refresh formats the real balance with "N0". For example, 250
                // then shows as "250", with no dollar sign.
                AccountBalance = "$0.00";

                // Set before Refresh so a failed load does not leave the flag cleared.
                keepRunningTimerFunctions = true;
                await Refresh();
            }
            catch (System.Exception)
            {
                // Any exception from Refresh ends here, such as a failed request or a null
                // category. IsBusy is cleared because Refresh clears it only when it succeeds.
                IsBusy = false;
                await Application.Current.MainPage.DisplayAlert("Error", "Unable to load the contest lobby. Please try again.", "Ok");
            }
            finally
            {
                // Runs in finally, so the ten-second timer starts even after a failed load. Each
                // appearance starts a new timer, and any earlier timer stops at its next tick.
                setupTimerFunctions();
            }
        }

        /// <summary>
        /// Uses the property rather than the field, so views bound to NetworkConnectionFound or
        /// NetworkConnectionNotFound update as the connection changes.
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

        /// <summary>
        /// Does a full reload: the balance first, then the whole category with the third input
        /// argument true, and LobbyLeagues is rebuilt from the new list. It returns early without a
        /// connection and throws on failure, so its callers catch and clear IsBusy.
        /// </summary>
        private async Task Refresh()
        {
            if (!networkConnectionFound)
                return;

            IsBusy = true;

            AddFundsInputModel model = new AddFundsInputModel(App.sessionID);

            var accountBalanceResult = await CALMEDORWebAPIService.GetUserAccountBalance(model);

            Decimal balance = Convert.ToDecimal(accountBalanceResult.Data);
            AccountBalance = balance.ToString("N0");

            // Copies the title received from the route into the bound property.
            LeagueCategoryTitle = CategoryTitle;

            var categoryVM = await CALMEDORWebAPIService.GetLeagueTypeCategoryVM(new LeagueTypeCategoryInputModel(App.sessionID, CALMEDORLeagueTypeCategoryID, true));

            Category = categoryVM;
            // Throws if the service returns null, leaving IsBusy true. Appearing reports that
            // exception and clears IsBusy.
            ShowOpenTeamsCountSection = Category.ShowOpenTeamsCount;
            // Kept as the working list that each timer pass compares against and edits.
            draftLobbyLeagues = Category.Leagues;

            LobbyLeagues.ReplaceRange(draftLobbyLeagues);

            IsBusy = false;
        }

        /// <summary>
        /// Runs on each timer tick. It fetches the category again with the third argument false,
        /// copies its OpenTeamsCount, then walks the open-spots summary league by league. If
        /// Refresh has not yet set Category and draftLobbyLeagues, the first property access
        /// throws, the catch ends the pass, and the next tick tries again.
        /// </summary>
        private async Task RefreshOpenSpotsCounters()
        {
            try
            {
                               
                var categoryVM = await CALMEDORWebAPIService.GetLeagueTypeCategoryVM(new LeagueTypeCategoryInputModel(App.sessionID, CALMEDORLeagueTypeCategoryID, false));
                Category.OpenTeamsCount = categoryVM.OpenTeamsCount;

                var openSpotsInfo = await CALMEDORWebAPIService.GetOpenSpotsSummaryForUpcomingLeagues();
                bool needToReset = false;

                // Each summary entry is matched by LeagueID against both the working list and the
                // freshly fetched leagues. Leagues missing from the summary are left as they are.
                foreach (var los in openSpotsInfo)
                {
                    System.Console.WriteLine(los.LeagueID);
                    DraftLobbyLeague existingLeague = draftLobbyLeagues.Find(x => x.LeagueID == los.LeagueID);
                    DraftLobbyLeague newLeague = categoryVM.Leagues.Find(x => x.LeagueID == los.LeagueID);

                    if (existingLeague == null)
                    {
                        // A league that is present in the summary and the new category data but
                        // absent from the lobby is added and triggers a reset.
                        if (newLeague != null)
                        {
                            // league was created since the last check... we neeed to reset
                            draftLobbyLeagues.Add(newLeague);
                            needToReset = true;
                        }
                    }
                    else
                    {
                        // A league with no unowned teams left is removed. For example, a count
                        // going from 3 to 0 removes the league, while 3 to 2 only updates the
                        // count on the existing object.
                        if (los.NumberOfUnownedTeams == 0)
                        {
                            draftLobbyLeagues.Remove(existingLeague);
                            needToReset = true;
                        }
                        else
                        {
                            if (los.NumberOfUnownedTeams != existingLeague.NumberOfUnownedTeams)
                            {
                                // This edits the object already shown in LobbyLeagues; the list
                                // itself is not rebuilt for a count change.
                                existingLeague.NumberOfUnownedTeams = los.NumberOfUnownedTeams;
                            }
                        }

                        // check if draft time is updated
                        if (newLeague != null)
                        {
                            // The draft time fields are copied whenever the league appears in both
                            // lists, even when its count did not change.
                            existingLeague.DraftStartDateTime = newLeague.DraftStartDateTime;
                            existingLeague.DraftStartsWhenFull = newLeague.DraftStartsWhenFull;
                        }
                    }
                }

                // need to remove spots filled by others or add new leagues
                if (needToReset)
                {
                    // For example, one league reaching zero with no other changes gives one Remove
                    // and then one ReplaceRange; count and time changes alone leave the list as it
                    // is.
                    LobbyLeagues.ReplaceRange(draftLobbyLeagues);
                }
            }
            catch (Exception)
            {

            }
        }

        private async Task AddFunds()
        {
            if (!networkConnectionFound)
                return;

            string route = $"{nameof(AddFundsPage)}";
            await Shell.Current.GoToAsync(route);
        }

        private async Task ShowCommishInfoModal(DraftLobbyLeague league)
        {
            string title = "Commish-Managed Draft Room";
            string message = "This draft features a CALMEDOR commissioner who may be contacted to ensure a fair and smooth experience for all participants.";

            // The commissioner-managed text is the default and is swapped out only when the league
            // is marked CommishLessDraftRoom.
            if (league.CommishLessDraftRoom)
            {
                title = "Commish-Less Draft Room";
                message = "This league does not have a live commissioner observing the draft room. After registering, please ensure you are on time to the draft and keep players in your draft queue in case you have connections issues. This draft will not be stopped or paused and draft picks will not be reversed.";
            }

            await Application.Current.MainPage.DisplayAlert(title, message, "Ok");
        }

        private async Task ShowSlimRostersInfoModal(DraftLobbyLeague league)
        {
            string title = "Slim Roster";
            string message = "'SLIM' format leagues have only 20 roster spots (excluding Dynasty leagues) and are limited to positional players. Kickers and team defenses are excluded from the player pool.";

            await Application.Current.MainPage.DisplayAlert(title, message, "Ok");
        }

        private async Task ShowLeagueRules(DraftLobbyLeague league)
        {
            if (!networkConnectionFound)
                return;

            // Uses the same info page as the entry screen, with this league's rules URL as
            // TargetUrl.
            string targetUrl = league.RulesPageUrl;
            string route = $"{nameof(LeagueCategoryInfoPage)}?TargetUrl={targetUrl}";
            await Shell.Current.GoToAsync(route);
        }

        private async Task ShowPrizeInfo(DraftLobbyLeague league)
        {
            var popunpPage = new PrizeInfoPopup();
            var vm = new PrizeInfoPopupViewModel();
            vm.LobbyLeague = league;
            popunpPage.BindingContext = vm;

            // A new popup and handler are created on each tap, so closing the popup reloads the
            // whole lobby. The catch clears IsBusy because Refresh leaves it set when it throws.
            popunpPage.Disappearing += async (sender, e) =>
            {
                try
                {
                    await Refresh();
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            };
            await PopupNavigation.Instance.PushAsync(popunpPage);
        }

        private async Task JoinLeague(DraftLobbyLeague league)
        {
            if (!networkConnectionFound)
                return;

            string leagueID = league.LeagueID.ToString();
            string route = $"{nameof(JoinLeaguePage)}?LeagueID={leagueID}";
            await Shell.Current.GoToAsync(route);
        }

        private async Task CreatePrivateLeague()
        {
            if (!networkConnectionFound)
                return;
        }

        private async Task ShowDraftRoundsInfoModal(DraftLobbyLeague league)
        {
            string title = "Draft Rounds";
            string message = $"This league has {league.DraftRounds.ToString()} draft rounds.";

            await Application.Current.MainPage.DisplayAlert(title, message, "Ok");
        }

        private async Task ShowRosterSizeInfoModal(DraftLobbyLeague league)
        {
            string rosterMessage = "1-QB, 2-RB, 2-WR, 1-TE, 4-Flex, 1-K, 1-D (Flex can be RB, WR or TE)";

            // The slim text drops the K and D slots, and the title takes its count from
            // RosterSize. For example, RosterSize 20 gives "20 Roster Spots".
            if (league.SlimRoster)
            {
                rosterMessage = "1-QB, 2-RB, 2-WR, 1-TE, 4-Flex (Flex can be RB, WR or TE)";
            }

            string title = $"{league.RosterSize} Roster Spots";
            string message = rosterMessage;

            await Application.Current.MainPage.DisplayAlert(title, message, "Ok");
        }

        private async Task Back()
        {
            // Goes one level back in the Shell stack. The timer stops when Disappearing runs.
            await Shell.Current.GoToAsync("..");
        }

        private int timerGeneration;

        private void setupTimerFunctions()
        {
            // For example, the first appearance makes generation 1. After leaving and returning,
            // Appearing sets the flag true again and this call makes generation 2. When the old
            // callback next fires it sees 1 ≠ 2 and returns false, so only one timer keeps
            // running.
            int generation = ++timerGeneration;

            Device.StartTimer(TimeSpan.FromSeconds(10), () => {

                if (!keepRunningTimerFunctions || generation != timerGeneration)
                    return false;

                // The call is not awaited, so the tick returns at once and a slow request does not
                // hold up the timer.
                RefreshOpenSpotsCounters();

                // Returning true makes Device.StartTimer fire again ten seconds later; false ends
                // it.
                return keepRunningTimerFunctions;
            });
        }

        private async Task Disappearing()
        {
            // The running timer stops at its next tick. Appearing sets the flag back to true
            // before it starts a new timer.
            keepRunningTimerFunctions = false;
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }
    }
}
