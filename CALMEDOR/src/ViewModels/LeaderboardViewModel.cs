/*
 * Shows a contest leaderboard for the current league and keeps it refreshed while the page is
 * visible. Appearing loads league details, maps the league type to a contest code and label,
 * rebuilds the leaderboard-type choices and loads records through Refresh. A 30-second timer then
 * keeps calling Refresh until Disappearing clears keepRunningTimerFunctions or a newer timer
 * replaces it. Refresh reads shared state set elsewhere: myTeamsMode from the My/All Teams
 * toggles, and ContestTypeFilter and LeaderboardTypeFilter from Appearing or the type popup.
 * Opening a roster popup sets doNotRefresh, so the next Appearing skips the reload.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CALMEDOR.Views;
using Xamarin.Forms;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers.Commands;

namespace CALMEDOR.ViewModels
{
    public class LeaderboardViewModel : ViewModelBase
    {
        /// <summary>
        /// Refresh returns early while this is false, so the shown records keep their last values
        /// until a later timer tick or user action reloads them online.
        /// </summary>
        bool networkConnectionFound = true;
        bool keepRunningTimerFunctions = true;
        /// <summary>
        /// Incremented by each setupTimerFunctions call; a timer whose captured value no longer
        /// matches stops on its next tick, so only the newest timer keeps refreshing.
        /// </summary>
        int timerGeneration = 0;
        /// <summary>
        /// True while Appearing runs; LeaderboardTypeFilterChanged ignores requests in that window,
        /// so no picker opens while the options are being rebuilt.
        /// </summary>
        bool loadingPage = false;
        /// <summary>
        /// Set once a roster popup is opened. The next Appearing clears it and returns without a
        /// reload.
        /// </summary>
        bool doNotRefresh = false;
        Lookup leaderboardTypeFilter;
        string leaderboardTypeLabel = "Leaderboard";
        /// <summary>
        /// These defaults match myTeamsMode = true: the My Teams link starts active and underlined,
        /// and All Teams starts inactive.
        /// </summary>
        Style myTeamsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
        Style allTeamsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
        bool myTeamsUnderlineVisible = true;
        bool allTeamsUnderlineVisible = false;
        bool myTeamsMode = true;
        /// <summary>
        /// Contest code sent to the leaderboard API; each full Appearing overwrites it from the
        /// league type, with "me" as the fallback.
        /// </summary>
        string ContestTypeFilter = "me";
        /// <summary>
        /// Starts true and is replaced by the league's value in Appearing; ShowTeamRoster opens a
        /// roster only while this is true.
        /// </summary>
        bool ContestRostersLocked = true;

        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound has no field of its own, so its change has to be
                // raised here whenever the underlying flag is set.
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        public bool NetworkConnectionNotFound
        {
            get => !(networkConnectionFound);
        }

        public string LeaderboardTypeLabel
        {
            get => leaderboardTypeLabel;
            set
            {
                SetProperty(ref leaderboardTypeLabel, value);
            }
        }

        public Lookup LeaderboardTypeFilter
        {
            get => leaderboardTypeFilter;
            set
            {
                SetProperty(ref leaderboardTypeFilter, value);
            }
        }

        public Style MyTeamsButtonStyle
        {
            get => myTeamsButtonStyle;
            set
            {
                SetProperty(ref myTeamsButtonStyle, value);
            }
        }

        public Style AllTeamsButtonStyle
        {
            get => allTeamsButtonStyle;
            set
            {
                SetProperty(ref allTeamsButtonStyle, value);
            }
        }

        public bool MyTeamsUnderlineVisible
        {
            get => myTeamsUnderlineVisible;
            set
            {
                SetProperty(ref myTeamsUnderlineVisible, value);
            }
        }

        public bool AllTeamsUnderlineVisible
        {
            get => allTeamsUnderlineVisible;
            set
            {
                SetProperty(ref allTeamsUnderlineVisible, value);
            }
        }

        /// <summary>
        /// Filled by Refresh with ReplaceRange, so each load swaps the whole list rather than
        /// appending to it.
        /// </summary>
        public MvvmHelpers.ObservableRangeCollection<LeaderboardItemForMobile> LeaderboardRecords { get; set; }

        /// <summary>
        /// Rebuilt on each full Appearing; index 0 is the "reg" Overall entry.
        /// </summary>
        public MvvmHelpers.ObservableRangeCollection<Lookup> LeaderboardTypesOptions { get; set; }

        public AsyncCommand PageAppearingCommand { get; }

        public AsyncCommand PageDisappearingCommand { get; }

        public AsyncCommand CloseCommand { get; }

        public AsyncCommand ShowAllTeamsCommand { get; }

        public AsyncCommand ShowMyTeamsCommand { get; }

        public AsyncCommand LeaderboardTypeFilterChangedCommand { get; }

        public AsyncCommand<LeaderboardItemForMobile> ShowTeamRosterCommand { get; }

        public LeaderboardViewModel()
        {
            Title = "Leaderboard";
            LeaderboardRecords = new MvvmHelpers.ObservableRangeCollection<LeaderboardItemForMobile>();
            LeaderboardTypesOptions = new MvvmHelpers.ObservableRangeCollection<Lookup>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            CloseCommand = new AsyncCommand(Close);
            ShowAllTeamsCommand = new AsyncCommand(ShowAllTeams);
            ShowMyTeamsCommand = new AsyncCommand(ShowMyTeams);
            LeaderboardTypeFilterChangedCommand = new AsyncCommand(LeaderboardTypeFilterChanged);
            ShowTeamRosterCommand = new AsyncCommand<LeaderboardItemForMobile>(ShowTeamRoster);
        }

        async Task Appearing()
        {
            try
            {
                // This return is inside the try, so the finally block still runs: a new timer
                // replaces the old one and loadingPage is reset, even though nothing is reloaded.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                    return;
                }

                loadingPage = true;

                // This writes the property, so change notification is raised for both network
                // properties here and in the handler.
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                // Paired with the unsubscribe in Disappearing; each full Appearing adds the
                // handler again.
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // League details supply the rosters-locked flag and the league type ID that picks
                // the contest code below; if this call throws, control goes to catch before any
                // filter or list is changed.
                var leagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));

                ContestRostersLocked = leagueDetails.ContestRostersLocked;

                // Maps the league type ID to a contest code and display label. For example, ID 30
                // gives "pcdr" with the Divisional Round label, and any unlisted ID falls back to
                // "me" and "Main Event Contest".
                switch (leagueDetails.CALMEDORLeagueTypeID)
                {
                    case 1:
                        ContestTypeFilter = "me";
                        LeaderboardTypeLabel = "Main Event Contest";
                        break;
                    case 2:
                        ContestTypeFilter = "fbc";
                        LeaderboardTypeLabel = "Big Gorilla Championship";
                        break;
                    case 13:
                        ContestTypeFilter = "term";
                        LeaderboardTypeLabel = "Terminator Contest";
                        break;
                    case 14:
                        ContestTypeFilter = "pc";
                        LeaderboardTypeLabel = "$200 CALMEDOR Playoff Challenge";
                        break;
                    case 30:
                        ContestTypeFilter = "pcdr";
                        LeaderboardTypeLabel = "$200 CALMEDOR Playoff Challenge Divisional Round";
                        break;
                    case 33:
                        ContestTypeFilter = "pcfg";
                        LeaderboardTypeLabel = "$35 CALMEDOR Playoff Challenge";
                        break;
                    case 34:
                        ContestTypeFilter = "pcdrfg";
                        LeaderboardTypeLabel = "$35 CALMEDOR Playoff Challenge Divisional Round";
                        break;
                    case 35:
                        ContestTypeFilter = "pcdrfgb";
                        LeaderboardTypeLabel = "$35 CALMEDOR Playoff Challenge Divisional Round (B)";
                        break;
                    default:
                        ContestTypeFilter = "me";
                        LeaderboardTypeLabel = "Main Event Contest";
                        break;
                }

                // The options are rebuilt from scratch so the types of a different contest are not
                // left behind; "Overall" goes in first.
                this.LeaderboardTypesOptions.Clear();
                this.LeaderboardTypesOptions.Add(new Lookup("Overall", "reg"));

                // Only "me", "fbc" and "term" add extra types, and every other code keeps just
                // Overall. For example, "term" yields Overall, Championship and Consolation.
                switch (this.ContestTypeFilter)
                {
                    case "me":
                        this.LeaderboardTypesOptions.Add(new Lookup("Championship", "champ"));
                        this.LeaderboardTypesOptions.Add(new Lookup("Consolation", "cons"));
                        this.LeaderboardTypesOptions.Add(new Lookup("Toilet Bowl", "tb"));
                        break;
                    case "fbc":
                        this.LeaderboardTypesOptions.Add(new Lookup("Championship", "champ"));
                        this.LeaderboardTypesOptions.Add(new Lookup("Consolation", "cons"));
                        this.LeaderboardTypesOptions.Add(new Lookup("Toilet Bowl", "tb"));
                        this.LeaderboardTypesOptions.Add(new Lookup("Early Rampage", "er"));
                        break;
                    case "term":
                        this.LeaderboardTypesOptions.Add(new Lookup("Championship", "champ"));
                        this.LeaderboardTypesOptions.Add(new Lookup("Consolation", "cons"));
                        break;
                }

                // Resets the selection to Overall on every full Appearing, so a type chosen
                // earlier is not kept; Refresh needs this to be non-null to read ShortName.
                LeaderboardTypeFilter = LeaderboardTypesOptions[0];

                // myTeamsMode is not reset here, so the list reloads in whichever My/All mode was
                // chosen last.
                await Refresh();

                // If an exception skips this line, the timer started in finally still sets the
                // flag itself.
                keepRunningTimerFunctions = true;
                return;
            }
            catch (Exception)
            {
                // Failures are swallowed without any message shown; finally still starts the
                // timer.
                return;
            }
            finally
            {
                // Runs even after a failure, and runs once per full Appearing. Each call replaces
                // any earlier 30-second timer.
                setupTimerFunctions();
                loadingPage = false;
            }
        }

        /// <summary>
        /// Requests one leaderboard for ContestTypeFilter and the selected type's ShortName, then
        /// shows either the user's own teams or all entries from that response, depending on
        /// myTeamsMode. With no connection it makes no call and leaves the current records in
        /// place.
        /// </summary>
        async Task Refresh()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            var response = await CALMEDORWebAPIService.GetContestLeaderboard(new ContestLeaderboardInputModel(App.sessionID, ContestTypeFilter, LeaderboardTypeFilter.ShortName));

            if (myTeamsMode)
            {
                this.LeaderboardRecords.ReplaceRange(response.UsersTeams);
            }
            else
            {
                this.LeaderboardRecords.ReplaceRange(response.LeaderboardItems);
            }
        }

        /// <summary>
        /// Switches to all entries: moves the active style and underline to the All Teams link,
        /// then reloads from the server instead of reusing the last response.
        /// </summary>
        async Task ShowAllTeams()
        {
            myTeamsMode = false;

            AllTeamsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            MyTeamsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];

            AllTeamsUnderlineVisible = true;
            MyTeamsUnderlineVisible = false;

            await Refresh();
        }

        /// <summary>
        /// Mirror of ShowAllTeams; the style and underline pairs are set opposite to each other so
        /// only one link looks selected.
        /// </summary>
        async Task ShowMyTeams()
        {
            myTeamsMode = true;

            AllTeamsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonInactive"];
            MyTeamsButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];

            AllTeamsUnderlineVisible = false;
            MyTeamsUnderlineVisible = true;

            await Refresh();
        }

        async Task LeaderboardTypeFilterChanged()
        {
            // Skipped while Appearing is rebuilding the options and setting the default filter.
            if (loadingPage)
            {
                return;
            }

            // The popup receives a copy of the options, and the string its PopupClosedTask returns
            // is matched against their ShortName values.
            var modalPage = new LookupListPopup();
            modalPage.BindingContext = new LookupListPopupViewModel()
            {
                ListTitle = "Leaderboard Types",
                ListItems = this.LeaderboardTypesOptions.ToList()
            };

            await PopupNavigation.Instance.PushAsync(modalPage);

            string selectedOption = await modalPage.PopupClosedTask;

            // A null or empty result, or picking the type already shown, leaves the filter alone
            // and skips the reload. For example, choosing "champ" while "reg" is active selects
            // the Championship entry and refreshes.
            if (!string.IsNullOrEmpty(selectedOption) && !selectedOption.Equals(LeaderboardTypeFilter.ShortName))
            {
                this.LeaderboardTypeFilter = this.LeaderboardTypesOptions.FirstOrDefault(t => t.ShortName == selectedOption);
                await Refresh();
            }
        }

        /// <summary>
        /// Null items are ignored. Rosters open only when the league reports them locked; otherwise
        /// an alert says when they become visible.
        /// </summary>
        async Task ShowTeamRoster(LeaderboardItemForMobile leaderboardItem)
        {
            if (leaderboardItem == null)
            {
                return;
            }

            if (!ContestRostersLocked)
            {
                await Application.Current.MainPage.DisplayAlert("Rosters Hidden", "Rosters are visible once lineups are locked.", "OK");
                return;
            }

            // Set before the popup opens, so the next Appearing returns without reloading and
            // without resetting the type filter.
            doNotRefresh = true;

            var modalPage = new TeamRosterPopup();
            modalPage.BindingContext = new TeamRosterPopupViewModel()
            {
                LeagueID = leaderboardItem.LeagueID,
                TeamID = leaderboardItem.TeamID
            };

            await PopupNavigation.Instance.PushAsync(modalPage);
        }

        /// <summary>
        /// ".." pops one level of Shell navigation.
        /// </summary>
        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Any access other than Internet, such as ConstrainedInternet or None, counts as offline
        /// and makes Refresh return without a call.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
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
        /// Sets keepRunningTimerFunctions back to true and captures a fresh generation number. The
        /// callback returns false, stopping the timer, once Disappearing has cleared the flag or a
        /// later call has raised timerGeneration. For example, after two Appearings the first timer
        /// holds 1, sees 2 and stops on its next tick.
        /// </summary>
        void setupTimerFunctions()
        {
            keepRunningTimerFunctions = true;
            var generation = ++timerGeneration;
            Device.StartTimer(TimeSpan.FromSeconds(30), () =>
            {
                if (!keepRunningTimerFunctions || generation != timerGeneration)
                {
                    return false;
                }
                // Refresh is started without awaiting it, so returning true schedules the next
                // tick without waiting for this load to finish.
                Refresh();
                return true;
            });
        }

        /// <summary>
        /// Stops the running timer at its next tick and detaches the connectivity handler; records
        /// and filters are kept for the next appearance.
        /// </summary>
        async Task Disappearing()
        {
            keepRunningTimerFunctions = false;
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }
    }
}
