/*
 * Drives a leaderboard screen: on appearing it fetches league details, maps the league type to a
 * contest code and title, builds the list of leaderboard groups, and loads rows through Refresh.
 * Refresh is the one fetch path. The team toggle commands, the group picker popup and a 30-second
 * timer all end in it, and it reads the shared fields myTeamsMode, ContestTypeFilter and
 * LeaderboardTypeFilter. Appearing has to run before any Refresh, because it sets
 * LeaderboardTypeFilter. Appearing starts the timer and Disappearing tears it down;
 * TimerFunctionsStopped prevents a second timer and KeepRunningTimerFunctions silences ticks while
 * the page is hidden.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Graphics;
using Mopups.Services;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    [ObservableObject]
    public partial class LeaderboardPageViewModel : BaseViewModel
    {
        /// <summary>
        /// The same service instance is handed to the popup view models created below, so they
        /// fetch through it too.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        bool isBusy;

        /// <summary>
        /// Title shown for the contest; Appearing writes it from the league type, and it reads
        /// "Leaderboard" until then.
        /// </summary>
        public string LeaderboardTypeLabel
        {
            get => leaderboardTypeLabel;
            set => SetProperty(ref leaderboardTypeLabel, value);
        }
        private string leaderboardTypeLabel = "Leaderboard";
        /// <summary>
        /// True while Appearing reloads; LeaderboardTypeFilterChanged returns early while it is
        /// set, so a picker command fired during setup opens no popup.
        /// </summary>
        [ObservableProperty]
        bool loadingPage;

        [ObservableProperty]
        bool doNotRefresh;

        /// <summary>
        /// Each timer tick checks this first; false makes a tick do nothing while the timer itself
        /// keeps running.
        /// </summary>
        [ObservableProperty]
        bool keepRunningTimerFunctions = true;

        /// <summary>
        /// True when no timer is running; setupTimerFunctions only creates a timer in that state,
        /// so repeated Appearing calls keep the existing timer instead of stacking new ones.
        /// </summary>
        [ObservableProperty]
        bool timerFunctionsStopped = true;

        /// <summary>
        /// Selected group from LeaderboardTypesOptions; Refresh sends its ShortName, so it must be
        /// set before the first Refresh.
        /// </summary>
        [ObservableProperty]
        Lookup leaderboardTypeFilter;
        /// <summary>
        /// The style and underline pairs mark the active tab; ShowAllTeams and ShowMyTeams swap
        /// them together, and they start with My Teams active to match myTeamsMode.
        /// </summary>
        [ObservableProperty]
        Style myTeamsButtonStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["TransparentNavLinkButtonActive"];

        [ObservableProperty]
        Style allTeamsButtonStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["TransparentNavLinkButtonInactive"];
        [ObservableProperty]
        bool myTeamsUnderlineVisible = true;
        [ObservableProperty]
        bool allTeamsUnderlineVisible;
        System.Threading.Timer? _refreshLeaderboardTimer;
        /// <summary>
        /// Selects which list of the leaderboard response Refresh shows: UsersTeams when true,
        /// LeaderboardItems when false.
        /// </summary>
        private bool myTeamsMode = true;
        /// <summary>
        /// Contest code sent with each leaderboard request; Appearing replaces it based on the
        /// league type.
        /// </summary>
        private string ContestTypeFilter = "me";
        /// <summary>
        /// Starts true and is replaced by the league value in Appearing; while it is false,
        /// ShowTeamRoster shows an alert instead of the roster.
        /// </summary>
        private bool ContestRostersLocked = true;

        /// <summary>
        /// Refresh replaces the contents with ReplaceRange rather than assigning a new collection,
        /// so bound views keep the same instance.
        /// </summary>
        [ObservableProperty]
        ObservableRangeCollection<LeaderboardItemForMobile> leaderboardRecords = new ObservableRangeCollection<LeaderboardItemForMobile>();

        [ObservableProperty]
        ObservableRangeCollection<Lookup> leaderboardTypesOptions = new ObservableRangeCollection<Lookup>();

        public LeaderboardPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        private async Task Appearing()
        {
            System.Diagnostics.Debug.WriteLine("Leaderboard Page Appearing");
            try
            {
                // ShowTeamRoster sets this before opening the roster popup. When it is set, the
                // next Appearing clears it and skips the reload, so the chosen group and team mode are kept.
                if (DoNotRefresh)
                {
                    DoNotRefresh = false;
                    KeepRunningTimerFunctions = true;
                    return;
                }

                LoadingPage = true;

                // The request uses the session and LTUID held in SiteSettings; the result supplies
                // both the lock flag and the league type ID.
                LeagueDetailsInputModel leagueDetailsInput = new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
                var leagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(leagueDetailsInput);
                ContestRostersLocked = leagueDetails.ContestRostersLocked;


                // Each league type ID maps to a contest code and a title. For example, ID 13 gives
                // "term" and "Terminator Contest", and any ID not listed falls back to the Main
                // Event values.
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

                //build leaderboard type options
                LeaderboardTypesOptions.Clear();
                LeaderboardTypesOptions.Add(new Lookup("Overall", "reg"));
                switch (ContestTypeFilter)
                {
                    case "me":
                        LeaderboardTypesOptions.Add(new Lookup("Championship", "champ"));
                        LeaderboardTypesOptions.Add(new Lookup("Consolation", "cons"));
                        LeaderboardTypesOptions.Add(new Lookup("Toilet Bowl", "tb"));
                        break;
                    case "fbc":
                        LeaderboardTypesOptions.Add(new Lookup("Championship", "champ"));
                        LeaderboardTypesOptions.Add(new Lookup("Consolation", "cons"));
                        LeaderboardTypesOptions.Add(new Lookup("Toilet Bowl", "tb"));
                        LeaderboardTypesOptions.Add(new Lookup("Early Rampage", "er"));
                        break;
                    case "term":
                        LeaderboardTypesOptions.Add(new Lookup("Championship", "champ"));
                        LeaderboardTypesOptions.Add(new Lookup("Consolation", "cons"));
                        break;
                    default:
                        break;
                }

                // The group resets to Overall on every reload, even if another group was picked
                // before leaving the page.
                LeaderboardTypeFilter = LeaderboardTypesOptions[0];
                await Refresh();

                // Reached only when loading succeeds; if it throws, the flag keeps its previous
                // value while finally still runs.
                KeepRunningTimerFunctions = true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Leaderboard Page Appearing Exc: " + ex.Message);
            }
            finally
            {
                // Runs after success or failure. A newly created timer ticks at once, so when
                // KeepRunningTimerFunctions is true another Refresh follows right away.
                setupTimerFunctions();
                LoadingPage = false;
            }
        }

        [RelayCommand]
        private async Task Refresh()
        {
            System.Diagnostics.Debug.WriteLine("Refresh");
            // The request combines session, contest code and the group's ShortName, for example
            // "me" with "champ" for the Main Event championship group.
            ContestLeaderboardInputModel input = new ContestLeaderboardInputModel(SiteSettings.SessionID, ContestTypeFilter, LeaderboardTypeFilter.ShortName);
            var items = await calmedorWebService.GetContestLeaderboard(input);
            // One response carries both the user's teams and the full leaderboard; the mode only
            // picks which one to display.
            if (myTeamsMode)
                LeaderboardRecords.ReplaceRange(items.UsersTeams);
            else
                LeaderboardRecords.ReplaceRange(items.LeaderboardItems);

        }


        [RelayCommand]
        private async Task ShowAllTeams()
        {
            System.Diagnostics.Debug.WriteLine("Show All Teams");
            // The flag is set before the refresh, so the request that follows already fills the
            // list with all teams.
            myTeamsMode = false;
            AllTeamsButtonStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["TransparentNavLinkButtonActive"];
            MyTeamsButtonStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["TransparentNavLinkButtonInactive"];
            AllTeamsUnderlineVisible = true;
            MyTeamsUnderlineVisible = false;
            await Refresh();
        }

        [RelayCommand]
        private async Task ShowMyTeams()
        {
            System.Diagnostics.Debug.WriteLine("Show My Teams");
            // Mirrors ShowAllTeams: the mode flag comes first, then styles and underlines flip,
            // then the list reloads.
            myTeamsMode = true;
            AllTeamsButtonStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["TransparentNavLinkButtonInactive"];
            MyTeamsButtonStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["TransparentNavLinkButtonActive"];
            AllTeamsUnderlineVisible = false;
            MyTeamsUnderlineVisible = true;
            await Refresh();
        }

        [RelayCommand]
        private async Task LeaderboardTypeFilterChanged()
        {
            System.Diagnostics.Debug.WriteLine("LeaderboardType Filter Changed");
            if (LoadingPage == true)
            {
                return;
            }

            // The popup receives a copy of the options made by ToList, so nothing it does to its
            // list changes this collection.
            LookupListPopupViewModel popupViewModel = new LookupListPopupViewModel(calmedorWebService);
            popupViewModel.ListTitle = "Leaderboard Types";
            popupViewModel.ListItems = LeaderboardTypesOptions.ToList();

            LookupListPopup modalPage = new LookupListPopup(popupViewModel);

            await MopupService.Instance.PushAsync(modalPage, true);

            // Waits until the popup closes and treats the result as a ShortName; a null or empty
            // result, or the current value, leaves the filter alone and skips the request.
            var selectedOption = await modalPage.PopupClosedTask;
            if (!string.IsNullOrEmpty(selectedOption))
            {
                if (!selectedOption.Equals(LeaderboardTypeFilter.ShortName))
                {
                    LeaderboardTypeFilter = LeaderboardTypesOptions.FirstOrDefault(t => t.ShortName == selectedOption);
                    await Refresh();
                }
            }
        }

        [RelayCommand]
        private async Task ShowTeamRoster(LeaderboardItemForMobile leaderboardItem)
        {
            if (leaderboardItem == null)
            {
                return;
            }
            // Before lineups lock, rosters stay hidden and only an alert is shown on the first
            // window's page.
            if (ContestRostersLocked == false)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Rosters Hidden", "Rosters are visible once lineups are locked.", "OK");
                return;
            }
            // Set only after the null and lock checks pass, so only an actual roster popup
            // suppresses the next reload.
            DoNotRefresh = true;
            TeamRosterPopupViewModel popupViewmodel = new TeamRosterPopupViewModel(calmedorWebService);
            // The popup view model gets the league and team of the tapped row, which tell it which
            // roster to load.
            popupViewmodel.LeagueID = leaderboardItem.LeagueID;
            popupViewmodel.TeamID = leaderboardItem.TeamID;
            TeamRosterPopup modalPage = new TeamRosterPopup(popupViewmodel);
            await MopupService.Instance.PushAsync(modalPage, true);
        }

        [RelayCommand]
        private async Task Close()
        {
            // ".." navigates back one level in the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }



        private void setupTimerFunctions()
        {
            try
            {
                if (TimerFunctionsStopped == true)
                {
                    // Timer callbacks run on a thread-pool thread, so each tick moves Refresh onto
                    // the main thread, where the bound collections are updated. Exceptions are
                    // caught inside because an async lambda on the dispatcher has no caller to
                    // receive them.
                    _refreshLeaderboardTimer = new System.Threading.Timer(s =>
                    { if (KeepRunningTimerFunctions == true) { Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () => { try { await Refresh(); } catch (Exception ex) { System.Diagnostics.Debug.WriteLine("Leaderboard timer refresh Exc: " + ex.Message); } }); } }
                    , null, TimeSpan.Zero, TimeSpan.FromSeconds(30));

                    // Marks the timer as running, so later calls skip creation until Disappearing
                    // resets the flag.
                    TimerFunctionsStopped = false;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Exc setting up timerfunctions:" + ex.Message);
            }
        }

        [RelayCommand]
        private async Task Disappearing()
        {
            try
            { 
                System.Diagnostics.Debug.WriteLine("Stopping Timer Functions");
                // The flag is cleared first, so any tick whose callback runs after this point does
                // nothing. The timer is then disposed and TimerFunctionsStopped set, so the next
                // Appearing creates a fresh timer.
                KeepRunningTimerFunctions = false;
                _refreshLeaderboardTimer.Dispose();
                TimerFunctionsStopped = true;
            }
            catch (Exception exc)
            {
                System.Diagnostics.Debug.WriteLine("Stop Timer Functions Error:"+exc.Message);
            }
        }
    }



}
