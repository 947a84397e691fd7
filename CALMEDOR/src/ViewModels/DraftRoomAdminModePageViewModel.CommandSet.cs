/*
 * Implements the user-triggered commands of the admin-mode draft room view model, most exposed to
 * the view through the toolkit's RelayCommand generator. The commands read and toggle shared
 * state: DraftRoomVM, the desktop vertical list and its per-column sorted flags, the column-3 view
 * mode, and the polling timers stored on SiteSettings. Changes the view is bound to are usually
 * made inside ApplicationServices.CoreSync before property-change notifications are raised by
 * name. Draft picks and the auto-draft setting go through TeamAPIs, and failures are shown with
 * alerts. AppearingAsync starts three timers that check keepRunningTimerFunctions, and Close
 * clears that flag and disposes the timers, so Close is meant to follow AppearingAsync.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.Json;
using Garribex.Utilities;
using Plugin.Firebase.CloudMessaging;
using Microsoft.Maui.Layouts;
using System.Runtime.InteropServices;
using CALMEDOR.Communications;
using System.Diagnostics;
using CALMEDOR.Utilities;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Animations;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomAdminModePageViewModel : BaseViewModel
    {
        [RelayCommand]
        private async Task ShowSettings()
        {
        }

        /// <summary>
        /// Toggles the league's custom-rankings auto-draft setting on the server in either
        /// direction: the value sent is the negation of the local flag. It acts only while the user
        /// is on the clock and holds future picks. On success it flips the local flag, updates the
        /// menu text and reloads data, then restores the list's scroll position.
        /// </summary>
        [RelayCommand]
        private async Task TurnOffAutoDraft()
        {
            // With no draft room or no state info yet there is nothing to toggle.
            if (DraftRoomVM == null || DraftRoomVM.DraftStateInfo == null)
            {
                return;
            }

            // Both conditions must hold: the draft state is OnTheClock and the user has at least
            // one future pick; otherwise the command does nothing.
            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == DraftSettings.DraftState.OnTheClock && SiteSettings.User.FuturePicks != null && SiteSettings.User.FuturePicks.Count > 0)
            {
                // show confirmation of turn off
                string message = "If you turn on Auto-Draft, the app will automatically select the #1 ranked player remaining on your rankings upon your next pick turn.";
                // A confirmation is asked for only when auto-draft is currently on; turning it on
                // skips the dialog and goes straight to the API call.
                if (DraftRoomVM.IsCustomRankingsAutoDraftOn)
                {
                    // confirm turning off
                    message = "Are you sure you want to turn off Auto-Draft?  If you turn off Auto-Draft, you will be presented with a confirmation window if you do not click 'Draft' in time.";
                    bool didConfirm = await ApplicationServices.ShowConfirmation("Need a little more time", message, "Yes, need more time", "No, continue Auto-Draft");
                    // Declining leaves the setting untouched and skips the reload.
                    if (!didConfirm)
                    {
                        return;
                    }
                }

                // Captured before the reload so it can be reapplied once InternalRefreshData has
                // rebuilt the list.
                double scrollPosition = VerticalListViewScrollPosition;

                // Runs off the UI thread; SetBusy brackets the work and is cleared in finally even
                // when the API call or the refresh throws.
                await Task.Run(async () =>
                {
                    SetBusy(true, "Reloading rankings...");

                    try
                    {
                        // The local flag is flipped only after the server reports success, so a
                        // failure leaves local and server state as they were.
                        CALMEDORResult result = await TeamAPIs.SetAdminModeCustomRankingsAutoDraft(SiteSettings.LeagueID, !DraftRoomVM.IsCustomRankingsAutoDraftOn);
                        if (result.Success)
                        {
                            DraftRoomVM.IsCustomRankingsAutoDraftOn = !DraftRoomVM.IsCustomRankingsAutoDraftOn;

                            // Set the text before getting the data, so the new value will be
                            // "previous value" when the data is reloaded:
                            AutoDraftMenuText = (!DraftRoomVM.IsCustomRankingsAutoDraftOn) ? "Turn ON Auto-Draft" : "Turn OFF Auto-Draft";

                            // The menu text is set before this call, as the comment above
                            // explains, so the reload sees it as the previous value.
                            await InternalRefreshData();
                        }
                        else
                        {
                            // A failed result leaves the local flag and the menu text unchanged.
                            await ApplicationServices.ShowAlert("Auto-Draft", "There was a problem setting this value.  Please make sure your Custom Rankings exist, and are not empty.");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are logged and swallowed, so the command still completes and
                        // the scroll restore below runs.
                        Log.Error(ex.Message, ex.StackTrace);
                    }
                    finally
                    {
                        SetBusy(false);
                    }
                });

                // Scroll is restored only when the saved offset was above 5. Desktop or tablet
                // mode scrolls to index 0 instead of the saved offset; on other modes the numeric
                // offset is reassigned and announced by name so the bound list picks it up.
                if (scrollPosition > 5)
                {
                    await ApplicationServices.CoreSync(() =>
                    {
                        if (DesktopOrTabletMode)
                        {
                            ScrollToIndexBeginning(0, false);
                        }
                        else
                        {
                            VerticalListViewScrollPosition = scrollPosition;
                            RaisePropertyChanged("VerticalListViewScrollPosition");
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Toggles the available-players side panel, only in single-column mode and only while the
        /// main side menu is closed. When it opens in custom-rankings browse mode, the panel's
        /// collection is rebuilt and scrolled to the user's current custom-rankings item; in any
        /// other browse mode it is placed at the top.
        /// </summary>
        [RelayCommand]
        private void ShowAvailablePlayersPanel()
        {
            if (!SideMenuVisible && (CurrentScreenMode == CALMEDOR.Utilities.AppScreenMode.SingleColumn))
            {
                AvailablePlayersSideMenuVisible = !AvailablePlayersSideMenuVisible;

                if (AvailablePlayersSideMenuVisible && BrowseType == BrowseModeConstants.CustomRankings)
                {
                    // Added to the item index to form the jump location; for example, current item
                    // index 20 gives JumpLocationOfScrollbarAvailablePlayers 23.
                    int settingsPageDistanceFromBottom = 3;

                    // A new ObservableCollection is built from GetAvailablePlayersSource on every
                    // open, replacing the bound collection rather than editing it.
                    AvailablePlayersViewReflectedCollection = new ObservableCollection<DraftRankedPlayerViewModel>(GetAvailablePlayersSource());

                    int customRankingsIndex = GetIndexOfCurrentViewCustomRankingsItem();

                    // Set this in advance, for when the value changes back to 0, which will set this
                    // property to this value:
                    JumpLocationOfScrollbarAvailablePlayers = customRankingsIndex + settingsPageDistanceFromBottom;

                    // The scroll position here is the item index as a double, so index 20 becomes
                    // 20.0.
                    VerticalListAvailablePlayersScrollPosition = (double)customRankingsIndex;
                    RaisePropertyChanged("VerticalListAvailablePlayersScrollPosition");

                    // It seems necessary to do this twice, or the list doesn't always go to the correct
                    // quadrant of the screen:
                    Task.Run(async () =>
                    {
                        // This task is not awaited: the command returns at once and the two scroll
                        // attempts run about 0.75 s and 1.5 s later on a pool thread, with
                        // Thread.Sleep blocking that thread during each wait.
                        Thread.Sleep(750);

                        if (DesktopOrTabletMode)
                        {
                            // Only desktop or tablet mode uses ScrollToIndexBeginning, and the
                            // mode is checked again at each attempt.
                            ScrollToIndexBeginning(customRankingsIndex, true);
                        }

                        Thread.Sleep(750);

                        if (DesktopOrTabletMode)
                        {
                            ScrollToIndexBeginning(customRankingsIndex, true);
                        }
                    });
                }
                else if (AvailablePlayersSideMenuVisible)
                {
                    // The SideMenu list will be at its default location, which is the top:
                    JumpLocationOfScrollbarAvailablePlayers = 0;

                    // Reached when the panel opens in a browse mode other than custom rankings;
                    // when the toggle closes the panel neither branch runs and the scroll values
                    // are left as they were.
                    VerticalListAvailablePlayersScrollPosition = 0;
                    RaisePropertyChanged("VerticalListAvailablePlayersScrollPosition");
                }
            }
        }


        /// <summary>
        /// Each filter command below only passes a BrowseModeConstants value to SetFilterMode,
        /// which does the filtering, so search, each position, Flex and Rookies share one path.
        /// </summary>
        [RelayCommand]
        private void FilterBySearch() =>
            SetFilterMode(BrowseModeConstants.Search);

        [RelayCommand]
        private void FilterByQB() =>
            SetFilterMode(BrowseModeConstants.QB);

        [RelayCommand]
        private void FilterByRB() =>
            SetFilterMode(BrowseModeConstants.RB);

        [RelayCommand]
        private void FilterByWR() =>
            SetFilterMode(BrowseModeConstants.WR);

        [RelayCommand]
        private void FilterByTE() =>
            SetFilterMode(BrowseModeConstants.TE);

        [RelayCommand]
        private void FilterByFlex() =>
            SetFilterMode(BrowseModeConstants.Flex);

        [RelayCommand]
        private void FilterByK() =>
            SetFilterMode(BrowseModeConstants.K);

        [RelayCommand]
        private void FilterByDST() =>
            SetFilterMode(BrowseModeConstants.DST);

        [RelayCommand]
        private void FilterByRookies() =>
            SetFilterMode(BrowseModeConstants.Rookies);

        /// <summary>
        /// Both search commands forward to internal helpers, one for an explicit search and one run
        /// on each text change.
        /// </summary>
        [RelayCommand]
        private void SearchPlayers() =>
            InternalSearchPlayers();

        [RelayCommand]
        private void SearchPlayersTextChanged() =>
            InternalSearchPlayersTextChanged();


        /// <summary>
        /// Submits a draft pick for the chosen available player through the admin-mode API. A null
        /// player, a draft that is not on the clock, or a position restricted at the current pick
        /// all return without calling the API; the restricted case also plays an error sound.
        /// </summary>
        [RelayCommand]
        private async Task AvailablePlayerAction(DraftRankedPlayerViewModel player)
        {
            if (player == null)
            {
                return;
            }

            // A missing DraftStateInfo counts as not on the clock here; DraftPlayerFromQueue
            // instead proceeds when the state info is null.
            if (DraftRoomVM.DraftStateInfo == null || DraftRoomVM.DraftStateInfo.DraftCurrentState != DraftSettings.DraftState.OnTheClock)
            {
                // don't proceed if user can't currently draft
                return;
            }

            // The restriction check receives the overall pick number in the draft, and
            // CheckIfRestrictedPositionForRound decides from it.
            if (CheckIfRestrictedPositionForRound(player.Position, DraftRoomVM.DraftStateInfo.CurrentPickNumberInDraft))
            {
                // Don't allow draft to proceed if position is restricted for this round
                PlayErrorSound();

                return;
            }

            // The abbreviated full name is sent with the pick; the queue path sends first and last
            // name instead.
            string playerName = player.FullNameAbbreviated;

            CALMEDORResult result = await TeamAPIs.SendTeamDraftPickForAdminMode(SiteSettings.LeagueID, player.Id, playerName);

            // Nothing is changed locally on success; only a failure is surfaced, using the
            // server's message.
            if (result.Success)
            {
                // Do nothing
            }
            else
            {
                await ApplicationServices.ShowAlert("Draft Pick", result.Message);
            }
        }


        /// <summary>
        /// Null-tolerant wrapper that opens the player card for the row's player id.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCard(DraftRankedPlayerViewModel player)
        {
            if (player != null)
            {
                await ApplicationServices.ShowPlayerCard(player.Id);
            }
        }

        /// <summary>
        /// Null-tolerant wrapper that opens the player card directly at its stats section.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerStatsSection(DraftRankedPlayerViewModel player)
        {
            if (player != null)
            {
                await ApplicationServices.ShowPlayerCardStatsSection(player.Id);
            }
        }


        /// <summary>
        /// Sorts the desktop vertical list by the named column. Position, ProjectedPoints,
        /// AccumPoints and PointsPerGame each flip their own sorted flag on the UI thread, and the
        /// new flag value picks the path: when true, the current order is copied to
        /// StoreDesktopColumnOrderCustomRankings and the list is sorted by that column; when false,
        /// the list is restored from DesktopColumnOrderStoredCustomRankings, or re-sorted by
        /// ranking if nothing is stored. Rank, Value, ADP and unknown names only record the column
        /// name.
        /// </summary>
        [RelayCommand]
        private async Task SortByColumn(string columnName)
        {
            // Set first so even the cases that do no sorting record the column the user picked.
            DesktopCurrentVerticalListSortColumn = columnName;

            switch (columnName)
            {
                case "Rank":
                case "Value":
                case "ADP":
                    // do nothing
                    break;

                case "Position":
                    DesktopCurrentVerticalListSortColumn = "Position";

                    // The flip is awaited on the UI thread so the check below reads the new value.
                    await ApplicationServices.CoreSync(() =>
                    {
                        DesktopVerticalListSortedByPosition = !DesktopVerticalListSortedByPosition;
                    });

                    // For Position the whole sort runs in a task that is not awaited, so the
                    // command returns before the list is replaced. Turning Position off always
                    // re-sorts by ranking and never reads the stored order.
                    if (DesktopVerticalListSortedByPosition)
                    {
                        // store current Rankings
                        Task.Run(() =>
                        {
                            List<DraftRankedPlayerViewModel> current = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                            // Task.Run(...).Result blocks this pool thread until SortByPosition
                            // has finished.
                            DesktopVerticalListSource = Task.Run(async () => { return await SortByPosition(DesktopVerticalListSource); }).Result;

                            // RefreshColumnPositions receives the sorted list and the current sort
                            // column name.
                            RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                            // VisibleDesktopView is reset to 0 only for a non-empty list; an empty
                            // list keeps the current view.
                            if (DesktopVerticalListSource.Count > 0)
                            {
                                VisibleDesktopView = 0;
                            }

                            // Written after the sort but from the copy taken before it, so it
                            // holds the previous order.
                            StoreDesktopColumnOrderCustomRankings = current;

                            // The change notification is raised from a further task that is not
                            // awaited.
                            Task.Run(() =>
                            {
                                RaisePropertyChanged("DesktopVerticalListSource");
                            });
                        });
                    }
                    else
                    {
                        // Turning Position off sorts by ranking synchronously within the command.
                        List<DraftRankedPlayerViewModel> currentRankedPlayers = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                        DesktopVerticalListSource = SortByRanking(currentRankedPlayers);

                        RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                        if (DesktopVerticalListSource.Count > 0)
                        {
                            VisibleDesktopView = 0;
                        }

                        RaisePropertyChanged("DesktopVerticalListSource");
                    }


                    break;

                // Same shape as Position, except that the sort runs inline in the command instead
                // of inside a task that is not awaited.
                case "ProjectedPoints":
                    DesktopCurrentVerticalListSortColumn = "ProjectedPoints";

                    await ApplicationServices.CoreSync(() =>
                    {
                        DesktopVerticalListSortedByProjectedPoints = !DesktopVerticalListSortedByProjectedPoints;
                    });

                    if (DesktopVerticalListSortedByProjectedPoints)
                    {
                        // store current Rankings
                        List<DraftRankedPlayerViewModel> current = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                        // Task.Run(...).Result blocks the thread running the command until
                        // SortByProjectedPoints completes.
                        DesktopVerticalListSource = Task.Run(async () => { return await SortByProjectedPoints(DesktopVerticalListSource); }).Result;

                        RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                        if (DesktopVerticalListSource.Count > 0)
                        {
                            VisibleDesktopView = 0;
                        }

                        // The snapshot is written to StoreDesktopColumnOrderCustomRankings, while
                        // the restore path reads DesktopColumnOrderStoredCustomRankings.
                        StoreDesktopColumnOrderCustomRankings = current;
                        
                        Task.Run(() =>
                        {
                            RaisePropertyChanged("DesktopVerticalListSource");
                        });
                    }
                    else
                    {
                        // retrieve stored Rankings
                        if (DesktopColumnOrderStoredCustomRankings != null)
                        {
                            // The stored list is assigned as it is, not copied.
                            DesktopVerticalListSource = DesktopColumnOrderStoredCustomRankings;
                        }
                        else
                        {
                            // With nothing stored, the current list is copied and re-sorted by
                            // ranking.
                            List<DraftRankedPlayerViewModel> currentRankedPlayers = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                            DesktopVerticalListSource = SortByRanking(currentRankedPlayers);
                        }

                        RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                        if (DesktopVerticalListSource.Count > 0)
                        {
                            VisibleDesktopView = 0;
                        }

                        Task.Run(() =>
                        {
                            RaisePropertyChanged("DesktopVerticalListSource");
                        });
                    }


                    break;

                // Same shape as ProjectedPoints, driven by DesktopVerticalListSortedByAccumPoints
                // and SortByAccumPoints.
                case "AccumPoints":
                    DesktopCurrentVerticalListSortColumn = "AccumPoints";

                    await ApplicationServices.CoreSync(() =>
                    {
                        DesktopVerticalListSortedByAccumPoints = !DesktopVerticalListSortedByAccumPoints;
                    });

                    if (DesktopVerticalListSortedByAccumPoints)
                    {
                        // store current Rankings
                        List<DraftRankedPlayerViewModel> current = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                        DesktopVerticalListSource = Task.Run(async () => { return await SortByAccumPoints(DesktopVerticalListSource); }).Result;

                        RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                        if (DesktopVerticalListSource.Count > 0)
                        {
                            VisibleDesktopView = 0;
                        }

                        StoreDesktopColumnOrderCustomRankings = current;

                        Task.Run(() =>
                        {
                            RaisePropertyChanged("DesktopVerticalListSource");
                        });
                    }
                    else
                    {
                        // retrieve stored Rankings
                        if (DesktopColumnOrderStoredCustomRankings != null)
                        {
                            DesktopVerticalListSource = DesktopColumnOrderStoredCustomRankings;
                        }
                        else
                        {
                            List<DraftRankedPlayerViewModel> currentRankedPlayers = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                            DesktopVerticalListSource = SortByRanking(currentRankedPlayers);
                        }

                        RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                        if (DesktopVerticalListSource.Count > 0)
                        {
                            VisibleDesktopView = 0;
                        }

                        Task.Run(() =>
                        {
                            RaisePropertyChanged("DesktopVerticalListSource");
                        });
                    }


                    break;

                // Same shape again, driven by DesktopVerticalListSortedByPointsPerGame and
                // SortByPointsPerGame.
                case "PointsPerGame":
                    DesktopCurrentVerticalListSortColumn = "PointsPerGame";

                    await ApplicationServices.CoreSync(() =>
                    {
                        DesktopVerticalListSortedByPointsPerGame = !DesktopVerticalListSortedByPointsPerGame;
                    });

                    if (DesktopVerticalListSortedByPointsPerGame)
                    {
                        // store current Rankings
                        List<DraftRankedPlayerViewModel> current = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                        DesktopVerticalListSource = Task.Run(async () => { return await SortByPointsPerGame(DesktopVerticalListSource); }).Result;

                        RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                        if (DesktopVerticalListSource.Count > 0)
                        {
                            VisibleDesktopView = 0;
                        }

                        StoreDesktopColumnOrderCustomRankings = current;

                        Task.Run(() =>
                        {
                            RaisePropertyChanged("DesktopVerticalListSource");
                        });
                    }
                    else
                    {
                        // retrieve stored Rankings
                        if (DesktopColumnOrderStoredCustomRankings != null)
                        {
                            DesktopVerticalListSource = DesktopColumnOrderStoredCustomRankings;
                        }
                        else
                        {
                            List<DraftRankedPlayerViewModel> currentRankedPlayers = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                            DesktopVerticalListSource = SortByRanking(currentRankedPlayers);
                        }

                        RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                        if (DesktopVerticalListSource.Count > 0)
                        {
                            VisibleDesktopView = 0;
                        }

                        Task.Run(() =>
                        {
                            RaisePropertyChanged("DesktopVerticalListSource");
                        });
                    }


                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Alternates between Rank and Value sorting, keyed on VisibleDesktopView. From view 0 it
        /// works on Rank and sets view 1 for a non-empty list; otherwise it works on Value, sorted
        /// with SortByPoints, and sets view 0. Example from view 0 with both flags false: first
        /// call sets the Rank flag true, sorts by ranking and gives view 1; the second sets the
        /// Value flag true, sorts by points and gives view 0; the third sets the Rank flag false
        /// and restores the stored order.
        /// </summary>
        [RelayCommand]
        private async Task SwitchBetweenRankAndADPColumn()
        {
            if (VisibleDesktopView == 0)
            {
                DesktopCurrentVerticalListSortColumn = "Rank";

                await ApplicationServices.CoreSync(() =>
                {
                    DesktopVerticalListSortedByRank = !DesktopVerticalListSortedByRank;
                });

                if (DesktopVerticalListSortedByRank)
                {
                    // store current Rankings
                    List<DraftRankedPlayerViewModel> current = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                    // SortByRanking is synchronous, yet wrapping it in Task.Run(...).Result still
                    // blocks until it returns.
                    DesktopVerticalListSource = Task.Run(async () => { return SortByRanking(DesktopVerticalListSource); }).Result;

                    RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                    if (DesktopVerticalListSource.Count > 0)
                    {
                        // Both Rank sub-branches set view 1, so the next call takes the Value
                        // branch.
                        VisibleDesktopView = 1;
                    }

                    StoreDesktopColumnOrderCustomRankings = current;

                    Task.Run(() =>
                    {
                        RaisePropertyChanged("DesktopVerticalListSource");
                    });
                }
                else
                {
                    // retrieve stored Rankings
                    if (DesktopColumnOrderStoredCustomRankings != null)
                    {
                        DesktopVerticalListSource = DesktopColumnOrderStoredCustomRankings;
                    }
                    else
                    {
                        List<DraftRankedPlayerViewModel> currentRankedPlayers = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                        DesktopVerticalListSource = SortByRanking(currentRankedPlayers);
                    }

                    RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                    if (DesktopVerticalListSource.Count > 0)
                    {
                        VisibleDesktopView = 1;
                    }

                    Task.Run(() =>
                    {
                        RaisePropertyChanged("DesktopVerticalListSource");
                    });
                }
            }
            else
            {
                DesktopCurrentVerticalListSortColumn = "Value";

                await ApplicationServices.CoreSync(() =>
                {
                    DesktopVerticalListSortedByValue = !DesktopVerticalListSortedByValue;
                });

                if (DesktopVerticalListSortedByValue)
                {
                    // store current Rankings
                    List<DraftRankedPlayerViewModel> current = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                    // The Value column is ordered by SortByPoints, awaited inside the blocking
                    // Task.Run(...).Result.
                    DesktopVerticalListSource = Task.Run(async () => { return await SortByPoints(DesktopVerticalListSource); }).Result;

                    RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                    if (DesktopVerticalListSource.Count > 0)
                    {
                        // Both Value sub-branches set view 0, so the next call returns to the Rank
                        // branch.
                        VisibleDesktopView = 0;
                    }

                    StoreDesktopColumnOrderCustomRankings = current;

                    Task.Run(() =>
                    {
                        RaisePropertyChanged("DesktopVerticalListSource");
                    });
                }
                else
                {
                    // retrieve stored Rankings
                    if (DesktopColumnOrderStoredCustomRankings != null)
                    {
                        DesktopVerticalListSource = DesktopColumnOrderStoredCustomRankings;
                    }
                    else
                    {
                        List<DraftRankedPlayerViewModel> currentRankedPlayers = new List<DraftRankedPlayerViewModel>(DesktopVerticalListSource);
                        DesktopVerticalListSource = SortByRanking(currentRankedPlayers);
                    }

                    RefreshColumnPositions(DesktopVerticalListSource, DesktopCurrentVerticalListSortColumn);

                    if (DesktopVerticalListSource.Count > 0)
                    {
                        VisibleDesktopView = 0;
                    }

                    Task.Run(() =>
                    {
                        RaisePropertyChanged("DesktopVerticalListSource");
                    });
                }
            }
        }


        /// <summary>
        /// Shows queued players, first making sure PlayersQueued is not null. In single-column mode
        /// it only switches PlayerViewMode, and only while the desktop menu is collapsed; in
        /// double-column mode it collapses the menu, clears all six column-3 data sets, switches
        /// the view mode on the UI thread and then fills the expander. Other screen modes only set
        /// the label.
        /// </summary>
        [RelayCommand]
        private async Task ShowQueue()
        {
            if (PlayersQueued == null)
            {
                PlayersQueued = new ObservableCollection<QueuedPlayerForMobile>();
            }

            // The label is set whatever the screen mode.
            ShowQueueItemsLabel = BrowseModeConstants.ShowQueue;

            switch (CurrentScreenMode)
            {
                case AppScreenMode.SingleColumn:
                    {
                        if (!DesktopMenuExpanded)
                        {
                            await ApplicationServices.CoreSync(() =>
                            {
                                PlayerViewMode = BrowseModeConstants.ShowQueueInteger;
                            });
                        }
                    }
                    break;

                case AppScreenMode.DoubleColumn:
                    {
                        DesktopMenuExpanded = false;

                        // Column 3 can be:
                        //
                        // 1. Selected Player
                        // 2. Selected Player's Stats
                        // 3. Draft History
                        // 4. Team Rosters
                        // 5. Queued Players
                        // 6. Team Chat

                        // Clear everything first, before setting rich model data
                        ClearDrilledSelectedPlayerData();
                        // The six clear calls match the six column-3 contents listed above, so
                        // nothing from the previous column-3 view stays behind.
                        ClearDrilledSelectedPlayerStatsData();
                        ClearDrilledDraftHistoryData();
                        ClearDrilledTeamRostersData();
                        ClearDrilledPlayersQueuedData();
                        ClearDrilledTeamChatData();

                        // View mode and column-3 marker are set together on the UI thread before
                        // the data is filled in.
                        await ApplicationServices.CoreSync(() =>
                        {
                            ViewMode3Showing = BrowseModeConstants.ShowQueue;

                            PlayerViewMode = BrowseModeConstants.ShowQueueInteger;
                        });

                        // This will syncronously add the data
                        SetDrilledDataExpanderAsTeamPicksData();
                    }
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Marks every drag event as handled; this command does no reordering itself.
        /// </summary>
        [RelayCommand]
        private void QueueDragging(ItemDraggingEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Submits a pick for a queued player, using the same admin-mode API as
        /// AvailablePlayerAction but without the position-restriction check.
        /// </summary>
        [RelayCommand]
        private async Task DraftPlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (player == null)
            {
                return;
            }

            // Only a known state other than OnTheClock blocks the pick; a null DraftStateInfo lets
            // it go ahead.
            if (DraftRoomVM.DraftStateInfo != null && DraftRoomVM.DraftStateInfo.DraftCurrentState != DraftSettings.DraftState.OnTheClock)
            {
                // don't do anything
                return;
            }

            // The name sent is first and last name joined by a space.
            string playerName = $"{player.FirstName} {player.LastName}";
            CALMEDORResult result = await TeamAPIs.SendTeamDraftPickForAdminMode(SiteSettings.LeagueID, player.Id, playerName);

            if (result.Success)
            {
                // Do nothing
            }
            else
            {
                // A failure shows the server's message; success changes nothing locally.
                await ApplicationServices.ShowAlert("Draft Pick", result.Message);
            }
        }

        /// <summary>
        /// Removes a queued player from DraftRoomVM's queue and saves the remaining queue to the
        /// server, showing a busy message during the work.
        /// </summary>
        [RelayCommand]
        private async Task RemovePlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (player == null)
            {
                return;
            }

            // Matches on PlayerId equal to the argument's Id; if several match, only the first is
            // removed.
            var foundPlayer = (from q in DraftRoomVM.QueuedPlayersForMobile where q.PlayerId == player.Id select q).FirstOrDefault();
            if (foundPlayer == null)
            {
                // A player not in DraftRoomVM's queue is ignored, and nothing is saved.
                return;
            }

            await Task.Run(async () =>
            {
                SetBusy(true, $"Removing {player.FirstName} {player.LastName} from queue...");

                try
                {
                    // The collection is changed on the UI thread, and DraftRoomVM is announced so
                    // bindings that go through it re-evaluate.
                    await ApplicationServices.CoreSync(() =>
                    {
                        DraftRoomVM.QueuedPlayersForMobile.Remove(foundPlayer);
                        RaisePropertyChanged("DraftRoomVM");
                    });

                    // Saves the whole remaining queue for the league and team name; the call is
                    // not awaited here.
                    QueuedAPIs.SaveQueue(SiteSettings.LeagueID, SiteSettings.TeamName, DraftRoomVM.QueuedPlayersForMobile);

                    // don't call refresh data
                }
                catch (Exception ex)
                {
                    // Failures are logged at information level and swallowed; the busy state is
                    // still cleared in finally.
                    Log.Information(ex.Message);
                }
                finally
                {
                    SetBusy(false);
                }
            });
        }



        /// <summary>
        /// Null-tolerant wrapper that opens the player card for a queued player.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCardForQueuedPlayer(QueuedPlayerForMobile player)
        {
            if (player != null)
            {
                await ApplicationServices.ShowPlayerCard(player.Id);
            }
        }


        /// <summary>
        /// Only sets the label from PlayersListVisible ("Hide Picks" when true); it does not change
        /// the visibility itself.
        /// </summary>
        [RelayCommand]
        private void ShowPicks()
        {
            ShowPicksLabel = (PlayersListVisible) ? "Hide Picks" : "Show Picks";
        }

        /// <summary>
        /// Shows team rosters; as async void, the command returns to its caller at the first await.
        /// Single-column mode only switches PlayerViewMode while the menu is collapsed;
        /// double-column mode clears column 3, shows the rosters expander and reloads the selected
        /// team.
        /// </summary>
        [RelayCommand]
        private async void ShowTeamRosters()
        {
            switch (CurrentScreenMode)
            {
                case AppScreenMode.SingleColumn:
                    {
                        if (!DesktopMenuExpanded)
                        {
                            await ApplicationServices.CoreSync(() =>
                            {
                                PlayerViewMode = BrowseModeConstants.TeamRostersInteger;
                            });
                        }
                    }
                    break;

                case AppScreenMode.DoubleColumn:
                    {
                        DesktopMenuExpanded = false;

                        // Column 3 can be:
                        //
                        // 1. Selected Player
                        // 2. Selected Player's Stats
                        // 3. Draft History
                        // 4. Team Rosters
                        // 5. Queued Players
                        // 6. Team Chat

                        // Clear everything first, before setting rich model data
                        ClearDrilledSelectedPlayerData();
                        ClearDrilledSelectedPlayerStatsData();
                        ClearDrilledDraftHistoryData();
                        ClearDrilledTeamRostersData();
                        ClearDrilledPlayersQueuedData();
                        ClearDrilledTeamChatData();

                        await ApplicationServices.CoreSync(() =>
                        {
                            ViewMode3Showing = BrowseModeConstants.TeamRosters;

                            PlayerViewMode = BrowseModeConstants.TeamRostersInteger;
                        });

                        SetDrilledDataExpanderAsTeamRosters();

                        // Read on the UI thread; it stays null when the selected item is not a
                        // string.
                        string selectedTeam = null;

                        await ApplicationServices.CoreSync(() =>
                        {
                            selectedTeam = TeamRosters_SelectedItem as string;
                        });

                        // The view mode is checked again before reloading, and the selection
                        // handler is called with null sender and null args.
                        if (PlayerViewMode == BrowseModeConstants.TeamRostersInteger)
                        {
                            TeamRosters_SelectionChanged(null, selectedTeam, null);
                        }
                    }
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Shows the draft history; it does nothing at all while PlayerDraftStats is null. The
        /// screen-mode handling follows the same pattern as ShowTeamRosters.
        /// </summary>
        [RelayCommand]
        private async void ShowDraftHistory()
        {
            if (PlayerDraftStats == null)
            {
                return;
            }

            switch (CurrentScreenMode)
            {
                case AppScreenMode.SingleColumn:
                    {
                        if (!DesktopMenuExpanded)
                        {
                            await ApplicationServices.CoreSync(() =>
                            {
                                PlayerViewMode = BrowseModeConstants.TeamDraftHistoryInteger;
                            });
                        }
                    }
                    break;

                case AppScreenMode.DoubleColumn:
                    {
                        DesktopMenuExpanded = false;

                        // Column 3 can be:
                        //
                        // 1. Selected Player
                        // 2. Selected Player's Stats
                        // 3. Draft History
                        // 4. Team Rosters
                        // 5. Queued Players
                        // 6. Team Chat

                        // Clear everything first, before setting rich model data
                        ClearDrilledSelectedPlayerData();
                        ClearDrilledSelectedPlayerStatsData();
                        ClearDrilledDraftHistoryData();
                        ClearDrilledTeamRostersData();
                        ClearDrilledPlayersQueuedData();
                        ClearDrilledTeamChatData();

                        await ApplicationServices.CoreSync(() =>
                        {
                            ViewMode3Showing = BrowseModeConstants.TeamDraftHistory;

                            PlayerViewMode = BrowseModeConstants.TeamDraftHistoryInteger;
                        });

                        // Passes the draft stats, a null second argument and this view model's
                        // TeamId.
                        SetDrilledDataExpanderAsTeamDraftHistory(PlayerDraftStats, null, TeamId);
                    }
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Null-tolerant wrapper that opens the card for a drafted player.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCardForDraftedPlayer(DraftRoomMobileVM_DraftedPlayer player)
        {
            if (player != null)
            {
                await ApplicationServices.ShowPlayerCard(player.Id);
            }
        }

        /// <summary>
        /// Null-tolerant wrapper that opens the card for the player of a draft pick.
        /// </summary>
        [RelayCommand]
        private async Task ShowPlayerCardForDraftPick(DraftPickForMobile pick)
        {
            if (pick != null)
            {
                await ApplicationServices.ShowPlayerCard(pick.Id);
            }
        }


        /// <summary>
        /// Toggles the draft board on the UI thread when DraftRoomVM exists. The label is computed
        /// from the value before the toggle: with ShowDraftBoard true, the label becomes "Hide
        /// Board" and ShowDraftBoard becomes false.
        /// </summary>
        [RelayCommand]
        private async void ShowBoard()
        {
            switch (CurrentScreenMode)
            {
                case AppScreenMode.SingleColumn:
                    {
                        // In single-column mode an expanded desktop menu blocks the toggle;
                        // double-column mode toggles regardless.
                        if (DesktopMenuExpanded)
                        {
                            return;
                        }

                        if (DraftRoomVM != null)
                        {
                            await ApplicationServices.CoreSync(() =>
                            {
                                ShowDraftBoardLabel = (ShowDraftBoard) ? "Hide Board" : "Show Board";

                                ShowDraftBoard = !ShowDraftBoard;
                            });
                        }
                    }
                    break;

                case AppScreenMode.DoubleColumn:
                    {
                        if (DraftRoomVM != null)
                        {
                            await ApplicationServices.CoreSync(() =>
                            {
                                ShowDraftBoardLabel = (ShowDraftBoard) ? "Hide Board" : "Show Board";

                                ShowDraftBoard = !ShowDraftBoard;
                            });
                        }
                    }
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Hides the web view and shows the loading indicator, announcing both on the UI thread,
        /// then waits 250 ms before completing.
        /// </summary>
        [RelayCommand]
        private async Task Navigating()
        {
            WebViewOpacity = 0.0;
            WebViewIndicator = true;

            await ApplicationServices.CoreSync(() =>
            {
                RaisePropertyChanged("WebViewOpacity");
                RaisePropertyChanged("WebViewIndicator");
            }, 100);

            await Task.Delay(250);
        }

        /// <summary>
        /// Waits 250 ms, sets full opacity, waits another 250 ms, clears the indicator, then
        /// announces both at once, so the view sees the change about 500 ms after navigation
        /// finishes.
        /// </summary>
        [RelayCommand]
        private async Task NavigatingCompleted()
        {
            await Task.Delay(250);

            WebViewOpacity = 1.0;

            await Task.Delay(250);

            WebViewIndicator = false;

            await ApplicationServices.CoreSync(() =>
            {
                RaisePropertyChanged("WebViewOpacity");
                RaisePropertyChanged("WebViewIndicator");
            }, 100);
        }


        /// <summary>
        /// Only sets the label from ShowChatMessages: "Show Chat" when it is true, "Hide Chat"
        /// otherwise.
        /// </summary>
        [RelayCommand]
        private void ShowChat()
        {
            ShowChatMessagesLabel = (ShowChatMessages) ? "Show Chat" : "Hide Chat";
        }

        /// <summary>
        /// Forwards to InternalInsertChatMessage.
        /// </summary>
        [RelayCommand]
        private async Task InsertChatMessage()
        {
            await InternalInsertChatMessage();
        }


        /// <summary>
        /// The toolkit generates a CustomRankingsData property from this TaskNotifier field.
        /// </summary>
        [ObservableProperty]
        private TaskNotifier<List<DraftRankedPlayerViewModel>> _customRankingsData;

        /// <summary>
        /// Starts monitoring the task without awaiting it, so the property change is raised once
        /// the task completes, provided it is still the current task.
        /// </summary>
        private void RaiseCustomRankingsDataPropertyChanged(Task<List<DraftRankedPlayerViewModel>> task, string propertyName, Action<Task<List<DraftRankedPlayerViewModel>>> callback = null)
        {
            _ = MonitorTask(task, this, CustomRankingsData, propertyName, callback);
        }


        /// <summary>
        /// Awaits the task while ignoring any exception, then raises the change and runs the
        /// callback only if the notifier still holds that same task. Example: task A is set, task B
        /// replaces it before A finishes; when A completes the notifier holds B, so nothing is
        /// raised for A.
        /// </summary>
        private async Task MonitorTask<TTask>(TTask newValue, DraftRoomAdminModePageViewModel css, ITaskNotifier<TTask> taskNotifier, string propertyName, Action<TTask> callback = null)
          where TTask : Task
        {
            try
            {
                // With ConfigureAwait(false) the code after the await may run on a pool thread, so
                // the notification and callback can be raised off the UI thread.
                await ((Task)newValue).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch
            {
            }

            // Reference comparison through object, so only the exact same task instance counts.
            if ((object)taskNotifier.Task == newValue)
            {
                css.OnPropertyChanged(propertyName);

                if (callback != null)
                {
                    callback(newValue);
                }
            }
        }


        /// <summary>
        /// Prepares the page on appearing: blocks UC writes, sets the app image and starts the
        /// three polling timers with due time 0, so each first tick fires at once. On a pool thread
        /// it then records connectivity, starts the draft-order sequence, loads team rosters on
        /// non-phone devices, re-enables writes when the pick panel shows, and resets the
        /// notification badge.
        /// </summary>
        [RelayCommand]
        private async Task AppearingAsync()
        {
            UCWriteEnabled = false;

            // The embedded resource name is the CALMEDOR namespace prefix followed by
            // SiteSettings.CALMEDORImageLocation.
            SiteSettings.CALMEDORImageSource = ImageSource.FromResource($"CALMEDOR.{SiteSettings.CALMEDORImageLocation}");

            // The timers are kept on SiteSettings so Close can dispose them. Each callback stops
            // its work once keepRunningTimerFunctions is false and sets timerFunctionsStopped, but
            // the timer keeps firing until disposed.
            SiteSettings._refreshDraftStateTimer = new Timer(
               new TimerCallback(_ =>
               {
                   if (keepRunningTimerFunctions)
                   {
                       refreshDraftState();
                   }

                   if (!keepRunningTimerFunctions)
                   {
                       timerFunctionsStopped = true;
                   }
               }), null, 0, SiteSettings.RefreshDraftStateInterval);

            SiteSettings._refreshChatMessagesTimer = new Timer(
                new TimerCallback(_ =>
                {
                    // Chat is polled only while the player view mode is DraftChat.
                    if (keepRunningTimerFunctions && PlayerViewMode == (int)PlayerViewModeEnum.DraftChat)
                    {
                        refreshChatMessages();
                    }

                    if (!keepRunningTimerFunctions)
                    {
                        timerFunctionsStopped = true;
                    }
                }), null, 0, SiteSettings.RefreshChatMessagesInterval);

            SiteSettings._refreshDraftOrderTimer = new Timer(
                new TimerCallback(_ =>
                {
                    // Acts only while the draft state is 0, no order notification has been sent
                    // and the order is not set; outside that condition this timer neither polls
                    // nor updates timerFunctionsStopped.
                    if (DraftRoomVM?.DraftStateInfo != null && DraftRoomVM.DraftStateInfo.DraftCurrentState == 0 && DraftRoomVM.DraftOrderNotificationSent == false && DraftOrderHasBeenSet == false)
                    {
                        if (keepRunningTimerFunctions)
                        {
                            checkIfDraftOrderSet();
                        }

                        if (!keepRunningTimerFunctions)
                        {
                            timerFunctionsStopped = true;
                        }
                    }
                }), null, 0, SiteSettings.RefreshDraftOrderInterval);

            await Task.Run(async () =>
            {
                // Only the first connection profile is examined, and Unknown counts as internet
                // access.
                ConnectionProfile profile = Connectivity.Current.ConnectionProfiles.FirstOrDefault();
                if (profile == ConnectionProfile.Ethernet || profile == ConnectionProfile.WiFi
                    || profile == ConnectionProfile.Cellular || profile == ConnectionProfile.Unknown)
                {
                    SiteSettings.HasInternetAccess = true;
                }
                else
                {
                    SiteSettings.HasInternetAccess = false;
                }

                // The draft-order sequence starts on every device type, before the phone check.
                InitiateDraftOrderSequence();

                if (SiteSettings.IsPhone)
                {
                    // do nothing
                }
                else
                {
                    // A league id of 0 returns from the whole lambda, which also skips the
                    // UCWriteEnabled re-enable and the badge reset.
                    if (SiteSettings.LeagueID == 0)
                    {
                        return;
                    }

                    // Desktop or Tablet only:
                    SetBusyCursor();

                    TeamRosters currentTeamRosters = TeamAPIs.GetTeamRostersFromAPIs(SiteSettings.LeagueID, SiteSettings.TeamID);

                    // Rosters are indexed by team name; Dictionary.Add throws on a duplicate name,
                    // and that exception propagates out of the awaited task.
                    if (currentTeamRosters != null && currentTeamRosters.TeamList != null && currentTeamRosters.TeamList.Count > 0)
                    {
                        var teams = new List<string>();
                        // A new dictionary replaces SiteSettings.TeamRosters each time the page
                        // appears with rosters available.
                        SiteSettings.TeamRosters = new Dictionary<string, TeamFullRosterBuilder>();
                        for (int i = 0; i < currentTeamRosters.TeamList.Count; i++)
                        {
                            var teamName = currentTeamRosters.TeamList[i].TeamName;
                            teams.Add(teamName);
                            SiteSettings.TeamRosters.Add(teamName, currentTeamRosters.TeamList[i]);
                        }

                        // Team names and the first team as default selection are assigned on the
                        // UI thread, and the selection is announced by name.
                        await ApplicationServices.CoreSync(() =>
                        {
                            TeamRosters_TeamsNames = teams;
                            TeamRosters_SelectedItem = teams.FirstOrDefault();

                            this.RaisePropertyChanged("TeamRosters_SelectedItem");
                        });

                        // The busy cursor is cleared here only on desktop and only when rosters
                        // were loaded.
                        if (SiteSettings.IsDesktop)
                        {
                            SetBusyCursor(false);
                        }
                    }
                }

                await Task.Delay(50);

                // Writes are re-enabled only when the pick-select panel is showing; otherwise they
                // stay off after appearing.
                if (ShowSelectPickAvailablePanel)
                {
                    UCWriteEnabled = true;
                }

                FCMAPIs.ResetFirebaseBadge();
            });
        }


        /// <summary>
        /// Shuts down the draft room on the UI thread, then stops the timer work and disposes the
        /// three timers on a pool thread. Exceptions from disposal are ignored.
        /// </summary>
        [RelayCommand]
        private async Task Close()
        {
            await ApplicationServices.CoreSync(() =>
            {
                ShutDownDraftRoom();
            });

            await Task.Run(async () =>
            {
                // The flags are set directly, so Close does not wait for a timer tick to report
                // that work has stopped.
                keepRunningTimerFunctions = false;
                timerFunctionsStopped = true;
                try
                {
                    if (SiteSettings._refreshDraftStateTimer != null)
                    {
                        SiteSettings._refreshDraftStateTimer.Dispose();
                    }

                    if (SiteSettings._refreshChatMessagesTimer != null)
                    {
                        SiteSettings._refreshChatMessagesTimer.Dispose();
                    }

                    if (SiteSettings._refreshDraftOrderTimer != null)
                    {
                        SiteSettings._refreshDraftOrderTimer.Dispose();
                    }
                }
                catch (Exception)
                {
                }
            });
        }
    }
}
