/*
 * Backs the lobby entry screen. It loads the user's account balance and the list of league type
 * categories from CALMEDORWebAPIService, and turns taps into Shell navigation. Appearing records
 * the network state, subscribes to connectivity changes and calls Refresh. Disappearing removes
 * that subscription, so the two must run in pairs. Every command except Back first checks
 * networkConnectionFound and does nothing when it is false. OpenContestLobby uses the tapped
 * category's fields to pick one of three destination pages.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using Plugin.GoogleAnalytics;
using Rg.Plugins.Popup.Services;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class ContestLobbyEntryViewModel : ViewModelBase
    {
        private string accountBalance;
        public string AccountBalance
        {
            get => accountBalance;
            set => SetProperty(ref accountBalance, value);
        }

        /// <summary>
        /// Starts true, so commands work before Appearing reads the real network state. The setter
        /// also raises NetworkConnectionNotFound, because that property is computed from this field
        /// and has no setter of its own.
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

        public ObservableRangeCollection<CALMEDORLeagueTypeCategory> LeagueTypeCategories { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }

        public AsyncCommand BackCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand AddFundsCommand { get; }

        public AsyncCommand<CALMEDORLeagueTypeCategory> ShowLeagueCategoryInfoCommand { get; }
        public AsyncCommand<CALMEDORLeagueTypeCategory> OpenContestLobbyCommand { get; }
        public AsyncCommand OpenLobbyChatCommand { get; }

        public ContestLobbyEntryViewModel()
        {
            Title = "Contest Lobby Entry";
            LeagueTypeCategories = new ObservableRangeCollection<CALMEDORLeagueTypeCategory>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);

            BackCommand = new AsyncCommand(Back);
            RefreshCommand = new AsyncCommand(Refresh);

            AddFundsCommand = new AsyncCommand(AddFunds);

            ShowLeagueCategoryInfoCommand = new AsyncCommand<CALMEDORLeagueTypeCategory>(ShowLeagueCategoryInfo);
            OpenContestLobbyCommand = new AsyncCommand<CALMEDORLeagueTypeCategory>(OpenContestLobby);
            OpenLobbyChatCommand = new AsyncCommand(OpenLobbyChat);
        }

        private async Task Appearing()
        {
            // Writes the field itself, which is what the command guards below read.
            networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet ? true : false;
            Xamarin.Essentials.Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            // Placeholder until Refresh replaces it. Refresh formats with "N0", so a balance of
            // 1234.56 later shows as "1,235" in an en-US culture, without the dollar sign.
            AccountBalance = "$0.00";
            await Refresh();

            GoogleAnalytics.Current.Tracker.SendView("Mobile - Lobby Entry");
        }

        private async Task Disappearing()
        {
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Keeps the field in step with the platform's connectivity events, but only while the
        /// handler is attached between Appearing and Disappearing.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
            }
            else
            {
                networkConnectionFound = false;
            }
        }

        /// <summary>
        /// With no connection it returns before touching IsBusy, so the balance and list keep their
        /// last values. Otherwise the balance request finishes before the categories request
        /// starts, and ReplaceRange then replaces the whole category list at once.
        /// </summary>
        private async Task Refresh()
        {
            if (!networkConnectionFound)
                return;

            IsBusy = true;

            try
            {
            AddFundsInputModel model = new AddFundsInputModel(App.sessionID);

            var accountBalanceResult = await CALMEDORWebAPIService.GetUserAccountBalance(model);

            // Any exception from here on still passes through the finally block, which clears IsBusy.
            Decimal balance = Convert.ToDecimal(accountBalanceResult.Data);
            AccountBalance = balance.ToString("N0");

            var leagueCategories = await CALMEDORWebAPIService.GetLeagueCategories();
            LeagueTypeCategories.ReplaceRange(leagueCategories);
            }
            finally
            {
            IsBusy = false;
            }
        }

        private async Task AddFunds()
        {
            if (!networkConnectionFound)
                return;

            string route = $"{nameof(AddFundsPage)}";
            await Shell.Current.GoToAsync(route);
        }

        private async Task ShowLeagueCategoryInfo(CALMEDORLeagueTypeCategory category)
        {
            if (!networkConnectionFound)
                return;

            // The category's rules URL is placed as it stands into the TargetUrl query parameter
            // of LeagueCategoryInfoPage.
            string targetUrl = category.RulesPageUrl;
            string route = $"{nameof(LeagueCategoryInfoPage)}?TargetUrl={targetUrl}";
            await Shell.Current.GoToAsync(route);
        }

        private async Task OpenContestLobby(CALMEDORLeagueTypeCategory category)
        {
            if (!networkConnectionFound)
                return;

            try
            {
                // Branch order matters. A category with ID 100 goes to DynastyForSalePage whatever
                // its PlayoffsContestLeagueID. Otherwise a PlayoffsContestLeagueID of 0 selects
                // ContestLobbyPage, and any other value selects the playoff join page.
                if (category.CALMEDORLeagueTypeCategoryID == 100)
                {
                    string route = $"{nameof(DynastyForSalePage)}";

                    await Shell.Current.GoToAsync(route);
                }
                else if (category.PlayoffsContestLeagueID == 0)
                {
                    string catID = category.CALMEDORLeagueTypeCategoryID.ToString();
                    string title = category.Title;

                    // ContestLobbyViewModel receives these two values through its QueryProperty
                    // attributes. For example, ID 7 and title Main give
                    // ContestLobbyPage?CALMEDORLeagueTypeCategoryID=7&CategoryTitle=Main.
                    string route = $"{nameof(ContestLobbyPage)}?CALMEDORLeagueTypeCategoryID={catID}&CategoryTitle={title}";
                    await Shell.Current.GoToAsync(route);
                }
                else
                {
                    // playoff page
                    App.CurrentPlayoffChallengeContestJoinSettings = new PlayoffChallengeContestJoinSettings(category);

                    // The category reaches this page through settings stored in a static App field
                    // instead of the route, and that field is assigned before navigation starts.
                    string route = $"{nameof(JoinPlayoffChallengeContestPage)}";
                    await Shell.Current.GoToAsync(route);
                }
            }
            catch (Exception)
            { }
        }

        private async Task OpenLobbyChat()
        {
            if (!networkConnectionFound)
                return;

            string route = $"{nameof(LobbyChatPage)}";
            await Shell.Current.GoToAsync(route);
        }

        private async Task Back()
        {
            // ".." moves one level back in the Shell navigation stack, and this command runs
            // whether or not there is a network connection.
            await Shell.Current.GoToAsync("..");
        }
    }
}
