using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MvvmHelpers;
using MvvmHelpers.Commands;

using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels
{
    public class SetLineupPageViewModel : MvvmHelpers.BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        public bool doNotRefresh;
        bool networkConnectionFound = true;
        bool keepRunningTimerFunctions = true;
        bool timerFunctionsStopped = true;

        List<TeamSummaryItemForMobile> usersTeamsForNav;

        TeamSummaryItemForMobile viewingLeague;
        LeagueDetailsVMForMobile viewingLeagueDetails;
        LeagueDetailsVMForMobileTeamInfo viewingLeagueTeamDetails;
        string terminatedPlayerMessage = string.Empty;
        string irRosterViolationMessage = string.Empty;
        bool showDynastyNonBestBallActions;
        bool showDynastyBestBallActions;
        bool showNonBestBallWithFAABActions;
        bool showBestBallWithFAABActions;
        bool showNonBestBallNoFAABActions;
        bool showOtherTeamDynastyActions;
        bool showTerminatorActions;
        bool showTerminatePlayerRequiredSection;
        bool showTerminatedPlayerSection;
        bool showRosterViolationMessage;
        bool showUnreadChatMessagesAlert;
        string benchHeading = "Bench";
        bool showStarters;
        bool showLineup;
        bool showIRSection;
        bool showDynastyDraftPicksSection;
        int leagueActionsRowHeight;
        int lineupWarningMessageRowHeight;
        int numberOfTradeOffers;

        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        public bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }

        public List<TeamSummaryItemForMobile> UsersTeamsForNav
        {
            get => usersTeamsForNav;
            set
            {
                SetProperty(ref usersTeamsForNav, value);
            }
        }

        public TeamSummaryItemForMobile ViewingLeague
        {
            get => viewingLeague;
            set
            {
                SetProperty(ref viewingLeague, value);
            }
        }

        public LeagueDetailsVMForMobile ViewingLeagueDetails
        {
            get => viewingLeagueDetails;
            set
            {
                SetProperty(ref viewingLeagueDetails, value);
            }
        }

        public LeagueDetailsVMForMobileTeamInfo ViewingLeagueTeamDetails
        {
            get => viewingLeagueTeamDetails;
            set
            {
                SetProperty(ref viewingLeagueTeamDetails, value);
            }
        }

        public int NumberOfTradeOffers
        {
            get => numberOfTradeOffers;
            set
            {
                SetProperty(ref numberOfTradeOffers, value);
            }
        }

        public bool ShowDynastyNonBestBallActions
        {
            get => showDynastyNonBestBallActions;
            set
            {
                SetProperty(ref showDynastyNonBestBallActions, value);
            }
        }

        public bool ShowDynastyBestBallActions
        {
            get => showDynastyBestBallActions;
            set
            {
                SetProperty(ref showDynastyBestBallActions, value);
            }
        }

        public bool ShowNonBestBallWithFAABActions
        {
            get => showNonBestBallWithFAABActions;
            set
            {
                SetProperty(ref showNonBestBallWithFAABActions, value);
            }
        }

        public bool ShowBestBallWithFAABActions
        {
            get => showBestBallWithFAABActions;
            set
            {
                SetProperty(ref showBestBallWithFAABActions, value);
            }
        }

        public bool ShowNonBestBallNoFAABActions
        {
            get => showNonBestBallNoFAABActions;
            set
            {
                SetProperty(ref showNonBestBallNoFAABActions, value);
            }
        }

        public bool ShowOtherTeamDynastyActions
        {
            get => showOtherTeamDynastyActions;
            set
            {
                SetProperty(ref showOtherTeamDynastyActions, value);
            }
        }

        public bool ShowTerminatorActions
        {
            get => showTerminatorActions;
            set
            {
                SetProperty(ref showTerminatorActions, value);
            }
        }

        public bool ShowTerminatePlayerRequiredSection
        {
            get => showTerminatePlayerRequiredSection;
            set
            {
                SetProperty(ref showTerminatePlayerRequiredSection, value);
            }
        }

        public bool ShowTerminatedPlayerSection
        {
            get => showTerminatedPlayerSection;
            set
            {
                SetProperty(ref showTerminatedPlayerSection, value);
            }
        }

        public string TerminatedPlayerMessage
        {
            get => terminatedPlayerMessage;
            set
            {
                SetProperty(ref terminatedPlayerMessage, value);
            }
        }

        public int LeagueActionsRowHeight
        {
            get => leagueActionsRowHeight;
            set
            {
                SetProperty(ref leagueActionsRowHeight, value);
            }
        }

        public string BenchHeading
        {
            get => benchHeading;
            set
            {
                SetProperty(ref benchHeading, value);
            }
        }

        public bool ShowStarters
        {
            get => showStarters;
            set
            {
                SetProperty(ref showStarters, value);
            }
        }

        public bool ShowLineup
        {
            get => showLineup;
            set
            {
                SetProperty(ref showLineup, value);
            }
        }

        public bool ShowIRSection
        {
            get => showIRSection;
            set
            {
                SetProperty(ref showIRSection, value);
            }
        }

        public bool ShowDynastyDraftPicksSection
        {
            get => showDynastyDraftPicksSection;
            set
            {
                SetProperty(ref showDynastyDraftPicksSection, value);
            }
        }

        public int LineupWarningMessageRowHeight
        {
            get => lineupWarningMessageRowHeight;
            set
            {
                SetProperty(ref lineupWarningMessageRowHeight, value);
            }
        }

        public string IRRosterViolationMessage
        {
            get => irRosterViolationMessage;
            set
            {
                SetProperty(ref irRosterViolationMessage, value);
            }
        }

        public bool ShowRosterViolationMessage
        {
            get => showRosterViolationMessage;
            set
            {
                SetProperty(ref showRosterViolationMessage, value);
            }
        }

        public bool ShowUnreadChatMessagesAlert
        {
            get => showUnreadChatMessagesAlert;
            set => SetProperty(ref showUnreadChatMessagesAlert, value);
        }

        public ObservableRangeCollection<StartingLineupSlotViewModel> StartingLineup { get; set; }
        public ObservableRangeCollection<RosteredPlayerViewModel> Bench { get; set; }
        public ObservableRangeCollection<RosteredPlayerViewModel> InjuredReserves { get; set; }
        public ObservableRangeCollection<string> DynastyDraftPicksSummary { get; set; }
        public LineupViewModelForMobile Lineup { get; set; } = new LineupViewModelForMobile();

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand ShowPreviousLeagueCommand { get; }
        public AsyncCommand ShowNextLeagueCommand { get; }
        public AsyncCommand ShowLeaguesModalCommand { get; }
        public AsyncCommand ShowLiveScoringCommand { get; }
        public AsyncCommand ShowPlayersCommand { get; }
        public AsyncCommand ShowLeagueChatCommand { get; }
        public AsyncCommand ShowLeagueCommand { get; }
        public AsyncCommand ShowLeagueTeamsModalCommand { get; }
        public AsyncCommand ManageTradesCommand { get; }
        public AsyncCommand ManageBidGroupsCommand { get; }
        public AsyncCommand EditLineupCommand { get; }
        public AsyncCommand TerminatePlayerCommand { get; }
        public AsyncCommand DropPlayerCommand { get; }
        public AsyncCommand ManageIRCommand { get; }
        public AsyncCommand CreateTradeOfferCommand { get; }
        public AsyncCommand<RosteredPlayerViewModel> ShowPlayerCardCommand { get; }
        public AsyncCommand<RosteredPlayerViewModel> MovePlayerCommand { get; }
        public AsyncCommand<StartingLineupSlotViewModel> StartingSlotMoveActionCommand { get; }

        public SetLineupPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
            Title = "Set Lineup";
            StartingLineup = new ObservableRangeCollection<StartingLineupSlotViewModel>();
            Bench = new ObservableRangeCollection<RosteredPlayerViewModel>();
            InjuredReserves = new ObservableRangeCollection<RosteredPlayerViewModel>();
            DynastyDraftPicksSummary = new ObservableRangeCollection<string>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            ShowPreviousLeagueCommand = new AsyncCommand(ShowPreviousLeague);
            ShowNextLeagueCommand = new AsyncCommand(ShowNextLeague);
            ShowLeaguesModalCommand = new AsyncCommand(ShowLeaguesModal);
            ShowLiveScoringCommand = new AsyncCommand(ShowLiveScoring);
            ShowPlayersCommand = new AsyncCommand(ShowPlayers);
            ShowLeagueChatCommand = new AsyncCommand(ShowLeagueChat);
            ShowLeagueCommand = new AsyncCommand(ShowLeague);
            ShowLeagueTeamsModalCommand = new AsyncCommand(ShowLeagueTeamsModal);
            ManageTradesCommand = new AsyncCommand(ManageTrades);
            ManageBidGroupsCommand = new AsyncCommand(ManageBidGroups);
            CreateTradeOfferCommand = new AsyncCommand(CreateTradeOffer);
            EditLineupCommand = new AsyncCommand(EditLineup);
            TerminatePlayerCommand = new AsyncCommand(TerminatePlayer);
            DropPlayerCommand = new AsyncCommand(DropPlayer);
            ManageIRCommand = new AsyncCommand(ManageIR);
            ShowPlayerCardCommand = new AsyncCommand<RosteredPlayerViewModel>(ShowPlayerCard);
            MovePlayerCommand = new AsyncCommand<RosteredPlayerViewModel>(MovePlayer);
            StartingSlotMoveActionCommand = new AsyncCommand<StartingLineupSlotViewModel>(StartingSlotMoveAction);
        }

        async Task Appearing()
        {
            try
            {
                // Writes the field directly, so NetworkConnectionFound and
                // NetworkConnectionNotFound raise no change notification here; bindings show
                // whatever was last raised through the property setter.
                networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                // Paired with the unsubscribe in Disappearing; each Appearing adds the handler
                // once and each Disappearing removes it once, so the two calls must stay balanced.
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                keepRunningTimerFunctions = true;
                ViewingLeagueTeamDetails = new LeagueDetailsVMForMobileTeamInfo();

                // doNotRefresh is set by CreateTradeOffer and ShowPlayerCard before they navigate,
                // so returning from the trade or player card pages keeps the current lineup
                // instead of reloading it. The flag is consumed here, so only the next appearance
                // is skipped.
                if (doNotRefresh)
                {
                    doNotRefresh = false;
                }
                else
                {
                    IsBusy = true;
                    ShowLineup = false;

                    // The nav list must be loaded before updateViewForSelectedLeague, which looks
                    // up the current league in it by SiteSettings.LTUID; the previous/next/modal commands
                    // also depend on it.
                    UsersTeamsForNav = (await calmedorWebService.GetUsersTeamsForNav(new SessVarsInputModel(SiteSettings.SessionID))).ToList();
                    await updateViewForSelectedLeague();
                    await updateUnreadChatMessageStatus();

                    // Only started on a refreshing appearance, so a return with doNotRefresh set
                    // relies on the timer still running from before.
                    setupTimerFunctions();
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading is swallowed; the finally block still clears IsBusy
                // so the page does not stay in the busy state.
            }
            finally
            {
                IsBusy = false;
            }
        }

        async Task Disappearing()
        {
            // Only stops the chat timer at its next tick and detaches the connectivity handler;
            // loads already in flight still finish and update the bindings.
            keepRunningTimerFunctions = false;
            IsBusy = false;
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        void setupTimerFunctions()
        {
            // Guard against stacking timers: each Appearing that refreshes calls this method, and
            // without the flag every visit would add another 15-second loop hitting the chat
            // endpoint.
            if (timerFunctionsStopped)
            {
                // Timer function that checks for unread league chat messages every 15 seconds.
                // It is kept in SiteSettings so that App.OnSleep can dispose it.
                SiteSettings._refreshUnreadChatMessagesOnSetLineupStatusTimer = new Timer((s) =>
                {
                    // The unread-chat call is started but not awaited, so the callback returns at
                    // once and the next tick can begin before this one's web request has completed.
                    if (keepRunningTimerFunctions)
                    {
                        updateUnreadChatMessageStatus();
                    }
                    // The timer only notices Disappearing on its next tick, so
                    // timerFunctionsStopped stays false for up to 15 seconds after the page goes
                    // away; an Appearing inside that window finds the old timer still running and
                    // starts no new one, which lets the old timer carry on.
                    // Disposing the timer ends the loop; the next setupTimerFunctions call can
                    // then start a new one because timerFunctionsStopped is true again.
                    if (keepRunningTimerFunctions == false)
                    {
                        timerFunctionsStopped = true;
                        SiteSettings._refreshUnreadChatMessagesOnSetLineupStatusTimer.Dispose();
                    }
                }, null, TimeSpan.FromSeconds(15), TimeSpan.FromSeconds(15));

                // Set after the timer is made so the first tick, which comes 15 seconds later,
                // cannot see a stale true value.
                timerFunctionsStopped = false;
            }
        }

        /// <summary>
        /// Called by App.OnResume: App.OnSleep disposed the timer, so a new one is started.
        /// </summary>
        public void restartTimerFunctions()
        {
            timerFunctionsStopped = true;
            setupTimerFunctions();
        }

        async Task updateViewForSelectedLeague()
        {
            // With no connection the view keeps whatever was shown before and no request is made.
            if (!networkConnectionFound)
            {
                return;
            }

            // Find returns null when SiteSettings.LTUID is not in the nav list; ViewingLeague is then null,
            // and the next request still uses SiteSettings.LTUID.
            ViewingLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
            ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            // Redirect weekly challenge leagues and playoff challenge leagues to their own page
            if (ViewingLeagueDetails.WeeklyChallengeLeague)
            {
                await Shell.Current.GoToAsync($"//MyTeamsPage/{RouteNames.WeeklyChallengeSetLineupPage}");
                return;
            }
            else if (ViewingLeagueDetails.PlayoffChallengeLeague)
            {
                string nextPage = RouteNames.PlayoffChallengeSetLineupPage;
                await Shell.Current.GoToAsync($"{nextPage}");
            }

            // IR and draft picks are only shown for dynasty leagues; both flags are recomputed on
            // every league switch.
            ShowIRSection = ViewingLeagueDetails.DynastyLeague ? true : false;
            ShowDynastyDraftPicksSection = ViewingLeagueDetails.DynastyLeague ? true : false;

            // Always starts on the user's own team (SiteSettings.TeamID); viewing another team happens only
            // through ShowLeagueTeamsModal. A null result here would fail in
            // updateViewForSelectedLeagueTeam.
            ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == SiteSettings.TeamID);

            await updateViewForSelectedLeagueTeam();

            string commishMsg = await calmedorWebService.GetCommishMsg(new LeagueInputModel(SiteSettings.LeagueID));
            // An empty string means there is no commissioner message. The service call with the
            // message and 1 returns true when the alert should be shown, so the same message is
            // not necessarily shown on every refresh.
            if (commishMsg != string.Empty)
            {
                bool problem2 = await calmedorWebService.CommishMessageInteract(new MessageInteractInputModel(SiteSettings.SiteUserID, SiteSettings.LeagueID, commishMsg, 1));
                if (problem2)
                {
                    await Application.Current.MainPage.DisplayAlert("Commissioner Message", commishMsg, "OK");
                }
            }
        }

        async Task updateViewForSelectedLeagueTeam()
        {
            // Every flag, height and message is reset first so nothing from the previously viewed
            // team or league carries over when the branches below set only some of them.
            IsBusy = true;

            ShowStarters = false;
            ShowLineup = false;
            LeagueActionsRowHeight = 0;
            LineupWarningMessageRowHeight = 0;
            ShowDynastyNonBestBallActions = false;
            ShowDynastyBestBallActions = false;
            ShowBestBallWithFAABActions = false;
            ShowNonBestBallWithFAABActions = false;
            ShowNonBestBallNoFAABActions = false;
            ShowOtherTeamDynastyActions = false;
            ShowTerminatorActions = false;
            ShowRosterViolationMessage = false;
            IRRosterViolationMessage = string.Empty;
            // Action rows depend on whose team is shown. The user's own team gets one action set
            // picked in this order: dynasty, then terminator, then best ball, then FAAB/no FAAB.
            // Another team gets actions only in a dynasty league.
            if (ViewingLeagueTeamDetails.TeamID == SiteSettings.TeamID)
            {
                if (ViewingLeagueDetails.DynastyLeague)
                {
                    ShowDynastyNonBestBallActions = ViewingLeagueDetails.BestBallLeague ? false : true;
                    ShowDynastyBestBallActions = ViewingLeagueDetails.BestBallLeague ? true : false;
                    // The row heights 120, 100 and 75 size the actions grid row for the buttons in
                    // each set; 0 collapses the row when no set is shown.
                    LeagueActionsRowHeight = 120;
                }
                else if (ViewingLeagueDetails.TerminatorLeague)
                {
                    // Terminator actions only apply in NFL weeks 2 to 17 inclusive; week 1 or week
                    // 18 shows no actions and a row height of 0.
                    if (SiteSettings.NFLWeek >= 2 && SiteSettings.NFLWeek <= 17)
                    {
                        ShowTerminatorActions = true;
                        LeagueActionsRowHeight = 100;
                    }
                }
                else if (ViewingLeagueDetails.BestBallLeague)
                {
                    if (ViewingLeagueDetails.AllowFAAB == true)
                    {
                        ShowBestBallWithFAABActions = true;
                        LeagueActionsRowHeight = 75;
                    }
                }
                else if (ViewingLeagueDetails.AllowFAAB == true)
                {
                    ShowNonBestBallWithFAABActions = true;
                    LeagueActionsRowHeight = 75;
                }
                else
                {
                    ShowNonBestBallNoFAABActions = true;
                    LeagueActionsRowHeight = 75;
                }
            }
            else if (ViewingLeagueDetails.DynastyLeague)
            {
                ShowOtherTeamDynastyActions = true;
                LeagueActionsRowHeight = 75;
            }

            // Loads the roster of the team being viewed, not always the user's own, for the
            // current SiteSettings.NFLWeek.
            LineupViewModelForMobile lineup = await calmedorWebService.GetTeamLineup(new TeamRosterInputModel(SiteSettings.LeagueID, ViewingLeagueTeamDetails.TeamID, SiteSettings.NFLWeek, ViewingLeagueDetails.SuperflexLeague));
            Lineup = lineup;
            if (ViewingLeagueDetails.DynastyLeague)
            {
                // Only one IR warning is shown, chosen in this order: too many players on IR
                // first, then status 1, then status 2. The row heights 70, 150 and 120 fit each
                // message's length.
                if (lineup.TeamHasTooManyPlayersOnIR)
                {
                    IRRosterViolationMessage = "You currently have more than the maximum of " + lineup.MaxAllowedOnIR + " allowed players on your roster's IR. You will need to move players to your active roster or drop them from your roster using the  Drop screen before you can make any lineup changes.";
                    LineupWarningMessageRowHeight = 70;
                    ShowRosterViolationMessage = true;
                }
                else if (lineup.TeamHasNonEligiblePlayersOnIRStatus == 1)
                {
                    IRRosterViolationMessage = "You currently have one or more ineligible players on your roster's IR. In order for a player to be eligible for IR, he must be officially placed on the Injured Reserve (IR) list, Physically Unable to Perform (PUP) list or Non-Football Injury (NFI) list by his NFL team. You will need to move any ineligble players to your active roster or drop them from your roster using the Drop screen before you can make any lineup changes.";
                    LineupWarningMessageRowHeight = 150;
                    ShowRosterViolationMessage = true;
                }
                else if (lineup.TeamHasNonEligiblePlayersOnIRStatus == 2)
                {
                    IRRosterViolationMessage = "You currently have one or more players on your roster's IR who were recently removed from the Injured Reserve (IR) list, Physically Unable to Perform (PUP) list or Non-Football Injury (NFI) list by his NFL team. You will need to move any ineligble players to your active roster or drop them from your roster. As per the CALMEDOR rules, you will no longer be able to make any lineup changes if you still have a player on IR more then 3 days after he was removed from the IR, PUP or NFI list by his team.";
                    LineupWarningMessageRowHeight = 120;
                    ShowRosterViolationMessage = true;
                }

                // Cleared and refilled so a dynasty league's picks never mix with the previous
                // team's; in a non-dynasty league the collection keeps its old contents but its
                // section is hidden.
                DynastyDraftPicksSummary.Clear();
                DynastyDraftPicksSummary.AddRange(lineup.DynastyDraftPicksSummary);
            }

            // Best ball has no managed starters, so starters with a player and the bench are
            // merged into one sorted "Roster" list. Empty slots, meaning a null Player or empty
            // PlayerID, are left out. StartingLineup is not refreshed in this branch, only hidden.
            if (ViewingLeagueDetails.BestBallLeague)
            {
                BenchHeading = "Roster";
                ShowStarters = false;

                var rosteredPlayers = new List<RosteredPlayerViewModel>();
                foreach (StartingLineupSlotViewModel startingLineupSlot in lineup.Starters)
                {
                    // Each slot and player is flagged as best ball, likely so their own templates
                    // can adjust; the flag is set on the returned objects in place.
                    startingLineupSlot.BestBallLeague = true;
                    if (startingLineupSlot.Player != null && !String.IsNullOrEmpty(startingLineupSlot.Player.PlayerID))
                    {
                        startingLineupSlot.Player.BestBallLeague = true;
                        rosteredPlayers.Add(startingLineupSlot.Player);
                    }
                }

                foreach (RosteredPlayerViewModel benchPlayers in lineup.BenchPlayers)
                {
                    benchPlayers.BestBallLeague = true;
                    rosteredPlayers.Add(benchPlayers);
                }

                // Uses the default comparer of RosteredPlayerViewModel, so it must implement
                // IComparable or Sort throws.
                rosteredPlayers.Sort();
                Bench.ReplaceRange(rosteredPlayers);
            }
            else
            {
                BenchHeading = "Bench";
                ShowStarters = true;
                StartingLineup.ReplaceRange(lineup.Starters);               
                Bench.ReplaceRange(lineup.BenchPlayers);
            }

            InjuredReserves.ReplaceRange(lineup.InjuredReserves);

            // Only set in terminator weeks 2 to 17; outside that range both sections and the
            // message keep whatever values they had from the last terminator league viewed.
            if (lineup.TerminatorLeague && SiteSettings.NFLWeek >= 2 && SiteSettings.NFLWeek <= 17)
            {
                ShowTerminatePlayerRequiredSection = lineup.TerminatorDropPlayerRequired;
                ShowTerminatedPlayerSection = !lineup.TerminatorDropPlayerRequired;
                // A player is named only when no drop is still required and the service returned
                // one; in every other case the generic message is shown.
                if (!lineup.TerminatorDropPlayerRequired && lineup.PlayerTerminatedThisWeek != null)
                {
                    TerminatedPlayerMessage = "You terminated " + lineup.PlayerTerminatedThisWeek.FullName + " this week.";
                }
                else
                {
                    TerminatedPlayerMessage = "No player terminated this week.";
                }
            }

            // ShowLineup is set only after every collection is filled, so the lineup is never
            // shown half-built.
            ShowLineup = true;
            IsBusy = false;
        }

        async Task ShowPreviousLeague()
        {
            // If SiteSettings.LTUID is not in the list, nothing happens. Switching wraps around: from index
            // 0 it goes to the last team, so with 3 teams the order is 0 → 2 → 1 → 0.
            TeamSummaryItemForMobile teamInfoForNav = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
            if (teamInfoForNav != null)
            {
                int newIndex = 0;
                int oldIndex = UsersTeamsForNav.IndexOf(teamInfoForNav);
                if (oldIndex == 0)
                {
                    newIndex = UsersTeamsForNav.Count - 1;
                }
                else
                {
                    newIndex = oldIndex - 1;
                }

                // The App-wide IDs are changed before the reload because
                // updateViewForSelectedLeague and the service calls read them, not this view
                // model's own state.
                SiteSettings.LeagueID = UsersTeamsForNav[newIndex].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[newIndex].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[newIndex].LTUID;
                // Not awaited, so the command finishes at once, errors in the reload are not
                // observed, and fast repeated taps can run overlapping reloads.
                updateViewForSelectedLeague();
            }
        }

        async Task ShowNextLeague()
        {
            TeamSummaryItemForMobile teamInfoForNav = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
            if (teamInfoForNav != null)
            {
                int newIndex = 0;
                int oldIndex = UsersTeamsForNav.IndexOf(teamInfoForNav);
                // Wraps around: with 3 teams, index 2 goes to 0.
                if (oldIndex >= UsersTeamsForNav.Count - 1)
                {
                    newIndex = 0;
                }
                else
                {
                    newIndex = oldIndex + 1;
                }

                SiteSettings.LeagueID = UsersTeamsForNav[newIndex].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[newIndex].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[newIndex].LTUID;
                updateViewForSelectedLeague();
            }
        }

        async Task ShowLeaguesModal()
        {
            TeamSelectorPopupViewModel viewModel = new TeamSelectorPopupViewModel(calmedorWebService);
            var modalPage = new Pages.TeamSelectorPopup(viewModel);
            await Mopups.Services.MopupService.Instance.PushAsync(modalPage);
            // Popup has now opened and calling program is now waiting

            // Wait for response from the Popup
            string selectedLTUID = await modalPage.PopupClosedTask;
            TeamSummaryItemForMobile teamInfoForNav = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);
            if (teamInfoForNav != null)
            {
                SiteSettings.LeagueID = teamInfoForNav.LeagueID;
                SiteSettings.TeamID = teamInfoForNav.UsersTeamID;
                SiteSettings.LTUID = teamInfoForNav.LTUID;
                updateViewForSelectedLeague();
            }
        }

        async Task ShowLeagueTeamsModal()
        {
            LeagueTeamSelectorPopupViewModel viewModel = new LeagueTeamSelectorPopupViewModel(calmedorWebService);
            var modalPage = new Pages.LeagueTeamSelectorPopup(viewModel);
            await Mopups.Services.MopupService.Instance.PushAsync(modalPage);
            // Popup has now opened and calling program is now waiting

            // Wait for response from the Popup
            int selectedTeamID = await modalPage.PopupClosedTask;
            // A team not found in this league leaves the view as it is, and choosing the team
            // already shown does not reload it.
            LeagueDetailsVMForMobileTeamInfo selectedLeagueTeam = ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedTeamID);
            if (selectedLeagueTeam != null)
            {
                if (selectedLeagueTeam.TeamID != ViewingLeagueTeamDetails.TeamID)
                {
                    ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedLeagueTeam.TeamID);
                    updateViewForSelectedLeagueTeam();
                }
            }
        }

        async Task ShowLiveScoring()
        {
            string nextPage = $"{RouteNames.ScoreboardPage}";
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task ShowPlayers()
        {
            string nextPage = $"{RouteNames.LeagueMenuPage}";
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task ShowLeagueChat()
        {
            string nextPage = $"{RouteNames.LeagueChatPage}";
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task ShowLeague()
        {
            string nextPage = $"{RouteNames.LeagueMenuPage}";
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task ManageTrades()
        {
            string nextPage = $"{RouteNames.TradesLandingPage}";
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task ManageBidGroups()
        {
            string nextPage = $"{RouteNames.BidGroupsLandingPage}";
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task EditLineup()
        {
            string nextPage = $"{RouteNames.EditLineupPage}";
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task TerminatePlayer()
        {
            string nextPage = $"{RouteNames.EditLineupPage}?Mode=Terminate";
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task DropPlayer()
        {
            string nextPage = $"{RouteNames.EditLineupPage}?Mode=Drop";
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task ManageIR()
        {
            string nextPage = $"{RouteNames.EditLineupPage}?Mode=ManageIR";
            await Shell.Current.GoToAsync(nextPage);
        }

        /// <summary>
        /// Offline the command does nothing; otherwise the return to this page skips the reload, so
        /// the lineup shown before the trade flow is kept.
        /// </summary>
        async Task CreateTradeOffer()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            doNotRefresh = true;

            // The offer goes from the user's team (SiteSettings.TeamID) to the team being viewed, and is
            // passed serialized in the route query.
            TradeOfferViewModelForMobile newTradeOffer = new TradeOfferViewModelForMobile(SiteSettings.TeamID, ViewingLeagueTeamDetails.TeamID);

            string nextPage = RouteNames.TradeCreationOtherTeamAssetsPage + "?TradeOfferSerialized=" + newTradeOffer.TradeOfferSerialized;
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task ShowPlayerCard(RosteredPlayerViewModel playerSelected)
        {
            if (playerSelected == null)
            {
                return;
            }

            doNotRefresh = true;

            // SourcePageID=1 tells the player card page where it was opened from; the number is
            // only passed along.
            string nextPage = $"{RouteNames.PlayerCardPage}?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
            await Shell.Current.GoToAsync(nextPage);
        }

        async Task MovePlayer(RosteredPlayerViewModel player)
        {
            // Best-ball rosters are not arranged by hand, so tapping a player there does nothing;
            // locked players and empty slots with no PlayerID are ignored as well.
            if (ViewingLeagueDetails.BestBallLeague)
            {
                return;
            }

            if (player == null)
            {
                return;
            }

            if (player.Locked)
            {
                return;
            }

            if (!String.IsNullOrEmpty(player.PlayerID))
            {
                // The player to move is passed through SiteSettings.MovePlayerID, not the route, so it must
                // be set before navigating.
                SiteSettings.MovePlayerID = player.PlayerID;
                string nextPage = $"{RouteNames.EditLineupMovePlayerPage}";
                await Shell.Current.GoToAsync(nextPage);
            }
        }

        /// <summary>
        /// A slot with a player moves that player as MovePlayer does; an open slot opens the
        /// starting-slot screen, which reads the slot from SiteSettings.MoveOpenSlot.
        /// </summary>
        async Task StartingSlotMoveAction(StartingLineupSlotViewModel slot)
        {
            if (slot == null)
            {
                return;
            }

            if (slot.Player != null && !String.IsNullOrEmpty(slot.Player.PlayerID))
            {
                await MovePlayer(slot.Player);
            }
            else
            {
                SiteSettings.MoveOpenSlot = slot;
                await Shell.Current.GoToAsync(RouteNames.EditLineupMoveStartingSlotPage);
            }
        }

        async Task updateUnreadChatMessageStatus()
        {
            try
            {
                ResponseModel response = await calmedorWebService.CheckForUnreadLeagueChatMessage(new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
                // The alert is only changed when the service reports success; a failed response
                // keeps the previous alert state. The Data value is converted with
                // Convert.ToBoolean, so it must be a boolean or a string such as "True".
                if (response.Status == true)
                {
                    ShowUnreadChatMessagesAlert = Convert.ToBoolean(response.Data);
                }
            }
            catch (Exception ex)
            {
            }
        }

        async Task Close()
        {
            await Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// The event can come from any thread and only the field is written, so bound properties
        /// are not notified; the new state takes effect when the next load or trade command checks
        /// it.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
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

    }
}
