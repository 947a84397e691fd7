/*
 * Drives the draft room's available-player list and the team's draft queue. getFilteredPlayerPool
 * rebuilds the visible pool from the ranked players, the search text, the position filter, the
 * roster limits and the chosen sort. updateUIForTeamDraftQueue does the same for the queue. The
 * commands call the web service to draft, queue, unqueue or reorder players, fetch the queue again
 * and then redraw one or both lists. ShowDraftButton switches every row between drafting and
 * queuing. Two flags, queueDraggingInProgress and queueRedrawInProgress, keep a queue redraw from
 * running during a drag or during another redraw.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(LTUID), nameof(LTUID))]
    public partial class DraftRoomPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Rebuilds FilteredPlayerPoolCollection on the main thread. A player is kept only if he
        /// passes every filter in turn: free agent, not rostered in this league, matching search
        /// text, matching position filter, rookie filter, a position not yet at its roster max, and
        /// a position still short of its minimum when minimums must be filled. The kept players are
        /// then sorted by sortColumn and sortOrder.
        /// </summary>
        private void getFilteredPlayerPool() =>
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Cap on kept players. Filtering follows DraftRankedPlayers order and the sort
                // runs after the cap, so with 1200 matches only the first 1000 in that order can
                // appear, whatever the sort column.
                int maxToShow = 1000;
                List<DraftRankedPlayerViewModel> filteredPlayers = new List<DraftRankedPlayerViewModel>();
                List<string> maxedOut = getPositionsWhereTeamHasReachedRosterMax();
                // Positions that count as flex. A superflex league adds QB, so a "flex" filter
                // then shows QB, RB, WR and TE.
                string[] flexPositions = { "RB", "WR", "TE" };
                List<string> flexList = new List<string>(flexPositions);
                if (DraftRoomVM.SuperflexLeague)
                {
                    flexList.Add("QB");
                }
                foreach (DraftRankedPlayerViewModel drp in DraftRoomVM.DraftRankedPlayers)
                {
                    if (!drp.FreeAgent) continue;
                    var rosteredInMyLeague = DraftRoomVM.RosteredPlayers.Find(p => p.PlayerID == drp.PlayerID);
                    if (rosteredInMyLeague is not null) continue;
                    // A case-insensitive substring match on the full name. For example, "mcc"
                    // matches "McCaffrey"; empty search text matches everyone.
                    if (!string.IsNullOrEmpty(PlayerSearchText))
                    {
                        if (drp.FullName.ToLower().IndexOf(PlayerSearchText.ToLower()) == -1) continue;
                    }
                    // The filter value is compared as is, while Position is lower-cased, so only a
                    // lower-case filter such as "qb" can match a single position. "all" skips the
                    // position check.
                    if (PlayerPositionFilter.Equals("flex"))
                    {
                        if (!flexList.Contains(drp.Position.Trim())) continue;
                    }
                    else if (!PlayerPositionFilter.Equals("all"))
                    {
                        if (!drp.Position.ToLower().Equals(PlayerPositionFilter)) continue;
                    }
                    if (RookiesOnly && !drp.Rookie) continue;
                    if (maxedOut.Contains(drp.Position.Trim())) continue;
                    // When the team must fill positions to reach roster minimums, only players at
                    // those positions are offered.
                    if (PositionsRequireImmediateFillingToMeetMinimumRequirements)
                    {
                        if (!doesPositionRequireDraftingToReachMin(drp.Position)) continue;
                    }
                    // In draft mode every row gets the draft icon and Queued is left as it was.
                    // Otherwise the queue icon and Queued are set from DraftQueueCollection, and
                    // QueuePlayer later reads Queued to choose between add and remove.
                    if (ShowDraftButton)
                    {
                        drp.ActionButtonImageUrl = "icon_draft.png";
                    }
                    else
                    {
                        if (DraftQueueCollection is not null && DraftQueueCollection.Any(p => p.PlayerID == drp.PlayerID))
                        {
                            drp.ActionButtonImageUrl = "icon_queue_selected.png";
                            drp.Queued = true;
                        }
                        else
                        {
                            drp.ActionButtonImageUrl = "icon_queue.png";
                            drp.Queued = false;
                        }
                    }
                    if ((maxToShow != 0 && filteredPlayers.Count < maxToShow))
                    {
                        filteredPlayers.Add(drp);
                    }
                }
                // Any sortOrder other than "asc" sorts descending.
                if (sortOrder == "asc")
                {
                    // The column name is lower-cased before matching, so "Rank" and "rank" sort
                    // the same. An unknown column leaves the list in DraftRankedPlayers order.
                    // List.Sort is not stable, so players that tie on the column may come out in
                    // any order.
                    switch (sortColumn.ToLower())
                    {
                        case "rank":
                            filteredPlayers.Sort((x, y) => x.Rank.CompareTo(y.Rank));
                            break;
                        case "adp":
                            filteredPlayers.Sort((x, y) => x.ADP.CompareTo(y.ADP));
                            break;
                        case "playername":
                            // Names compare as strings, so "A. Brown" sorts before "B. Allen" when
                            // ascending.
                            filteredPlayers.Sort((x, y) => x.FirstInitialAndLastName.CompareTo(y.FirstInitialAndLastName));
                            break;
                        case "byeweek":
                            filteredPlayers.Sort((x, y) => x.ByeWeek.CompareTo(y.ByeWeek));
                            break;
                        case "ADP":
                            filteredPlayers.Sort((x, y) => x.ADP.CompareTo(y.ADP));
                            break;
                        case "payds":
                            filteredPlayers.Sort((x, y) => x.PassingYards.CompareTo(y.PassingYards));
                            break;
                        case "patds":
                            filteredPlayers.Sort((x, y) => x.PassingTDs.CompareTo(y.PassingTDs));
                            break;
                        case "paint":
                            filteredPlayers.Sort((x, y) => x.PassesIntercepted.CompareTo(y.PassesIntercepted));
                            break;
                        case "ruyds":
                            filteredPlayers.Sort((x, y) => x.RushingYards.CompareTo(y.RushingYards));
                            break;
                        case "rutds":
                            filteredPlayers.Sort((x, y) => x.RushingTDs.CompareTo(y.RushingTDs));
                            break;
                        case "recpt":
                            filteredPlayers.Sort((x, y) => x.Receptions.CompareTo(y.Receptions));
                            break;
                        case "recyds":
                            filteredPlayers.Sort((x, y) => x.ReceivingYards.CompareTo(y.ReceivingYards));
                            break;
                        case "rectds":
                            filteredPlayers.Sort((x, y) => x.ReceivingTDs.CompareTo(y.ReceivingTDs));
                            break;
                        case "projfp":
                            filteredPlayers.Sort((x, y) => x.ProjectedFP.CompareTo(y.ProjectedFP));
                            break;
                    }
                }
                else
                {
                    // Descending order comes from swapping x and y in each comparison. For
                    // example, ProjectedFP values 12, 20 and 15 come out as 20, 15, 12.
                    switch (sortColumn.ToLower())
                    {
                        case "rank":
                            filteredPlayers.Sort((x, y) => y.Rank.CompareTo(x.Rank));
                            break;
                        case "adp":
                            filteredPlayers.Sort((x, y) => y.ADP.CompareTo(x.ADP));
                            break;
                        case "playername":
                            filteredPlayers.Sort((x, y) => y.FirstInitialAndLastName.CompareTo(x.FirstInitialAndLastName));
                            break;
                        case "byeweek":
                            filteredPlayers.Sort((x, y) => y.ByeWeek.CompareTo(x.ByeWeek));
                            break;
                        case "ADP":
                            filteredPlayers.Sort((x, y) => y.ADP.CompareTo(x.ADP));
                            break;
                        case "payds":
                            filteredPlayers.Sort((x, y) => y.PassingYards.CompareTo(x.PassingYards));
                            break;
                        case "patds":
                            filteredPlayers.Sort((x, y) => y.PassingTDs.CompareTo(x.PassingTDs));
                            break;
                        case "paint":
                            filteredPlayers.Sort((x, y) => y.PassesIntercepted.CompareTo(x.PassesIntercepted));
                            break;
                        case "ruyds":
                            filteredPlayers.Sort((x, y) => y.RushingYards.CompareTo(x.RushingYards));
                            break;
                        case "rutds":
                            filteredPlayers.Sort((x, y) => y.RushingTDs.CompareTo(x.RushingTDs));
                            break;
                        case "recpt":
                            filteredPlayers.Sort((x, y) => y.Receptions.CompareTo(x.Receptions));
                            break;
                        case "recyds":
                            filteredPlayers.Sort((x, y) => y.ReceivingYards.CompareTo(x.ReceivingYards));
                            break;
                        case "rectds":
                            filteredPlayers.Sort((x, y) => y.ReceivingTDs.CompareTo(x.ReceivingTDs));
                            break;
                        case "projfp":
                            filteredPlayers.Sort((x, y) => y.ProjectedFP.CompareTo(x.ProjectedFP));
                            break;
                    }
                }
                // Replaces the bound collection's contents in one call rather than clearing and
                // adding players one at a time.
                FilteredPlayerPoolCollection.ReplaceRange(filteredPlayers);
            });

        #region Commands

        /// <summary>
        /// The single action button on each available-player row drafts in draft mode and toggles
        /// the queue otherwise. A player no longer in DraftRankedPlayers is ignored.
        /// </summary>
        [CommunityToolkit.Mvvm.Input.RelayCommand]
        async Task AvailablePlayerAction(DraftRankedPlayerViewModel player)
        {
            //  One is taking manual draft action and the other is handling queuing of players
            if (player is null) return;
            try
            {
                var target = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
                if (target is null) return;
                if (ShowDraftButton) await DraftPlayer(player);
                else await QueuePlayer(player);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Asks for confirmation on the first window's page and sends the pick only on "Yes". The
        /// pool is then rebuilt from the data held locally at that moment.
        /// </summary>
        async Task DraftPlayer(DraftRankedPlayerViewModel player)
        {
            if (player is null) return;
            var target = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
            if (target is null) return;
            string msg = $"Are you sure you want to draft {target.FullName} ({target.Position})?\nThis action cannot be undone.";
            if (await Application.Current.Windows[0].Page.DisplayAlert($"Draft Player", msg, "Yes", "Cancel"))
            {
                DraftQueuePlayerInputModel input = new DraftQueuePlayerInputModel();
                input.LeagueID = DraftRoomVM.LeagueID;
                input.TeamID = SiteSettings.TeamID;
                input.PlayerID = player.PlayerID;
                await calmedorWebService.DraftPlayer(input);
                getFilteredPlayerPool();
            }
        }

        /// <summary>
        /// Navigates with a query string. For example, league 7 and player 42 give
        /// "playercardpage?SourcePageID=1&amp;LeagueID=7&amp;PlayerID=42". The league comes from
        /// SiteSettings, not from DraftRoomVM.
        /// </summary>
        [RelayCommand]
        async Task ShowPlayerCard(DraftRankedPlayerViewModel player)
        {
            if (player is null) return; //  shouldn't happen
            var target = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
            if (target is null) return; //  shouldn't happen

            string uri = string.Format("{0}?SourcePageID=1&LeagueID={1}&PlayerID={2}",
            "playercardpage",
            SiteSettings.LeagueID,
            player.PlayerID);
            await Shell.Current.GoToAsync(uri);
        }

        /// <summary>
        /// Toggles a player's stats section. Opening one closes every other, so at most one section
        /// is open; closing leaves all closed. The pool is rebuilt so the rows show the change.
        /// </summary>
        [CommunityToolkit.Mvvm.Input.RelayCommand]
        async Task ShowPlayerStatsSection(DraftRankedPlayerViewModel player)
        {
            if (player is null) return;
            try
            {
                var drp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
                if (drp is null) return;
                if (drp.ShowPlayerStatsSection)
                {
                    drp.ShowPlayerStatsSection = false;
                }
                else
                {
                    foreach (DraftRankedPlayerViewModel p in DraftRoomVM.DraftRankedPlayers)
                    {
                        p.ShowPlayerStatsSection = (p.PlayerID == drp.PlayerID) ? true : false; ;
                    }
                }
                getFilteredPlayerPool();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Sets the column and order, then rebuilds the pool. Stat columns and ADP start
        /// descending, and all others start ascending. Choosing the current column again flips the
        /// order.
        /// </summary>
        [CommunityToolkit.Mvvm.Input.RelayCommand]
        async Task SortByColumn(string newSortColumn)
        {
            string newSortOrder = "asc";
            
            // The combined rank/ADP header sorts by whichever column is showing: ADP when
            // rankADPColumnMode is 1, Rank otherwise.
            if (newSortColumn.ToLower() == "rankadp")
            {
                newSortColumn = (rankADPColumnMode == 1) ? "ADP" : "Rank";
            }
            switch (newSortColumn.ToLower())
            {
                case "projfp":
                case "recyds":
                case "rectds":
                case "adp":
                case "payds":
                case "ruyds":
                case "patds":
                case "rutds":
                case "paint":
                case "recpt":
                    newSortOrder = "desc";
                    break;
            }
            // The comparison is case-sensitive, so "adp" after "ADP" counts as a new column and
            // resets the order instead of flipping it. For example, on "Rank" ascending, tapping
            // "projfp" gives descending, and tapping it again gives ascending.
            if (newSortColumn == sortColumn)
            {
                if (sortOrder == "asc")
                {
                    sortOrder = "desc";
                }
                else
                {
                    sortOrder = "asc";
                }
            }
            else
            {
                sortOrder = newSortOrder;
            }
            sortColumn = newSortColumn;
            getFilteredPlayerPool();
        }

        [CommunityToolkit.Mvvm.Input.RelayCommand]
        async Task SwitchBetweenRankAndADPColumn()
        {
            // Mode 1 means the ADP column is showing. Each switch flips the mode, sets the button
            // label to the other choice, and resets the sort to the newly shown column ascending.
            if (rankADPColumnMode == 1)
            {
                //  switching to rank col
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
                //  switching to ADP col
                rankADPColumnMode = 1;
                SwitchBetweenRankAndADPButtonLabel = "Rank";
                RankADPColumnHeader = "ADP";
                sortColumn = "ADP";
                sortOrder = "asc";
                ShowADPColumnForAvailablePlayers = true;
                ShowRankColumnForAvailablePlayers = false;
            }
            getFilteredPlayerPool();
        }

        /// <summary>
        /// Fetches the team's queue from the server and redraws it before switching the menu bar to
        /// the queue tab. Only the queue grid is left visible, and only the queue icon and label
        /// are styled active.
        /// </summary>
        [CommunityToolkit.Mvvm.Input.RelayCommand]
        async Task ShowQueue()
        {
            //  Get team draft queue
            DraftRoomInputModel input = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
            teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(input);
            updateUIForTeamDraftQueue();

            //  Update MenuBar
            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = true;
            PicksGridIsVisible = false;
            BoardGridIsVisible = false;
            ChatGridIsVisible = false;
            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_active.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");
            PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PlayerViewMode = 2;
        }

        /// <summary>
        /// True when the user can draft now. The setter switches the on-clock grid style on the
        /// main thread. It then rebuilds both lists so each row shows draft or queue controls to
        /// match, even when the value did not change.
        /// </summary>
        public bool ShowDraftButton
        {
            get => showDraftButton;
            set
            {
                SetProperty(ref showDraftButton, value);
                if (value)
                {
                    // Skipped while there is no Application, since the style is read from its
                    // resources.
                    if (Application.Current is not null)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        { UserOnClockStyle = (Style)Application.Current.Resources["DraftRoomOnClockGrid"]; });
                    }
                }
                else
                {
                    if (Application.Current is not null)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        { UserOnClockStyle = (Style)Application.Current.Resources["DraftRoomOffClockGrid"]; });
                    }
                }
                updateDraftButtonState(value);
            }
        }

        /// <summary>
        /// Adds a player to the queue or removes him, depending on Queued as last set by
        /// getFilteredPlayerPool. It then fetches the queue again. The queue is redrawn before the
        /// pool is rebuilt, because the rebuild reads DraftQueueCollection to set each player's
        /// queue icon.
        /// </summary>
        async Task QueuePlayer(DraftRankedPlayerViewModel player)
        {
            if (player is null) return;
            try
            {
                var target = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
                if (target is null) return;
                DraftQueuePlayerInputModel input = new DraftQueuePlayerInputModel();
                input.LeagueID = DraftRoomVM.LeagueID;
                input.TeamID = SiteSettings.TeamID;
                input.PlayerID = player.PlayerID;
                if (target.Queued)
                {
                    await calmedorWebService.RemovePlayerFromDraftQueue(input);
                }
                else
                {
                    await calmedorWebService.AddPlayerToDraftQueue(input);
                }
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID));
                updateUIForTeamDraftQueue();
                getFilteredPlayerPool();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Rebuilds the pool and the queue so that their buttons follow ShowDraftButton.
        /// </summary>
        private void updateDraftButtonState(bool show)
        {
            getFilteredPlayerPool();
            updateUIForTeamDraftQueue();
        }

        /// <summary>
        /// Handles reordering the queue by dragging. Start and Dragging set
        /// queueDraggingInProgress, which stops updateUIForTeamDraftQueue from redrawing the list
        /// mid-drag. Drop clears the flag before any checks, so an ignored drop still re-enables
        /// redraws.
        /// </summary>
        [CommunityToolkit.Mvvm.Input.RelayCommand]
        public async void QueueDragging(ItemDraggingEventArgs e)
        {
            if (queueRedrawInProgress) return;
            try
            {
                switch (e.Action)
                {
                    case DragAction.Start:
                        queueDraggingInProgress = true;
                        break;
                    case DragAction.Dragging:
                        queueDraggingInProgress = true;
                        break;
                    case DragAction.Drop:
                        queueDraggingInProgress = false;
                        // Indices must fall inside teamDraftQueue. That list holds the same
                        // filtered players as the visible queue, so the list's indices map to it
                        // directly.
                        int count = teamDraftQueue.Count() - 1;
                        if ((e.OldIndex < 0) || (e.OldIndex > count) || (e.NewIndex < 0) || (e.NewIndex > count))
                        {
                            return;
                        }
                        if (e.OldIndex == e.NewIndex)
                        {
                            return;
                        }

                        // The server swaps the two players rather than inserting one. For example,
                        // dragging from index 0 to index 3 exchanges the players at 0 and 3 and
                        // leaves 1 and 2 in place.
                        var movingPlayer = teamDraftQueue.ElementAt(e.OldIndex);
                        var replacedPlayer = teamDraftQueue.ElementAt(e.NewIndex);
                        SwapQueuedPlayersInputModel input = new SwapQueuedPlayersInputModel();
                        input.LeagueID = DraftRoomVM.LeagueID;
                        input.TeamID = SiteSettings.TeamID;
                        input.MovingPlayerID = movingPlayer.PlayerID;
                        input.ReplacedPlayerID = replacedPlayer.PlayerID;
                        await calmedorWebService.SwapPlayersInDraftQueue(input);
                        teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID));

                        updateUIForTeamDraftQueue();
                        break;
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Drafts straight from a queue row after confirmation. The player must still be in
        /// DraftQueueCollection. Afterwards the queue is fetched again and redrawn.
        /// </summary>
        [CommunityToolkit.Mvvm.Input.RelayCommand]
        async Task DraftPlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (player is null) return;
            var target = DraftQueueCollection.FirstOrDefault(p => p.PlayerID == player.PlayerID);
            if (target is null) return;
            string msg = $"Are you sure you want to draft {target.FullName} ({target.Position})?\nThis action cannot be undone.";
            if (await Application.Current.Windows[0].Page.DisplayAlert($"Draft Player", msg, "Yes", "Cancel"))
            {
                DraftQueuePlayerInputModel input = new DraftQueuePlayerInputModel();
                input.LeagueID = DraftRoomVM.LeagueID;
                input.TeamID = SiteSettings.TeamID;
                input.PlayerID = player.PlayerID;
                await calmedorWebService.DraftPlayer(input);
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID));
                updateUIForTeamDraftQueue();
            }
        }

        /// <summary>
        /// Removes the player on the server, fetches the queue, and redraws it. The pool is rebuilt
        /// last so that the player's queue icon reflects the new DraftQueueCollection.
        /// </summary>
        [CommunityToolkit.Mvvm.Input.RelayCommand]
        async Task RemovePlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (player is null) return;
            try
            {
                var target = DraftQueueCollection.FirstOrDefault(p => p.PlayerID == player.PlayerID);
                if (target is null) return;
                DraftQueuePlayerInputModel input = new DraftQueuePlayerInputModel();
                input.LeagueID = DraftRoomVM.LeagueID;
                input.TeamID = SiteSettings.TeamID;
                input.PlayerID = player.PlayerID;
                await calmedorWebService.RemovePlayerFromDraftQueue(input);
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID));
                updateUIForTeamDraftQueue();
                getFilteredPlayerPool();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Filters the fetched queue by the same roster-max and minimum rules as the pool. It
        /// copies ADP and projected points from the ranked players and sets each row's buttons. A
        /// redraw is skipped while a drag or another redraw is under way.
        /// </summary>
        private void updateUIForTeamDraftQueue()
        {
            if (queueDraggingInProgress || queueRedrawInProgress) return;
            try
            {
                queueRedrawInProgress = true;
                List<QueuedPlayerForMobile> filteredPlayers = new List<QueuedPlayerForMobile>();
                List<string> maxedOut = getPositionsWhereTeamHasReachedRosterMax();
                foreach (QueuedPlayerForMobile qp in teamDraftQueue)
                {
                    if (maxedOut.Contains(qp.Position.Trim())) continue;
                    if (PositionsRequireImmediateFillingToMeetMinimumRequirements)
                    {
                        if (!doesPositionRequireDraftingToReachMin(qp.Position.Trim())) continue;
                    }
                    filteredPlayers.Add(qp);
                }
                // Up is hidden on the first row and Down on the last. For example, with three
                // rows, row 0 has no Up and row 2 has no Down; a single row has neither.
                int i = 0;
                int count = filteredPlayers.Count() - 1;
                foreach (QueuedPlayerForMobile qp in filteredPlayers)
                {
                    var rPlayer = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == qp.PlayerID);
                    if (rPlayer is not null)
                    {
                        qp.ADP = rPlayer.ADP;
                        qp.ProjectedFantasyPoints = rPlayer.ProjectedFP;
                    }
                    // Draft mode shows a Draft button on each row; otherwise each row shows
                    // Remove.
                    qp.ShowDraftButton = ShowDraftButton;
                    qp.ShowRemoveButton = !ShowDraftButton;
                    qp.ShowUpButton = (i == 0) ? false : true;
                    qp.ShowDownButton = (i == count) ? false : true;
                    i++;
                }
                // The filtered list replaces teamDraftQueue, so later drag indices and counts
                // refer to exactly what is displayed.
                teamDraftQueue = filteredPlayers;
                // The bound collection is changed on the main thread. queueRedrawInProgress is
                // reset in finally as soon as this is posted.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    DraftQueueCollection.ReplaceRange(teamDraftQueue);
                });
            }
            catch (Exception ex) { }
            finally { queueRedrawInProgress = false; }
        }
        #endregion
    }
}
