/*
 * Filters, sorts and acts on the draft room's pool of available players. The position and rookie
 * commands change the filter state and the button styles, and a refresh follows.
 * getFilteredPlayerPool rebuilds FilteredPlayerPoolCollection from DraftRoomVM.DraftRankedPlayers
 * on the main thread. It filters by free-agent status, search text, position, rookie flag and the
 * roster maximum and minimum rules, then sorts by sortColumn and sortOrder. TeamRosterSettings,
 * loaded from the web service, feeds both roster checks. The player commands look the player up
 * again in DraftRankedPlayers before they draft, queue, open a card or toggle stats, and they stop
 * early if the player is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// View model for DraftRoomPage_PlayerOne.
    /// This page is the main draft board to view ranked available players, queue players, and draft players.
    /// The page also has tabs to view depth charts for the NFL teams and to the current status of all fantasy teams in the league.
    /// </summary>
    public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
    {
        /// <summary>
        /// Toggles the kicker filter. Tapping it while it is already active falls back to all
        /// positions through FilterByAllPositions. Otherwise it selects "pk" and gives only the K
        /// frame, label and border their active styles.
        /// </summary>
        [RelayCommand]
        private void FilterByK()
        {
            // Filter codes are lowercase because getFilteredPlayerPool compares them with
            // drp.Position.ToLower(). For example, a position of "PK" lowers to "pk" and matches.
            if (PlayerPositionFilter == "pk")
            {
                FilterByAllPositions();
                return;
            }

            // Assigning the property runs its setter, which refreshes the pool. The style
            // assignments that follow only change how the filter buttons look.
            PlayerPositionFilter = "pk";
            // Each inactive frame gets its own position style, and only the selected position gets
            // the Active variants. The same pattern repeats for labels and borders.
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// Toggles the defense filter in the same way as FilterByK. A second tap restores all
        /// positions, otherwise "df" is selected and only the DST styles become active.
        /// </summary>
        [RelayCommand]
        private void FilterByDST()
        {
            if (PlayerPositionFilter == "df")
            {
                FilterByAllPositions();
                return;
            }

            // "df" is the lowercase form of the "DF" position code, which
            // getPositionsWhereTeamHasReachedRosterMax displays as DST.
            PlayerPositionFilter = "df";
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
        }

        /// <summary>
        /// Toggles the rookie-only filter. The styles are chosen from the state before the flip: if
        /// the filter is currently on, the button goes back to its inactive look and the flag turns
        /// off.
        /// </summary>
        [RelayCommand]
        private void FilterByRookies()
        {
            if (RookiesOnly)
            {
                RookiesOnlyFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                RookiesOnlyLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                RookiesOnlyDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            }
            else
            {
                RookiesOnlyFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                RookiesOnlyLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
                RookiesOnlyDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            }

            // The flag must flip before the refresh, because getFilteredPlayerPool reads
            // RookiesOnly to decide which players pass.
            RookiesOnly = !RookiesOnly;
            getFilteredPlayerPool();
        }

        [RelayCommand]
        private void SearchPlayers()
        {
            // Sends a string message through the messenger so a registered recipient can hide the
            // keyboard, then filters by the current PlayerSearchText.
            WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");
            getFilteredPlayerPool();
        }

		/// <summary>
		/// Refreshes only when the search text becomes blank after trimming. Clearing the box
		/// therefore restores the unfiltered list at once, while typed text is not applied until
		/// SearchPlayers runs.
		/// </summary>
		[RelayCommand]
		private void SearchPlayersTextChanged()
		{
            if (PlayerSearchText.Trim() == string.Empty)
            {
				WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");
				getFilteredPlayerPool();
            }
		}

		/// <summary>
		/// Holds the active position filter code. The values set in this code are "pk", "df",
		/// "flex", "all" and lowercase position codes. The setter refreshes the pool on every
		/// assignment, even when SetProperty sees no change.
		/// </summary>
		private string PlayerPositionFilter
        {
            get => playerPositionFilter;

            set
            {
                SetProperty(ref playerPositionFilter, value);
                getFilteredPlayerPool();
            }
        }

        /// <summary>
        /// Fetches, for this league and team, the positions drafted so far and whether some
        /// positions must be filled now to meet roster minimums. Both roster checks read the stored
        /// TeamRosterSettings, so the refresh has to run after it is assigned.
        /// </summary>
        private async Task getUpcomingDraftPickRosterRequirementsViewModel()
        {
            DraftRoomInputModel draftRoomInputModel = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
            UpcomingDraftPickRosterRequirementsViewModel upcomingDraftPickRosterRequirementsViewModel = await calmedorWebService.GetUpcomingDraftPickRosterRequirementsViewModel(draftRoomInputModel);
            TeamRosterSettings = upcomingDraftPickRosterRequirementsViewModel.PositionsDrafted;

            // The pool is refreshed whether the requirement is on or off, so the list shows the
            // new state at once.
            if (upcomingDraftPickRosterRequirementsViewModel.PositionsRequireImmediateFillingToMeetsMinimumRequirements)
            {
                PositionsRequireImmediateFillingToMeetMinimumRequirements = true;
                getFilteredPlayerPool();
            }
            else
            {
                PositionsRequireImmediateFillingToMeetMinimumRequirements = false;
                getFilteredPlayerPool();
            }
        }

        /// <summary>
        /// Decides whether a position is offered while immediate filling is required. With no
        /// roster data it returns false, which removes every player at that stage. A position
        /// absent from the settings returns true. Otherwise, for example, RB with
        /// MinRequiredAtPosition 2 returns true and K with 0 returns false.
        /// </summary>
        private bool doesPositionRequireDraftingToReachMin(string positionCode)
        {
            if (TeamRosterSettings == null)
            {
                return false;
            }

            // The position code is matched exactly against trs.Position, with no trimming or case
            // change.
            TeamRosterComposition? teamRosterComposition = TeamRosterSettings.Find(trs => trs.Position == positionCode);
                
            if (teamRosterComposition == null)
            {
                return true;
            }

            return teamRosterComposition.MinRequiredAtPosition > 0;
        }

        /// <summary>
        /// Returns the trimmed position codes whose PlayersDraftedAtPosition has reached
        /// MaxAllowedAtPosition. As a side effect it sets the visibility and text of the
        /// positions-at-max message. With null settings it returns an empty list and clears the
        /// message.
        /// </summary>
        private List<string> getPositionsWhereTeamHasReachedRosterMax()
        {
            List<string> positionsWhereTeamHasReachedRosterMax = new List<string>();
            string positionNames = string.Empty;

            if (TeamRosterSettings != null)
            {
                // Uses >= rather than ==, so a position already over its maximum is still blocked.
                // For example, 2 drafted against a maximum of 2 blocks QB.
                List<TeamRosterComposition> tmpTeamRosterSettings = TeamRosterSettings.FindAll(p => p.PlayersDraftedAtPosition >= p.MaxAllowedAtPosition);

                foreach (TeamRosterComposition tmpTeamRosterSetting in tmpTeamRosterSettings)
                {
                    // Add position code to list.
                    positionsWhereTeamHasReachedRosterMax.Add(tmpTeamRosterSetting.Position.Trim());

                    // Prepare display string that shows position names instead of codes.
                    string displayPosition = tmpTeamRosterSetting.Position.Trim();
                    // Only the display text is renamed: DF shows as DST and PK shows as K. The
                    // list keeps the raw codes, because getFilteredPlayerPool compares those with
                    // trimmed player positions.
                    switch (tmpTeamRosterSetting.Position.Trim())
                    {
                        case "DF":
                            displayPosition = "DST";
                            break;

                        case "PK":
                            displayPosition = "K";
                            break;
                    }

                    // Each name is followed by a space. With QB and DF at max, the message ends in
                    // "QB DST " with a trailing space.
                    positionNames = $"{positionNames}{displayPosition} ";
                }
            }

            // This determines whether the PositionsAtMaxMessage label is visible or not. This lets the user know they cannot draft another player at that position.
            ShowPositionsAtMaxMessage = (positionsWhereTeamHasReachedRosterMax.Count > 0);

            if (positionsWhereTeamHasReachedRosterMax.Count == 0)
            {
                PositionsAtMaxMessage = string.Empty;
            }
            else
            {
                PositionsAtMaxMessage = $"You have drafted the max players in these position(s) {positionNames}";
            }

            return positionsWhereTeamHasReachedRosterMax;
        }


        /// <summary>
        /// Rebuilds the visible player list and runs it through MainThread because it updates bound
        /// properties and the bound collection. The steps are filter, stamp action icons, cap,
        /// sort, then replace the collection. It is called after filter changes, searches, roster
        /// loads, drafts and stats toggles.
        /// </summary>
        private void getFilteredPlayerPool()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Users want the ability to select the amount of records they want to see here.  For now, though, set it to reasonable amount so we can handle queuing,
                // drafting or automicatlly drafting the last player more quickly.
                int maxRecordsToQuery = 1000;


                List<DraftRankedPlayerViewModel> filteredDraftRankedPlayers = new List<DraftRankedPlayerViewModel>();
                // Calling this also refreshes the positions-at-max message, so that message stays
                // in step with every list rebuild.
                List<string> blockedPlayerPositions = getPositionsWhereTeamHasReachedRosterMax();
                List<string> flexEligiblePositions = new List<string> { "RB", "WR", "TE" };

                // In superflex leagues QB counts as flex-eligible, so the flex filter shows QB,
                // RB, WR and TE.
                if (DraftRoomVM.SuperflexLeague)
                {
                    flexEligiblePositions.Add("QB");
                }

                // Iterates in DraftRankedPlayers order, and that order decides which players fill
                // the cap below.
                foreach (DraftRankedPlayerViewModel drp in DraftRoomVM.DraftRankedPlayers)
                {
                    // Make sure RosteredPlayers doesn't contain the player.
                    if (drp.FreeAgent && DraftRoomVM.RosteredPlayers.Find(p => p.PlayerID == drp.PlayerID) == null)
                    {
                        // Case-insensitive substring match on the full name. A null or empty
                        // search lets every name through; for example "mah" matches a FullName
                        // containing "Mah".
                        if (string.IsNullOrEmpty(PlayerSearchText) || drp.FullName.ToLower().IndexOf(PlayerSearchText.ToLower()) != -1)
                        {
                            if (PlayerPositionFilter.Equals("flex"))
                            {
                                // Flex compares the trimmed, uppercase position against the
                                // eligible list.
                                if (!flexEligiblePositions.Contains(drp.Position.Trim()))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // "all" skips the position test. Any other code must equal the
                                // lowercased position.
                                if (!PlayerPositionFilter.Equals("all"))
                                {
                                    if (!drp.Position.ToLower().Equals(PlayerPositionFilter))
                                    {
                                        continue;
                                    }
                                }
                            }

                            if (!RookiesOnly || drp.Rookie)
                            {
                                // Players at positions where the team is at its roster maximum are
                                // hidden, whatever filter is active.
                                if (!blockedPlayerPositions.Contains(drp.Position.Trim()))
                                {
                                    // When minimums must be filled now, only positions that
                                    // doesPositionRequireDraftingToReachMin accepts stay in the
                                    // list.
                                    if (!PositionsRequireImmediateFillingToMeetMinimumRequirements || doesPositionRequireDraftingToReachMin(drp.Position))
                                    {
                                        // When the draft button is showing, every listed player
                                        // gets the draft icon and Queued is left unchanged.
                                        // Otherwise the queue icon and Queued reflect membership
                                        // in DraftQueueCollection.
                                        if (ShowDraftButton)
                                        {
                                            drp.ActionButtonImageUrl = "icon_draft.png";
                                        }
                                        else if (DraftQueueCollection != null && DraftQueueCollection.Any(p => p.PlayerID == drp.PlayerID))
                                        {
                                            // Update the icon to show the player has been queued.
                                            drp.ActionButtonImageUrl = "icon_queue_selected.png";
                                            drp.Queued = true;
                                        }
                                        else
                                        {
                                            drp.ActionButtonImageUrl = "icon_queue.png";
                                            drp.Queued = false;
                                        }

                                        // The cap is applied before sorting. With more than 1000
                                        // matches, the first 1000 in source order are kept, and
                                        // then only those are sorted.
                                        if (maxRecordsToQuery != 0 && filteredDraftRankedPlayers.Count < maxRecordsToQuery)
                                        {
                                            filteredDraftRankedPlayers.Add(drp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                #region Sorting
                // Any sortOrder other than "asc" sorts descending. A sortColumn that matches no
                // case leaves the list in source order. List.Sort is not stable, so players with
                // equal values may change places between refreshes.
                if (sortOrder == "asc")
                {
                    switch (sortColumn.ToLower())
                    {
                        case "rank":
                            filteredDraftRankedPlayers.Sort((x, y) => x.Rank.CompareTo(y.Rank));
                            break;

                        case "adp":
                            filteredDraftRankedPlayers.Sort((x, y) => x.ADP.CompareTo(y.ADP));
                            break;

                        case "playername":
                            filteredDraftRankedPlayers.Sort((x, y) => x.FirstInitialAndLastName.CompareTo(y.FirstInitialAndLastName));
                            break;

                        case "byeweek":
                            filteredDraftRankedPlayers.Sort((x, y) => x.ByeWeek.CompareTo(y.ByeWeek));
                            break;

                        case "payds":
                            filteredDraftRankedPlayers.Sort((x, y) => x.PassingYards.CompareTo(y.PassingYards));
                            break;

                        case "patds":
                            filteredDraftRankedPlayers.Sort((x, y) => x.PassingTDs.CompareTo(y.PassingTDs));
                            break;

                        case "paint":
                            filteredDraftRankedPlayers.Sort((x, y) => x.PassesIntercepted.CompareTo(y.PassesIntercepted));
                            break;

                        case "ruyds":
                            filteredDraftRankedPlayers.Sort((x, y) => x.RushingYards.CompareTo(y.RushingYards));
                            break;

                        case "rutds":
                            filteredDraftRankedPlayers.Sort((x, y) => x.RushingTDs.CompareTo(y.RushingTDs));
                            break;

                        case "recpt":
                            filteredDraftRankedPlayers.Sort((x, y) => x.Receptions.CompareTo(y.Receptions));
                            break;

                        case "recyds":
                            filteredDraftRankedPlayers.Sort((x, y) => x.ReceivingYards.CompareTo(y.ReceivingYards));
                            break;

                        case "rectds":
                            filteredDraftRankedPlayers.Sort((x, y) => x.ReceivingTDs.CompareTo(y.ReceivingTDs));
                            break;

                        case "projfp":
                            filteredDraftRankedPlayers.Sort((x, y) => x.ProjectedFP.CompareTo(y.ProjectedFP));
                            break;
                    }
                }
                else
                {
                    switch (sortColumn.ToLower())
                    {
                        case "rank":
                            // Descending order swaps the operands, so y is compared with x. For
                            // example, ranks 1, 3 and 2 become 3, 2, 1.
                            filteredDraftRankedPlayers.Sort((x, y) => y.Rank.CompareTo(x.Rank));
                            break;

                        case "adp":
                            filteredDraftRankedPlayers.Sort((x, y) => y.ADP.CompareTo(x.ADP));
                            break;

                        case "playername":
                            filteredDraftRankedPlayers.Sort((x, y) => y.FirstInitialAndLastName.CompareTo(x.FirstInitialAndLastName));
                            break;

                        case "byeweek":
                            filteredDraftRankedPlayers.Sort((x, y) => y.ByeWeek.CompareTo(x.ByeWeek));
                            break;

                        case "payds":
                            filteredDraftRankedPlayers.Sort((x, y) => y.PassingYards.CompareTo(x.PassingYards));
                            break;

                        case "patds":
                            filteredDraftRankedPlayers.Sort((x, y) => y.PassingTDs.CompareTo(x.PassingTDs));
                            break;

                        case "paint":
                            filteredDraftRankedPlayers.Sort((x, y) => y.PassesIntercepted.CompareTo(x.PassesIntercepted));
                            break;

                        case "ruyds":
                            filteredDraftRankedPlayers.Sort((x, y) => y.RushingYards.CompareTo(x.RushingYards));
                            break;

                        case "rutds":
                            filteredDraftRankedPlayers.Sort((x, y) => y.RushingTDs.CompareTo(x.RushingTDs));
                            break;

                        case "recpt":
                            filteredDraftRankedPlayers.Sort((x, y) => y.Receptions.CompareTo(x.Receptions));
                            break;

                        case "recyds":
                            filteredDraftRankedPlayers.Sort((x, y) => y.ReceivingYards.CompareTo(x.ReceivingYards));
                            break;

                        case "rectds":
                            filteredDraftRankedPlayers.Sort((x, y) => y.ReceivingTDs.CompareTo(x.ReceivingTDs));
                            break;

                        case "projfp":
                            filteredDraftRankedPlayers.Sort((x, y) => y.ProjectedFP.CompareTo(x.ProjectedFP));
                            break;
                    }
                }
                #endregion

                // The whole bound collection is replaced with the sorted result in one call.
                FilteredPlayerPoolCollection.ReplaceRange(filteredDraftRankedPlayers);
            });
        }

        /// <summary>
        /// Handles the action button on a player row. It ignores null input, checks that the player
        /// is still in DraftRankedPlayers, then drafts when the draft button is showing and queues
        /// otherwise.
        /// </summary>
        [RelayCommand]
        private async Task AvailablePlayerAction(DraftRankedPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }

            try
            {
                // The shared list can change while the user looks at the row, so the player is
                // looked up again by PlayerID before acting.
                DraftRankedPlayerViewModel? draftRankedPlayer = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);

                if (draftRankedPlayer == null)
                {
                    // No need to update the collection here, since the websocket connection has updated it with another player.
                    return;
                }

                if (ShowDraftButton)
                {
                    await DraftPlayer(player);
                }
                else
                {
                    await QueuePlayer(player);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Drafts after a Yes/Cancel confirmation. Cancel does nothing. Yes sends the league, team
        /// and player IDs to the web service and then refreshes the pool.
        /// </summary>
        private async Task DraftPlayer(DraftRankedPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }

            // Repeats the lookup so the confirmation uses the name and position from the current
            // shared list, and so a player who is gone never triggers a prompt.
            DraftRankedPlayerViewModel? draftRankedPlayer = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);

            if (draftRankedPlayer == null)
            {
                // No need to update the collection here, since the websocket connection has updated it with another player.
                return;
            }

            string message = $"Are you sure you want to draft {draftRankedPlayer.FullName} ({ draftRankedPlayer.Position})?\nThis action cannot be undone.";
            // The alert is shown on the page of the application's first window.
            bool result = await Application.Current.Windows[0].Page.DisplayAlert("Draft Player", message, "Yes", "Cancel");

            if (result)
            {
                DraftQueuePlayerInputModel draftQueuePlayerInputModel = new DraftQueuePlayerInputModel();
                draftQueuePlayerInputModel.LeagueID = DraftRoomVM.LeagueID;
                draftQueuePlayerInputModel.TeamID = SiteSettings.TeamID;
                // player.PlayerID equals draftRankedPlayer.PlayerID because the Find above matched
                // on it.
                draftQueuePlayerInputModel.PlayerID = player.PlayerID;
                await calmedorWebService.DraftPlayer(draftQueuePlayerInputModel);

                // Update the filtered player pool. Websocket events make this
                // necessary.
                getFilteredPlayerPool();
            }

            return;
        }

        /// <summary>
        /// Opens the player card through Shell navigation, passing the IDs as query parameters. It
        /// does not navigate if the player is no longer in the ranked list. The league ID here
        /// comes from SiteSettings, while drafting uses DraftRoomVM.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCard(DraftRankedPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }

            DraftRankedPlayerViewModel? draftRankedPlayer = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);

            if (draftRankedPlayer == null)
            {
                return;
            }

            string navigationLink = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={player.PlayerID}";
            await Shell.Current.GoToAsync(navigationLink);
        }

        /// <summary>
        /// Toggles the stats panel for a player. Closing affects only that player. Opening closes
        /// the panel on every other ranked player, so at most one panel is open afterwards.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerStatsSection(DraftRankedPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }

            try
            {
                DraftRankedPlayerViewModel? draftRankedPlayer = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);

                if (draftRankedPlayer == null)
                {
                    // No need to update the collection here, since the websocket connection has updated it with another player.
                    return;
                }

                if (draftRankedPlayer.ShowPlayerStatsSection)
                {
                    // Don't need to do any mass updates in this scenario, since we are simply hiding the stats from the user.
                    draftRankedPlayer.ShowPlayerStatsSection = false;
                }
                else
                {
                    // Hide all stat displays in the player pool and show the stats for the selected player.
                    foreach (DraftRankedPlayerViewModel tmpDraftRankedPlayer in DraftRoomVM.DraftRankedPlayers)
                    {
                        // Setting the flag on DraftRankedPlayers also covers players outside the
                        // current filter, so a panel does not reappear when filters change.
                        tmpDraftRankedPlayer.ShowPlayerStatsSection = tmpDraftRankedPlayer.PlayerID == draftRankedPlayer.PlayerID ? true : false;
                    }
                }

                // The refresh rebuilds the visible list from the updated flags.
                getFilteredPlayerPool();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the sort column and direction, then refreshes. The same column reverses the
        /// direction. A new column starts at its default: descending for ADP and stat columns,
        /// ascending for rank, player name and bye week.
        /// </summary>
        [RelayCommand]
        private async Task SortByColumn(string newSortColumn)
        {
            string defaultSortOrder = "asc";

            // Adp and rank have the same sort order button so toggle between them based on what mode the user is on
            if (newSortColumn.ToLower() == "rankadp")
            {
                // Rank and ADP share one button. rankADPColumnMode 1 sorts by "ADP" and any other
                // value by "Rank".
                newSortColumn = rankADPColumnMode == 1 ? "ADP" : "Rank";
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

            // Example: with sortColumn "Rank" and "asc", tapping rankadp in mode 0 gives "Rank"
            // again, so the order becomes "desc". Tapping "ProjFP" is a new column, so it starts
            // at "desc".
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
                sortOrder = defaultSortOrder;
            }

            // The new column is stored in the caller's casing, and the sort switch lowercases it.
            sortColumn = newSortColumn;

            getFilteredPlayerPool();
        }
    }
}
