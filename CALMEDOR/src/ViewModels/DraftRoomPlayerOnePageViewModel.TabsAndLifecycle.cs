/*
 * Runs the draft room page's tab bar, its "My Queue" list and the page lifecycle. Each tab command
 * toggles grid visibility, menu icons and label styles, sets PlayerViewMode and reloads that tab's
 * data from calmedorWebService where needed. Every queue action calls the service, refetches the
 * team's queue into teamDraftQueue and rebuilds DraftQueueCollection through
 * updateUIForTeamDraftQueue, which the drag and redraw flags guard. AppearingAsync does a one-time
 * load and then starts a polling loop tied to timerGeneration, which DisappearingAsync or a newer
 * setup bumps to end it.
 */
using System;
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Maui.ListView;
using System.Diagnostics.Metrics;
using System.Threading;

namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
    {
        #region Player Pool Tab

        #region Column Header Setup

        /// <summary>
        /// Flips rankADPColumnMode between 1 (ADP column shown) and 2 (Rank column shown). The
        /// header names the column now shown and the button names the one it switches to. For
        /// example, from mode 1 the header becomes RANK, the list sorts by Rank ascending and the
        /// button reads ADP.
        /// </summary>
        [RelayCommand]
        async Task SwitchBetweenRankAndADPColumn()
        {
            if (rankADPColumnMode == 1)
            {
                rankADPColumnMode = 2;
                SwitchBetweenRankAndADPButtonLabel = "ADP";
                RankADPColumnHeader = "RANK";
                sortColumn = "Rank";
                sortOrder = "asc";
                ShowADPColumnForAvailablePlayers = false;
                ShowRankColumnForAvailablePlayers = true;
            }
            else
            {
                rankADPColumnMode = 1;
                SwitchBetweenRankAndADPButtonLabel = "Rank";
                RankADPColumnHeader = "ADP";
                sortColumn = "ADP";
                sortOrder = "asc";
                ShowADPColumnForAvailablePlayers = true;
                ShowRankColumnForAvailablePlayers = false;
            }
            // Re-filters so the new sortColumn and sortOrder apply to the visible player pool.
            getFilteredPlayerPool();
        }

        #endregion Column Header Setup

        #endregion

        #region My Queue Tab

        /// <summary>
        /// The queue is refetched before the grids switch, so the tab opens on the server's current
        /// order.
        /// </summary>
        [RelayCommand]
        async Task ShowQueue()
        {
            DraftRoomInputModel args = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
            teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(args);
            updateUIForTeamDraftQueue();
            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = true;
            PicksGridIsVisible = false;
            BoardGridIsVisible = false;
            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_active.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            // PlayerViewMode marks the open tab: 2 for queue, 3 for picks, 4 for board.
            PlayerViewMode = 2;
        }

        /// <summary>
        /// SetProperty's result is not checked, so the style change and the refresh run on every
        /// set, even when the value is unchanged. The style is posted to the main thread, so the
        /// setter may be called from a background thread.
        /// </summary>
        public bool ShowDraftButton
        {
            get => showDraftButton;
            set
            {
                SetProperty(ref showDraftButton, value);
                if (value == true)
                {
                    if (Application.Current != null)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            UserOnClockStyle = (Style)Application.Current.Resources["DraftRoomOnClockGrid"];
                        });
                    }
                }
                else
                {
                    if (Application.Current != null)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            UserOnClockStyle = (Style)Application.Current.Resources["DraftRoomOffClockGrid"];
                        });
                    }
                }
                // Both refreshes read ShowDraftButton, so each queued row's Draft and Remove
                // buttons follow the new value.
                updateDraftButtonState( value );
            }
        }

        /// <summary>
        /// Toggles queue membership. The player's Queued flag in DraftRoomVM.DraftRankedPlayers
        /// decides between add and remove, and players missing from that list are ignored. Service
        /// errors are swallowed, and the queue and pool are then left as they were.
        /// </summary>
        async Task QueuePlayer(DraftRankedPlayerViewModel player)
        {
            if (player == null)
                return;

            try
            {
                // Queued is read from the ranked-list entry, not from the passed-in object, so a
                // stale row object cannot choose the wrong action.
                var playerViewing = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
                if (playerViewing == null)
                    return;

                var args = new DraftQueuePlayerInputModel();
                args.LeagueID = DraftRoomVM.LeagueID;
                args.TeamID = SiteSettings.TeamID;
                args.PlayerID = player.PlayerID;
                if (playerViewing.Queued)
                {
                    await calmedorWebService.RemovePlayerFromDraftQueue(args);
                }
                else
                {
                    await calmedorWebService.AddPlayerToDraftQueue(args);
                }
                var args2 = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(args2);
                updateUIForTeamDraftQueue();
                getFilteredPlayerPool();
            }
            catch (Exception ex)
            {
            }
        }

        void updateDraftButtonState(bool show)
        {
            getFilteredPlayerPool();
            updateUIForTeamDraftQueue();
        }

        /// <summary>
        /// Start and Drag set queueDraggingInProgress, so updateUIForTeamDraftQueue skips
        /// rebuilding while a row is held. Drop clears the flag and sends the swap. Every drag
        /// event is ignored while a redraw is running.
        /// </summary>
        [RelayCommand]
        public async void QueueDragging(ItemDraggingEventArgs e)
        {
            if (queueRedrawInProgress == true ) { return; }
            try
            {
                switch (e.Action)
                {
                    case Syncfusion.Maui.ListView.DragAction.Start:
                        queueDraggingInProgress = true;
                        break;
                    case Syncfusion.Maui.ListView.DragAction.Drag:
                        queueDraggingInProgress = true;
                        break;
                    case Syncfusion.Maui.ListView.DragAction.Drop:
                        queueDraggingInProgress = false;
                        // This is the last valid index. With 5 queued players it is 4, and a drop
                        // with either index outside 0..4 is ignored.
                        int recordCount = teamDraftQueue.Count() - 1;
                        if (e.OldIndex < 0 || e.OldIndex > recordCount || e.NewIndex < 0 || e.NewIndex > recordCount) { return; }

                        if (e.OldIndex == e.NewIndex)
                            return;
                        // The indexes map straight into teamDraftQueue because
                        // updateUIForTeamDraftQueue stores its filtered list back there, so
                        // positions match the rows on screen.
                        var leaguePlayerMoving = teamDraftQueue.ElementAt(e.OldIndex);
                        var leaguePlayerReplaced = teamDraftQueue.ElementAt(e.NewIndex);

                        // Only the two player IDs go to the server, not the indexes.
                        var args = new SwapQueuedPlayersInputModel();
                        args.LeagueID = DraftRoomVM.LeagueID;
                        args.TeamID = SiteSettings.TeamID;
                        args.MovingPlayerID = leaguePlayerMoving.PlayerID;
                        args.ReplacedPlayerID = leaguePlayerReplaced.PlayerID;
                        await calmedorWebService.SwapPlayersInDraftQueue(args);

                        var args2 = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
                        teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(args2);
                        updateUIForTeamDraftQueue();
                        break;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Asks for confirmation on the first window's page and drafts only on "Yes". The player
        /// must still be in the displayed queue. Afterwards only the queue is refetched; the player
        /// pool is not re-filtered here.
        /// </summary>
        [RelayCommand]
        async Task DraftPlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (player == null)
                return;

            var playerToDraft = DraftQueueCollection.FirstOrDefault(p => p.PlayerID == player.PlayerID);
            if (playerToDraft == null)
                return;

            string msg = $"Are you sure you want to draft {playerToDraft.FullName} ({playerToDraft.Position})?\nThis action cannot be undone.";
            bool answer = await Application.Current.Windows[0].Page.DisplayAlert("Draft Player", msg, "Yes", "Cancel");

            if (answer)
            {
                var args = new DraftQueuePlayerInputModel();
                args.LeagueID = DraftRoomVM.LeagueID;
                args.TeamID = SiteSettings.TeamID;
                args.PlayerID = player.PlayerID;
                await calmedorWebService.DraftPlayer(args);

                var args2 = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(args2);
                updateUIForTeamDraftQueue();
            }
        }

        /// <summary>
        /// Removes a row shown in the displayed queue, then refreshes both the queue and the pool
        /// so the player's queued state updates in both views.
        /// </summary>
        [RelayCommand]
        async Task RemovePlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (player == null)
                return;

            try
            {
                var playerToDraft = DraftQueueCollection.FirstOrDefault(p => p.PlayerID == player.PlayerID);
                if (playerToDraft == null)
                    return;

                var args = new DraftQueuePlayerInputModel();
                args.LeagueID = DraftRoomVM.LeagueID;
                args.TeamID = SiteSettings.TeamID;
                args.PlayerID = player.PlayerID;
                await calmedorWebService.RemovePlayerFromDraftQueue(args);

                var args2 = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(args2);
                updateUIForTeamDraftQueue();
                getFilteredPlayerPool();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Rebuilds the displayed queue. It returns at once while a drag or another rebuild is
        /// running. A player is kept when their trimmed position is not at roster max and, if
        /// PositionsRequireImmediateFillingToMeetMinimumRequirements is set, that position still
        /// needs drafting to reach its minimum. For example, if "QB" is blacklisted, every queued
        /// QB is dropped from the list.
        /// </summary>
        private void updateUIForTeamDraftQueue()
        {
            if (queueDraggingInProgress || queueRedrawInProgress)
            {
                return;
            }
            try
            {
                queueRedrawInProgress = true;
                var horg = new List<QueuedPlayerForMobile>();

                List<string> blackList = getPositionsWhereTeamHasReachedRosterMax();
                foreach (var qp in teamDraftQueue)
                {
                    if (!blackList.Contains(qp.Position.Trim()))
                    {
                        if (!PositionsRequireImmediateFillingToMeetMinimumRequirements || doesPositionRequireDraftingToReachMin(qp.Position.Trim()))
                        {
                            horg.Add(qp);
                        }
                    }
                }

                // Sets the reorder arrows by position. With 3 rows (maxCount 2), row 0 shows only
                // Down, row 1 shows both and row 2 shows only Up. A single row shows neither.
                int count = 0;
                int maxCount = horg.Count() - 1;
                foreach (var qp in horg)
                {
                    // ADP and projected points come from the ranked list. Players missing from it
                    // keep the values they already had.
                    var rankedPlayer = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == qp.PlayerID);
                    if (rankedPlayer != null)
                    {
                        qp.ADP = rankedPlayer.ADP;
                        qp.ProjectedFantasyPoints = rankedPlayer.ProjectedFP;
                    }
                    // Draft and Remove are mutually exclusive and follow ShowDraftButton.
                    qp.ShowDraftButton = ShowDraftButton ;
                    qp.ShowRemoveButton = !ShowDraftButton;
                    qp.ShowUpButton = count == 0 ? false : true;
                    qp.ShowDownButton = count == maxCount ? false : true;
                    count++;
                }
                // Later drag indexes and the next rebuild work from this filtered list until the
                // service is asked again.
                teamDraftQueue = horg;
                // ReplaceRange is posted to the main thread and is not awaited, so it may run
                // after the finally block clears queueRedrawInProgress.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    DraftQueueCollection.ReplaceRange(teamDraftQueue);
                });

                return;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                queueRedrawInProgress = false;
            }
        }

        /// <summary>
        /// Opens the player card only if the player is still in the displayed queue. SourcePageID=1
        /// is passed with the league and player IDs.
        /// </summary>
        [RelayCommand]
        async Task ShowPlayerCardForQueuedPlayer(QueuedPlayerForMobile player)
        {
            try
            {
                if (player == null)
                    return;

                var playerToDraft = DraftQueueCollection.FirstOrDefault(p => p.PlayerID == player.PlayerID);
                if (playerToDraft == null)
                    return;

                string navigationRoute = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
                await Shell.Current.GoToAsync(navigationRoute);
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region Picks Tab

        #region Open / Close

        /// <summary>
        /// Reloads whichever picks panel was last chosen: PicksPanelMode 1 for rosters, any other
        /// value for draft history. The data is refetched every time the tab opens.
        /// </summary>
        [RelayCommand]
        void ShowPicks()
        {
            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = true;
            BoardGridIsVisible = false;
            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_active.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PlayerViewMode = 3;

            if (PicksPanelMode == 1)
            {
                updateUIForTeamRoster();
            }
            else
            {
                updateUIForDraftHistory();
            }

        }

        #endregion Open / Close

        #region Tool Panel

        /// <summary>
        /// Storing PicksPanelMode = 1 makes ShowPicks reopen the rosters panel next time.
        /// </summary>
        [RelayCommand]
        void ShowTeamRosters()
        {
            RostersButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            DraftHistoryButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonLightInactive"];
            RostersUnderlineVisible = true;
            DraftHistoryUnderlineVisible = false;
            ShowRostersPanel = true;
            ShowDraftHistoryPanel = false;
            PicksPanelMode = 1;
            updateUIForTeamRoster();
        }

        /// <summary>
        /// Reloads the roster only when the value differs from the current team and is not null.
        /// Setting null stores it without a reload.
        /// </summary>
        public Team RosterViewTeam
        {
            get => rosterViewteam;
            set
            {
                var changed = value != rosterViewteam;
                SetProperty(ref rosterViewteam, value);
                if (changed && value != null)
                {
                    updateUIForTeamRoster();
                }
            }
        }

        /// <summary>
        /// Makes two calls in sequence for the selected team and replaces each collection
        /// wholesale. If RosterViewTeam is null or a call fails, the exception is caught and the
        /// collections already set stay as they are.
        /// </summary>
        async void updateUIForTeamRoster()
        {
            try
            {
                var args = new DraftRoomInputModel(DraftRoomVM.LeagueID, RosterViewTeam.TeamID);
                var roster = await calmedorWebService.GetTeamRosterForDraftRoom(args);
                TeamRosterCollection = new ObservableCollection<DraftRoomMobileVM_DraftedPlayer>(roster);

                var args2 = new DraftRoomInputModel(DraftRoomVM.LeagueID, RosterViewTeam.TeamID);
                var summary = await calmedorWebService.GetTeamRosterSummary(args2);
                TeamRosterPositionSummaryCollection = new ObservableCollection<RosterPositionDrafted>(summary);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// History covers the whole league, so only the league ID is sent.
        /// </summary>
        async void updateUIForDraftHistory()
        {
            var args = new DraftRoomInputModel(DraftRoomVM.LeagueID);
            var history = await calmedorWebService.GetDraftHistoryForDraftRoom(args);
            DraftHistoryCollection = new ObservableCollection<DraftPickForMobile>(history);
        }

        /// <summary>
        /// Assigning RosterViewTeam goes through its setter, so picking the user's team here also
        /// loads that team's roster. If the user's team is not in the list, Find returns null and
        /// no roster loads.
        /// </summary>
        async Task getLeagueTeams()
        {
            var args = new DraftRoomInputModel(DraftRoomVM.LeagueID);
            var teams = await calmedorWebService.GetLeagueTeams(args);
            LeagueTeamsCollection.Clear();
            LeagueTeamsCollection = new ObservableRangeCollection<Team>(teams);
            RosterViewTeam = LeagueTeamsCollection.ToList().Find(t => t.TeamID == SiteSettings.TeamID);
        }

        /// <summary>
        /// Mirrors ShowTeamRosters. PicksPanelMode 2 makes ShowPicks reopen history.
        /// </summary>
        [RelayCommand]
        void ShowDraftHistory()
        {
            RostersButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonLightInactive"];
            DraftHistoryButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            RostersUnderlineVisible = false;
            DraftHistoryUnderlineVisible = true;
            ShowRostersPanel = false;
            ShowDraftHistoryPanel = true;
            PicksPanelMode = 2;
            updateUIForDraftHistory();
        }

        /// <summary>
        /// Opens the player card for a roster row, with no check against any collection.
        /// </summary>
        [RelayCommand]
        async Task ShowPlayerCardForDraftedPlayer(DraftRoomMobileVM_DraftedPlayer player)
        {
            try
            {
                if (player == null)
                    return;

                string navigationRoute = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
                await Shell.Current.GoToAsync(navigationRoute);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same route as the other player-card commands, here for a draft history row.
        /// </summary>
        [RelayCommand]
        async Task ShowPlayerCardForDraftPick(DraftPickForMobile player)
        {
            try
            {
                if (player == null)
                    return;

                string navigationRoute = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
                await Shell.Current.GoToAsync(navigationRoute);
            }
            catch (Exception ex)
            {
            }
        }

        #endregion Tool Panel

        #endregion

        #region Draft Board

        /// <summary>
        /// Switches visibility only. The board content comes from DraftBoardSourceUrl, which is set
        /// during the first load.
        /// </summary>
        [RelayCommand]
        void ShowBoard()
        {
            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = false;
            BoardGridIsVisible = true;
            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_active.png");
            PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            PlayerViewMode = 4;
        }

        /// <summary>
        /// Navigating and NavigatingCompleted set and clear DraftBoardIsBusy around a draft board
        /// navigation.
        /// </summary>
        [RelayCommand]
        async Task Navigating()
        {
            DraftBoardIsBusy = true;
        }

        [RelayCommand]
        async Task NavigatingCompleted()
        {
            DraftBoardIsBusy = false;
        }

        #endregion Draft Board

        #region Appearing, Disappearing, Timer

        /// <summary>
        /// Runs the full load until it succeeds once. Later appearances just restart the timer
        /// loop; they do not reload theme, teams or queue.
        /// </summary>
        [RelayCommand]
        async Task AppearingAsync()
        {
            // Set only when an error occurs before draftRoomVMPopulated is true. It then stops the
            // timer from starting and resets firstLoad so the next appearance retries the full
            // load.
            bool loadFailed = false;
            try
            {
                // Read on every appearance, and both default to true.
                EnableSoundEffects = preferences.Get<bool>("EnableDraftRoomSoundEffects", true);
                EnableVibrations = preferences.Get<bool>("EnableDraftRoomVibrations", true);

                keepRunningTimerFunctions = true;
                timerFunctionsStopped = true;
                // The return runs from inside try, so the finally block still clears IsBusy, sets
                // LoadComplete and calls setupTimerFunctions again. That second call bumps
                // timerGeneration, so the loop started here ends and only the later one keeps
                // polling.
                if (firstLoad == false)
                {
                    setupTimerFunctions();
                    return;
                }
                // Cleared before any await, so an appearance that arrives mid-load takes the short
                // path instead of loading twice.
                firstLoad = false;
                if (Application.Current != null)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        UserOnClockStyle = (Style)Application.Current.Resources["DraftRoomOffClockGrid"];
                    });
                }
                ShowBusyPanel();

                IsBusy = true;

                var args = new PlayerOneInputModel() { SessionID = SiteSettings.SessionID, LeagueID = SiteSettings.LeagueID };
                theme = await calmedorWebService.GetPlayerOneThemeForLeague(args);
                ThemeID = theme.PlayerOneThemeID;

                // The style keys are built from the theme's CssName, for example "teamNameLabel_"
                // + CssName. A missing key throws, and the catch treats that as a failed load.
                string labelStyle1 = "teamNameLabel_" + theme.CssName;
                string labelStyle2 = "teamNameLabelSmall_" + theme.CssName;
                TeamNameLabelStyle = (Style)Application.Current.Resources[labelStyle1];
                TeamNameLabelSmallStyle = (Style)Application.Current.Resources[labelStyle2];

                // Colors apply only to a non-empty theme; an empty theme also sets NoSlogans.
                if (!theme.EmptyTheme)
                {
                    ThemeColor1 = Color.FromArgb(theme.Color1);
                    ThemeColor2 = Color.FromArgb(theme.Color2);
                    ThemeColor3 = Color.FromArgb(theme.Color3);
                    ThemeColor4 = Color.FromArgb(theme.Color4);
                }

                NoSlogans = theme.EmptyTheme;

                // The draft room model is looked up by LTUID. Every later call uses
                // DraftRoomVM.LeagueID from it.
                var args2 = new DraftRoomInputModel(LTUID);
                DraftRoomVM = await calmedorWebService.GetDraftRoomViewModel(args2);

                DraftBoardSourceUrl = SiteSettings.WebSiteUrl + "DraftBoardMobile.aspx?ltuid=" + LTUID;

                var drInputModel = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);

                // Teams, auto-draft and speed load before configureForLoadupDraftState, which
                // reads DraftRoomVM.DraftState. The queue is fetched after the roster
                // requirements.
                await getLeagueTeams();
                await getAutoDraftState();
                await getDraftSpeed();

                configureForLoadupDraftState();
                await getUpcomingDraftPickRosterRequirementsViewModel();

                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(drInputModel);
                updateUIForTeamDraftQueue();

                // Skips the clock update if another caller already holds UpdatingDraftOrder. The
                // finally clears the flag even if the update throws.
                if (UpdatingDraftOrder == false)
                {
                    UpdatingDraftOrder = true;
                    try
                    {
                        await updateOnTheClockData();
                    }
                    finally
                    {
                        UpdatingDraftOrder = false;
                    }
                }

                LoadComplete = true;

                // From here on a failure no longer counts as a failed load, so the timer still
                // starts.
                draftRoomVMPopulated = true;

                updatePickInformationForUser();

                getFilteredPlayerPool();
                IsBusy = false;
                ShowAvailablePlayersPanel();
                // State 0 is the case configureForLoadupDraftState sends to
                // setupUIForDraftWaitingToStart; only then does the draft order popup show.
                if (DraftRoomVM.DraftState == 0)
                {
                    await ShowDraftOrderPopup();
                }
            }
            catch (Exception ex)
            {
                if (!draftRoomVMPopulated)
                {
                    loadFailed = true;
                    firstLoad = true;
                }
            }
            finally
            {
                // Runs on every path, including the early return for later appearances.
                IsBusy = false;
                if (!loadFailed)
                {
                    LoadComplete = true;
                    setupTimerFunctions();
                }
            }
        }

        /// <summary>
        /// Bumping the generation makes each running loop's check fail. Polling stops after the
        /// current wait, which is under a second.
        /// </summary>
        [RelayCommand]
        async Task DisappearingAsync()
        {
            Interlocked.Increment(ref timerGeneration);
        }

        /// <summary>
        /// Each loop captures this value when it starts and runs only while the two match.
        /// </summary>
        private int timerGeneration;

        /// <summary>
        /// Starts a background loop that runs until the page disappears or this is called again.
        /// Between ticks it waits a random 600–899 ms, so polls are spread out instead of landing
        /// at fixed times.
        /// </summary>
        void setupTimerFunctions()
        {
            autoDraftProcessingCounter = 3;
            int generation = Interlocked.Increment(ref timerGeneration);
            Task.Run(async () =>
            {
                // The loop ends once timerGeneration moves on. Setting keepRunningTimerFunctions
                // or timerFunctionsStopped does not stop it; TimerIsPaused holds it back,
                // checked once a second.
                while (generation == timerGeneration)
                {
                    Random random = new Random();
                    int waitTime = random.Next(600, 900);
                    while (TimerIsPaused == true && generation == timerGeneration)
                    {
                        await Task.Delay(1000);
                    }
                    await Task.Delay(waitTime);

                    if (TimerIsPaused == false && generation == timerGeneration)
                    {
                        refreshDraftStateTimerCallback(null);
                    }
                }
            });
            // Cleared right after the loop is scheduled, not when it first ticks.
            timerFunctionsStopped = false;
        }

        /// <summary>
        /// Captures the current generation without incrementing it, so this faster 250–449 ms loop
        /// runs alongside the existing one and calls timerCallback2. It ends under the same
        /// conditions as the existing loop.
        /// </summary>
        public void restartTimerFunctions()
        {
            autoDraftProcessingCounter = 0;
            int generation = timerGeneration;
            Task.Run(async () =>
            {
                while (generation == timerGeneration)
                {
                    Random random = new Random();
                    int waitTime = random.Next(250, 450);
                    while (TimerIsPaused == true && generation == timerGeneration)
                    {
                        await Task.Delay(1000);
                    }
                    await Task.Delay(waitTime);

                    if (TimerIsPaused == false && generation == timerGeneration)
                    {
                        timerCallback2(null);
                    }
                }
            });
            timerFunctionsStopped = false;
        }

        [RelayCommand]
        async Task Close()
        {
            await Shell.Current.GoToAsync("//MyTeamsPage");
        }

        /// <summary>
        /// Returns at once if an update is already running or the app is in the background. State
        /// codes map as follows: 0 waiting, 1, 2 and 4 running, 3 completed, and any other code
        /// does nothing. In state 0, pick info is redone only when LastDraftOrderUpdateCounter
        /// changes. For example, with a server counter of 5 and a UI counter of 4 it updates once
        /// and stores 5, and the next tick skips it.
        /// </summary>
        private async void refreshDraftState()
        {
            if (DraftStateUpdating)
                return;

            if (SiteSettings.appIsInBackground) { return; }

            DraftStateUpdating = true;
            try
            {
                var stateInputArgs = new DraftRoomInputModel(DraftRoomVM.LeagueID);
                var currentDraftState = await calmedorWebService.GetDraftState(stateInputArgs);
                DraftRoomVM.DraftStateInfo = currentDraftState;
                // Any successful poll marks the end of the load phase that
                // configureForLoadupDraftState began.
                InLoadupPhase = false;
                switch (DraftRoomVM.DraftStateInfo.DraftCurrentState)
                {
                    case 0:
                        if (UILastDraftOrderUpdateCounter != DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter)
                        {
                            updatePickInformationForUser();
                            UILastDraftOrderUpdateCounter = DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter;
                        }
                        break;

                    case 1:
                        updateRunningDraft();
                        break;

                    case 2:
                        updateRunningDraft();
                        break;

                    case 3:
                        setupUIForCompletedDraft();
                        break;

                    case 4:
                        updateRunningDraft();
                        break;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                DraftStateUpdating = false;
            }
        }

        /// <summary>
        /// Uses the same state mapping as refreshDraftState but reads DraftRoomVM.DraftState from
        /// the initial load. Here state 0 gets the full waiting-to-start setup rather than a
        /// counter check.
        /// </summary>
        private void configureForLoadupDraftState()
        {
            InLoadupPhase = true;
            switch (DraftRoomVM.DraftState)
            {
                case 0:
                    setupUIForDraftWaitingToStart();
                    break;

                case 1:
                    updateRunningDraft();
                    break;

                case 2:
                    updateRunningDraft();
                    break;

                case 3:
                    setupUIForCompletedDraft();
                    break;

                case 4:
                    updateRunningDraft();
                    break;
            }
        }

        /// <summary>
        /// Shows the start button, blanks the clock and team text and sets the waiting labels, then
        /// refreshes the user's pick info.
        /// </summary>
        private void setupUIForDraftWaitingToStart()
        {
            ShowStartDraftButton = true;
            PickStatusInfo = "AWAITING DRAFT";
            PickClockInfo = string.Empty;
            PickTeamInfo = string.Empty;
            OnTheClockPickLabel = "READY TO GO ...";
            updatePickInformationForUser();
        }


        #endregion
    }
}
