/*
 * Builds the draft room's available-player list and the team's draft queue, and handles the
 * commands that draft, queue, sort and inspect players. getFilteredPlayerPool rebuilds
 * FilteredPlayerPoolCollection from DraftRoomVM.DraftRankedPlayers. It applies the search text,
 * the position and rookie filters, the roster limits and the current sortColumn/sortOrder, and
 * several commands call it again after they change state. Queue changes are sent to
 * calmedorWebService, and the queue is then fetched back into teamDraftQueue and passed through
 * updateUIForTeamDraftQueue, which filters it into DraftQueueCollection. ShowDraftButton decides
 * whether a row action drafts at once or toggles queue membership, and the queueDraggingInProgress
 * and queueRedrawInProgress flags keep drag events and queue redraws from overlapping.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.ListView;
using Newtonsoft.Json.Linq;
using Microsoft.Maui.ApplicationModel;
using Syncfusion.Licensing;
using Humanizer;


namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(LeagueID), nameof(LeagueID))]

    public partial class DraftRoomAdminModePageViewModel : BaseViewModel
    {
        /// <summary>
        /// The whole rebuild is posted with BeginInvokeOnMainThread rather than run inline. Callers
        /// therefore return before the list changes, and the final ReplaceRange touches the bound
        /// collection on the UI thread.
        /// </summary>
        private void getFilteredPlayerPool()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Caps the list at 1000 players, and a value of 0 would turn the cap off. The cap
                // is applied while scanning, before sorting, so when more players match, the
                // players kept are the first 1000 in DraftRankedPlayers order, not the top 1000 of
                // the chosen sort.
                int maxResults = 1000;
            
                List<DraftRankedPlayerViewModel> filteredPlayerPool = new List<DraftRankedPlayerViewModel>();
                // This list is computed once per rebuild and hides every player at a position
                // where the team already holds the roster maximum.
                List<string> positionsMaxedOut = getPositionsWhereTeamHasReachedRosterMax();

                // These are the positions accepted by the "flex" filter, and QB joins them only in
                // a superflex league.
                List<string> validPositions = new List<string> { "RB", "WR", "TE" };
                if (DraftRoomVM.SuperflexLeague)
                {
                    validPositions.Add("QB");
                }

                foreach (DraftRankedPlayerViewModel drp in DraftRoomVM.DraftRankedPlayers)
                {
                    // A player is a candidate only if flagged as a free agent and absent from
                    // RosteredPlayers, so a player who appears in the rostered list drops out even
                    // if FreeAgent is still set.
                    if (drp.FreeAgent && DraftRoomVM.RosteredPlayers.Find(p => p.PlayerID == drp.PlayerID) == null)
                    {
                        // Case-insensitive substring match on the full name, where a null or empty
                        // search text matches everyone. For example, "son" matches any full name
                        // containing "son" or "SON".
                        if (string.IsNullOrEmpty(PlayerSearchText) || drp.FullName.ToLower().IndexOf(PlayerSearchText.ToLower()) != -1)
                        {

                            // PlayerPositionFilter is compared with lowercase keys and with the
                            // lowercased position. It must therefore hold a lowercase value such
                            // as "all", "flex" or "wr" for a player to pass.
                            if (PlayerPositionFilter.Equals("flex"))
                            {
                                if (!validPositions.Contains(drp.Position.Trim()))
                                {
                                    continue;
                                }
                            }
                            else if ((PlayerPositionFilter.Equals("all") == false) && (!drp.Position.ToLower().Equals(PlayerPositionFilter)))
                            {
                                continue;
                            }

                            // When RookiesOnly is off every player passes this check, and when it
                            // is on only players flagged Rookie pass.
                            if (!RookiesOnly || drp.Rookie)
                            {
                                if (!positionsMaxedOut.Contains(drp.Position.Trim()))
                                {
                                    // When the league enforces minimums, only positions that still
                                    // need a pick to reach their minimum are shown.
                                    if (!PositionsRequireImmediateFillingToMeetMinimumRequirements || doesPositionRequireDraftingToReachMin(drp.Position))
                                    {
                                        // While the draft button is shown, every row gets the
                                        // draft icon and Queued is left as it was. Otherwise the
                                        // icon and Queued follow whether the player is in
                                        // DraftQueueCollection, and QueuePlayer later reads Queued
                                        // to choose between adding and removing.
                                        if (ShowDraftButton == true)
                                        {
                                            drp.ActionButtonImageUrl = "icon_draft.png";
                                        }
                                        else if (DraftQueueCollection != null && DraftQueueCollection.Any(p => p.PlayerID == drp.PlayerID))
                                        {
                                            drp.ActionButtonImageUrl = "icon_queue_selected.png"; 
                                            drp.Queued = true;
                                        }
                                        else
                                        {
                                            drp.ActionButtonImageUrl = "icon_queue.png";
                                            drp.Queued = false;
                                        }

                                        if (maxResults == 0 || filteredPlayerPool.Count < maxResults)
                                        {
                                            filteredPlayerPool.Add(drp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
        
                // Any sortOrder other than "asc" sorts descending. The column name is lowercased
                // first, so only lowercase keys can match, and an unlisted column leaves the list
                // in DraftRankedPlayers order. List.Sort is not stable, so players with equal
                // values may come out in any order.
                if (sortOrder == "asc")
                {
                    switch (sortColumn.ToLower())
                    {
                        case "rank":
                            filteredPlayerPool.Sort((x, y) => x.Rank.CompareTo(y.Rank));
                            break;
                        case "adp":
                            filteredPlayerPool.Sort((x, y) => x.ADP.CompareTo(y.ADP));
                            break;
                        case "playername":
                            filteredPlayerPool.Sort((x, y) => x.FirstInitialAndLastName.CompareTo(y.FirstInitialAndLastName));
                            break;
                        case "byeweek":
                            filteredPlayerPool.Sort((x, y) => x.ByeWeek.CompareTo(y.ByeWeek));
                            break;
                        case "ADP":
                            filteredPlayerPool.Sort((x, y) => x.ADP.CompareTo(y.ADP));
                            break;
                        case "payds":
                            filteredPlayerPool.Sort((x, y) => x.PassingYards.CompareTo(y.PassingYards));
                            break;
                        case "patds":
                            filteredPlayerPool.Sort((x, y) => x.PassingTDs.CompareTo(y.PassingTDs));
                            break;
                        case "paint":
                            filteredPlayerPool.Sort((x, y) => x.PassesIntercepted.CompareTo(y.PassesIntercepted));
                            break;
                        case "ruyds":
                            filteredPlayerPool.Sort((x, y) => x.RushingYards.CompareTo(y.RushingYards));
                            break;

                        case "rutds":
                            filteredPlayerPool.Sort((x, y) => x.RushingTDs.CompareTo(y.RushingTDs));
                            break;

                        case "recpt":
                            filteredPlayerPool.Sort((x, y) => x.Receptions.CompareTo(y.Receptions));
                            break;
                        case "recyds":
                            filteredPlayerPool.Sort((x, y) => x.ReceivingYards.CompareTo(y.ReceivingYards));
                            break;
                        case "rectds":
                            filteredPlayerPool.Sort((x, y) => x.ReceivingTDs.CompareTo(y.ReceivingTDs));
                            break;
                        case "projfp":
                            filteredPlayerPool.Sort((x, y) => x.ProjectedFP.CompareTo(y.ProjectedFP));
                            break;
                    }
                }
                else
                {
                    // These are the same columns with the comparison reversed, y against x, to
                    // give descending order.
                    switch (sortColumn.ToLower())
                    {
                        case "rank":
                            filteredPlayerPool.Sort((x, y) => y.Rank.CompareTo(x.Rank));
                            break;
                        case "adp":
                            filteredPlayerPool.Sort((x, y) => y.ADP.CompareTo(x.ADP));
                            break;
                        case "playername":
                            filteredPlayerPool.Sort((x, y) => y.FirstInitialAndLastName.CompareTo(x.FirstInitialAndLastName));
                            break;
                        case "byeweek":
                            filteredPlayerPool.Sort((x, y) => y.ByeWeek.CompareTo(x.ByeWeek));
                            break;
                        case "ADP":
                            filteredPlayerPool.Sort((x, y) => y.ADP.CompareTo(x.ADP));
                            break;
                        case "payds":
                            filteredPlayerPool.Sort((x, y) => y.PassingYards.CompareTo(x.PassingYards));
                            break;
                        case "patds":
                            filteredPlayerPool.Sort((x, y) => y.PassingTDs.CompareTo(x.PassingTDs));
                            break;
                        case "paint":
                            filteredPlayerPool.Sort((x, y) => y.PassesIntercepted.CompareTo(x.PassesIntercepted));
                            break;
                        case "ruyds":
                            filteredPlayerPool.Sort((x, y) => y.RushingYards.CompareTo(x.RushingYards));
                            break;

                        case "rutds":
                            filteredPlayerPool.Sort((x, y) => y.RushingTDs.CompareTo(x.RushingTDs));
                            break;

                        case "recpt":
                            filteredPlayerPool.Sort((x, y) => y.Receptions.CompareTo(x.Receptions));
                            break;

                        case "recyds":
                            filteredPlayerPool.Sort((x, y) => y.ReceivingYards.CompareTo(x.ReceivingYards));
                            break;
                        case "rectds":
                            filteredPlayerPool.Sort((x, y) => y.ReceivingTDs.CompareTo(x.ReceivingTDs));
                            break;
                        case "projfp":
                            filteredPlayerPool.Sort((x, y) => y.ProjectedFP.CompareTo(x.ProjectedFP));
                            break;
                    }
                }
        
                // Replaces the bound list's contents in a single operation rather than item by
                // item.
                FilteredPlayerPoolCollection.ReplaceRange(filteredPlayerPool);
            });
        }

        /// <summary>
        /// Row action for the available-players list: it drafts the player when ShowDraftButton is
        /// true and otherwise toggles the player in the team queue. A player no longer in
        /// DraftRankedPlayers is ignored. Any exception from either path, including from the web
        /// service or the dialog, is caught here and dropped.
        /// </summary>
        [RelayCommand]
        async Task AvailablePlayerAction(DraftRankedPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }


            try
            {
                DraftRankedPlayerViewModel drp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
                
                if (drp == null)
                {
                    return;
                }


                if (ShowDraftButton == true)
                {
                    await DraftPlayer(player);
                }
                else
                {
                    await QueuePlayer(player);
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Asks for confirmation, then drafts for DraftStateInfo.OnClockTeamID, the team currently
        /// on the clock, not for SiteSettings.TeamID as the queue methods do. The pool is rebuilt
        /// afterwards, and on Cancel nothing changes. This method has no catch of its own, so
        /// failures reach AvailablePlayerAction.
        /// </summary>
        private async Task DraftPlayer(DraftRankedPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }

            DraftRankedPlayerViewModel drp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
            
            if (drp == null)
            {
                return;
            }

            string message = "Are you sure you want to draft " + drp.FullName + " (" + drp.Position + ")?\n" +
                             "This action cannot be undone.";
            // The dialog is shown on the first window's page and returns true only for "Yes".
            if (await Application.Current.Windows[0].Page.DisplayAlert("Draft Player", message, "Yes", "Cancel"))
            {
                DraftQueuePlayerInputModel inputModel = new DraftQueuePlayerInputModel();
                inputModel.LeagueID = DraftRoomVM.LeagueID;
                inputModel.TeamID = DraftRoomVM.DraftStateInfo.OnClockTeamID;
                inputModel.PlayerID = player.PlayerID;

                await calmedorWebService.DraftPlayer(inputModel);
                getFilteredPlayerPool();
            }
        }

        [RelayCommand]
        async Task ShowPlayerCard(DraftRankedPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }

            DraftRankedPlayerViewModel drp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
            
            if (drp == null)
            {
                return;
            }

            // Shell route with the player and league as query parameters. It takes the league from
            // SiteSettings.LeagueID, while the draft calls use DraftRoomVM.LeagueID.
            string path = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
            await AppShell.Current.GoToAsync(path);
        }
        
        [RelayCommand]
        async Task ShowPlayerStatsSection(DraftRankedPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }

            try
            {
                DraftRankedPlayerViewModel drp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
                
                if (drp == null)
                {
                    return;
                }

                // At most one stats section stays open. Tapping an open player closes it, and
                // tapping a closed one opens it while closing all others. The pool is then rebuilt
                // so the list redraws with the new flags.
                if (drp.ShowPlayerStatsSection == true)
                {
                    drp.ShowPlayerStatsSection = false;
                }
                else
                {
                    foreach (DraftRankedPlayerViewModel otherDrp in DraftRoomVM.DraftRankedPlayers)
                    {
                        if (otherDrp.PlayerID == drp.PlayerID)
                        {
                            otherDrp.ShowPlayerStatsSection = true;
                        }
                        else
                        {
                            otherDrp.ShowPlayerStatsSection = false;
                        }
                    }
                }

                getFilteredPlayerPool();
            }
            catch (Exception ex)
            {
                return;
            }
        }



        [RelayCommand]
        async Task SortByColumn(string newSortColumn)
        {
            // Rank, player name and bye week sort ascending on the first click. ADP and the
            // counting-stat columns start descending, so the largest values come first.
            string defaultSortOrder = "asc";
        
            // "rankadp" is the shared Rank/ADP column, and it resolves to whichever column
            // rankADPColumnMode currently shows: 1 means ADP, anything else means Rank.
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
                    defaultSortOrder = "desc";
                    break;
            }
        
            // if we're sorting on the same column...
            if (newSortColumn == sortColumn)
            {
                // ...flip the sort order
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
                // otherwise, we're going to sort on a different column, so set it to the default
                sortOrder = defaultSortOrder;
            }
        
            // For example, clicking "payds" while sorted by Rank sets "desc", and clicking "payds"
            // again flips it to "asc". The equality check is case-sensitive, so "PAYDS" after
            // "payds" counts as a new column and resets to the default. Storing sortColumn only
            // after the comparison is what lets the next click detect a repeat.
            sortColumn = newSortColumn;
        
            getFilteredPlayerPool();
        }

        [RelayCommand]
        async Task SwitchBetweenRankAndADPColumn()
        {
            // Mode 1 shows the ADP column and mode 2 the Rank column. Each switch shows the other
            // column, labels the button with the column it would switch back to, and resets
            // sorting to the shown column ascending before rebuilding.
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

            getFilteredPlayerPool();
        }

        [RelayCommand]
        async Task ShowQueue()
        {
            // Fetches the queue from the server before switching views, so the queue tab reflects
            // the server's current queue rather than the last local copy.
            DraftRoomInputModel parms = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
            teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(parms);
            updateUIForTeamDraftQueue();

            // Shows only the queue grid and marks the queue icon and label active, with every
            // other tab inactive.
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

            PlayersMenuButtonStyle = Application.Current.Resources["DraftRoomMenuBarLabelInactive"] as Style;
            QueueMenuButtonStyle = Application.Current.Resources["DraftRoomMenuBarLabelActive"] as Style;
            PicksMenuButtonStyle = Application.Current.Resources["DraftRoomMenuBarLabelInactive"] as Style;
            BoardMenuButtonStyle = Application.Current.Resources["DraftRoomMenuBarLabelInactive"] as Style;
            ChatMenuButtonStyle = Application.Current.Resources["DraftRoomMenuBarLabelInactive"] as Style;

            PlayerViewMode = 2;
        }

        /// <summary>
        /// Setting this changes the on-clock style, rebuilds the player pool and redraws the queue
        /// on every assignment. This happens even when the value is unchanged, because the result
        /// of SetProperty is not checked. The style lookup is skipped when there is no Application,
        /// and otherwise it is posted to the main thread.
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
                            UserOnClockStyle = Application.Current.Resources["DraftRoomOnClockGrid"] as Microsoft.Maui.Controls.Style;
                        });
                    }
                }
                else
                {
                    if (Application.Current != null)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            UserOnClockStyle = Application.Current.Resources["DraftRoomOffClockGrid"] as Microsoft.Maui.Controls.Style;
                        });
                    }
                }

                updateDraftButtonState(value);
            }
        }
        
        /// <summary>
        /// Adds the player to the team queue when drp.Queued is false and otherwise removes them.
        /// Queued comes from the last pool rebuild made while the draft button was hidden.
        /// Afterwards the queue is refetched and redrawn and the pool rebuilt, so the row's queue
        /// icon matches the server.
        /// </summary>
        private async Task QueuePlayer(DraftRankedPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }


            try
            {
                DraftRankedPlayerViewModel drp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
                
                if (drp == null)
                {
                    return;
                }

                DraftQueuePlayerInputModel inputModel = new DraftQueuePlayerInputModel();
                inputModel.LeagueID = DraftRoomVM.LeagueID;
                inputModel.TeamID = SiteSettings.TeamID;
                inputModel.PlayerID = player.PlayerID;

                if (drp.Queued)
                {
                    await calmedorWebService.RemovePlayerFromDraftQueue(inputModel);
                }
                else
                {
                    await calmedorWebService.AddPlayerToDraftQueue(inputModel);
                }

                DraftRoomInputModel parms = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(parms);
                updateUIForTeamDraftQueue();
                
                getFilteredPlayerPool();
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Both lists are rebuilt from the current ShowDraftButton value, so row icons and the
        /// queue's draft/remove buttons follow the new mode.
        /// </summary>
        private void updateDraftButtonState(bool show)
        {
            getFilteredPlayerPool();
            updateUIForTeamDraftQueue();
        }
        
        /// <summary>
        /// Handles drag events from the queue list view, and events that arrive during a redraw are
        /// ignored. Start and Dragging set queueDraggingInProgress, which makes
        /// updateUIForTeamDraftQueue skip redraws mid-drag. Drop clears the flag first, so the
        /// redraw after the swap is not skipped. As an async void method it cannot be awaited, and
        /// its errors are swallowed by the catch.
        /// </summary>
        [RelayCommand]
        public async void QueueDragging(ItemDraggingEventArgs e)
        {
            if (queueRedrawInProgress)
            {
                return;
            }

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

                        // The list view's indices map onto teamDraftQueue because
                        // updateUIForTeamDraftQueue stores the same filtered list it displays. An
                        // index outside 0..Count-1, or a drop onto the same spot, ends without a
                        // server call. Example: with three queued players, dropping from 0 to 2
                        // passes, since maxDraftQueueIndex is 2, and asks the server to swap the
                        // first and third players.
                        int maxDraftQueueIndex = teamDraftQueue.Count() - 1;
                        
                        if (e.OldIndex < 0 || e.OldIndex > maxDraftQueueIndex || e.NewIndex < 0 || e.NewIndex > maxDraftQueueIndex)
                        {
                            return;
                        }
                        
                        if (e.OldIndex == e.NewIndex)
                        {
                            return;
                        }
                        
                        QueuedPlayerForMobile movingPlayer = teamDraftQueue.ElementAt(e.OldIndex);
                        QueuedPlayerForMobile replacedPlayer = teamDraftQueue.ElementAt(e.NewIndex);
                        
                        SwapQueuedPlayersInputModel inputModel = new SwapQueuedPlayersInputModel();
                        inputModel.LeagueID = DraftRoomVM.LeagueID;
                        inputModel.TeamID = SiteSettings.TeamID;
                        inputModel.MovingPlayerID = movingPlayer.PlayerID;
                        inputModel.ReplacedPlayerID = replacedPlayer.PlayerID;

                        // The server performs the swap, and the queue is then reread rather than
                        // reordered locally.
                        await calmedorWebService.SwapPlayersInDraftQueue(inputModel);

                        DraftRoomInputModel parms = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
                        teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(parms);
                        updateUIForTeamDraftQueue();
                        break;
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Drafts a queued player for SiteSettings.TeamID after confirmation, then refetches and
        /// redraws the queue. Unlike RemovePlayerFromQueue, it does not rebuild the player pool and
        /// has no catch, so exceptions propagate out of the command.
        /// </summary>
        [RelayCommand]
        private async Task DraftPlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (player == null)
            {
                return;
            }

            QueuedPlayerForMobile qp = DraftQueueCollection.FirstOrDefault(p => p.PlayerID == player.PlayerID);

            if (qp == null)
            {
                return;
            }

            string message = "Are you sure you want to draft " + qp.FullName + " (" + qp.Position + ")?\n" +
                             "This action cannot be undone.";
            if (await Application.Current.Windows[0].Page.DisplayAlert("Draft Player", message, "Yes", "Cancel"))
            {
                DraftQueuePlayerInputModel inputModel = new DraftQueuePlayerInputModel();
                inputModel.LeagueID = DraftRoomVM.LeagueID;
                inputModel.TeamID = SiteSettings.TeamID;
                inputModel.PlayerID = player.PlayerID;

                await calmedorWebService.DraftPlayer(inputModel);
                DraftRoomInputModel parms = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(parms);
                updateUIForTeamDraftQueue();
            }
        }

        /// <summary>
        /// Removes by player ID once the player is confirmed to still be in DraftQueueCollection.
        /// It then refetches and redraws the queue and rebuilds the pool so the row's queue icon
        /// resets. Exceptions are swallowed.
        /// </summary>
        [RelayCommand]
        async Task RemovePlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (player == null)
            {
                return;
            }

            try
            {
                QueuedPlayerForMobile qp = DraftQueueCollection.FirstOrDefault(p => p.PlayerID == player.PlayerID);
                
                if (qp == null)
                {
                    return;
                }

                DraftQueuePlayerInputModel inputModel = new DraftQueuePlayerInputModel();
                inputModel.LeagueID = DraftRoomVM.LeagueID;
                inputModel.TeamID = SiteSettings.TeamID;
                inputModel.PlayerID = player.PlayerID;

                await calmedorWebService.RemovePlayerFromDraftQueue(inputModel);

                DraftRoomInputModel parms = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
                teamDraftQueue = await calmedorWebService.GetTeamDraftQueue(parms);
                updateUIForTeamDraftQueue();
                
                getFilteredPlayerPool();
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Filters teamDraftQueue into the displayed queue and sets each entry's buttons. It does
        /// nothing while a drag is in progress or another redraw is running, so a queue fetched
        /// during a drag is stored but not shown until a later call. The flag is cleared in
        /// finally, even on error.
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
                
                List<QueuedPlayerForMobile> displayQueue = new List<QueuedPlayerForMobile>();

                List<string> positionsMaxedOut = getPositionsWhereTeamHasReachedRosterMax();

                foreach (QueuedPlayerForMobile qp in teamDraftQueue)
                {
                    // The same roster-maximum and minimum-requirement rules as the available list
                    // apply here, so a queued player at a full position is hidden from the queue.
                    if (!positionsMaxedOut.Contains(qp.Position.Trim()))
                    {
                        // "Position re-ordering should show only those positions where the minimum is unfilled."
                        if (!PositionsRequireImmediateFillingToMeetMinimumRequirements ||
                            doesPositionRequireDraftingToReachMin(qp.Position.Trim()))
                        {
                            displayQueue.Add(qp);
                        }
                    }
                }

                // count tracks each entry's position, so the first entry gets no up button and the
                // last gets no down button. Example: with three entries, the first shows down
                // only, the middle shows both and the last shows up only. A single entry shows
                // neither, because 0 is both the first and the last index.
                int count = 0;
                int maxIndex = displayQueue.Count() - 1;
                foreach (QueuedPlayerForMobile qp in displayQueue)
                {
                    // find the DraftRankedPlayerViewModel in the DraftRoomVM.DraftRankedPlayers list and 
                    // take their ADP and FP, because those may have been updated since the queue was loaded
                    DraftRankedPlayerViewModel drp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == qp.PlayerID);
                    if (drp != null)
                    {
                        qp.ADP = drp.ADP;
                        qp.ProjectedFantasyPoints = drp.ProjectedFP;
                    }
                    
                    // The draft and remove buttons are mutually exclusive and follow
                    // ShowDraftButton.
                    qp.ShowDraftButton = ShowDraftButton;
                    qp.ShowRemoveButton = !ShowDraftButton;
                    qp.ShowUpButton = (count == 0) ? false : true;
                    qp.ShowDownButton = (count == maxIndex) ? false : true;

                    count += 1;
                }
                
                // teamDraftQueue is overwritten with the filtered list, so hidden entries are
                // dropped locally until the next fetch, and drag indices line up with what is on
                // screen. The collection update is posted to the main thread, so
                // queueRedrawInProgress is cleared before the displayed list actually changes.
                teamDraftQueue = displayQueue;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    DraftQueueCollection.ReplaceRange(teamDraftQueue);
                });
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                queueRedrawInProgress = false;
            }
        }
    }
}
