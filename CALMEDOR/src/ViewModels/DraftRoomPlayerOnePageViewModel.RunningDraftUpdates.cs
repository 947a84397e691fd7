/*
 * Keeps the first player's draft room screen in step with the shared draft state held in
 * DraftRoomVM.DraftStateInfo. updateRunningDraft runs on each timer tick and compares values the
 * UI last showed (UIDraftState, UIDraftRound, UIDraftRoundPick, UILastDraftRoomEventID,
 * UILastDraftOrderUpdateCounter) with the latest state. It does work only for the values that
 * differ, then writes the new values back so the next tick sees no change. The flags
 * updateRunningDraftMethodInProgress, UpdatingDraftOrder and UpdatingRecentEvents stop overlapping
 * passes from repeating the same work. The helper methods apply drafted or undrafted player
 * events, briefly show the latest pick, set the finished-draft display, and play alerts on the
 * main thread.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;
using Mopups.Services;
using Newtonsoft.Json;
using Plugin.Firebase.CloudMessaging;
using Plugin.Maui.Audio;
using Syncfusion.Maui.ListView;
using System.Text.Json;
using Microsoft.Maui.Devices;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
using static Microsoft.Maui.Storage.FileSystem;

namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
    {

        #region Properties

        //Timer and Clock
        private async void updateRunningDraft()
        {
            //Stop the timer from occurring if a method is already in progress
            bool continueWithMethod = !updateRunningDraftMethodInProgress;
            // The method is async void and can stay suspended at an await for a long time, so a
            // later tick may arrive while an earlier pass is still running; this check makes that
            // later tick do nothing.
            if (!continueWithMethod)
            {
                return;
            }
            // Records whether this pass itself set UpdatingRecentEvents, so that finally clears
            // the flag only when this pass took it.
            bool recentEventsFlagSet = false;
            try
            {
                ShowPickClock = true;

                // Set only after the check above, and cleared in finally on every exit, so an
                // exception can't leave later ticks blocked.
                updateRunningDraftMethodInProgress = true;
                // The pick clock is refreshed on every pass, even when nothing else changed.
                updatePickClock();

                // UIDraftState is only written near the end of the pass, so this branch runs on
                // the first pass after each state change.
                if (UIDraftState != DraftRoomVM.DraftStateInfo.DraftCurrentState)
                {
                    //Show the paused/resumed popup when the draft state changes
                    if (!showingPausedModal)
                    {
                        if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (short)DraftCurrentState.Paused ||
                            DraftRoomVM.DraftStateInfo.DraftCurrentState == (short)DraftCurrentState.Resumed)
                        {
                            // The pass waits here until the user closes the popup, and the
                            // in-progress flag stays set meanwhile, so ticks during that time
                            // return at once; showingPausedModal stops a second popup from being
                            // pushed.
                            showingPausedModal = true;
                            DraftPausedPopupViewModel vm = new DraftPausedPopupViewModel();
                            DraftPausedPopup modalPage = new DraftPausedPopup(DraftRoomVM.DraftStateInfo.DraftCurrentState, vm);
                            await MopupService.Instance.PushAsync(modalPage);
                            await modalPage.PopupClosedTask;
                            showingPausedModal = false;
                        }
                    }

                    // While InLoadupPhase is true, no start sound plays even if the state moved to
                    // Active.
                    if (!InLoadupPhase)
                    {
                        //Check for Draft Started Event
                        if (UIDraftState == (short)DraftCurrentState.NotStarted &&
                            DraftRoomVM.DraftStateInfo.DraftCurrentState == (short)DraftCurrentState.Active)
                        {
                            PlaySoundAndVibrate(SoundEffect.DraftStarted);
                        }
                    }

                    // Runs after any state change, whether or not a popup was shown.
                    updatePickInformationForUser();

                }

                // UpdatingDraftOrder is held only around the assignment, so this branch just
                // records the new counter for later comparisons.
                if (UILastDraftOrderUpdateCounter != DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter)
                {
                    if (!UpdatingDraftOrder)
                    {
                        UpdatingDraftOrder = true;
                        UILastDraftOrderUpdateCounter = DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter;
                        UpdatingDraftOrder = false;
                    }
                }

                // The last applied event ID is passed in the request, and applyDraftRoomEvents
                // moves it forward to the ID of the final event returned.
                if (UILastDraftRoomEventID != DraftRoomVM.DraftStateInfo.LastDraftRoomEventID)
                {
                    if (!UpdatingRecentEvents)
                    {
                        UpdatingRecentEvents = true;
                        recentEventsFlagSet = true;

                        IEnumerable<DraftRoomMobileVM_DraftRoomEvent> recentDraftEvents =
                            await calmedorWebService.GetRecentDraftRoomEvents(new DraftRoomInputModel(DraftRoomVM.LeagueID, UILastDraftRoomEventID, false));

                        // The guard is needed because applyDraftRoomEvents reads the last element,
                        // and ElementAt(-1) on an empty result would throw. With no events,
                        // UILastDraftRoomEventID stays the same, so the next tick asks again.
                        if (recentDraftEvents.Count() > 0)
                        {
                            applyDraftRoomEvents(recentDraftEvents);
                            getFilteredPlayerPool();
                        }

                        // If the service call throws, this line is skipped and finally clears the
                        // flag through recentEventsFlagSet.
                        UpdatingRecentEvents = false;
                    }
                }

                //Begin ***********************************************
                //Check for UD/MQ Events (Team on the clock)
                bool userOnClock = InLoadupPhase ? false : DraftRoomVM.DraftStateInfo.OnClockTeamID == SiteSettings.TeamID;
                // Both flags are forced to false during the loadup phase, so no on-clock sound,
                // panel switch or draft button follows from them then.
                bool userOnDeck = InLoadupPhase ? false : DraftRoomVM.DraftStateInfo.NextOnClockTeamID == SiteSettings.TeamID;
                //End ***********************************************


                //Determine if the pick number has changed, if it has trigger the updates:
                //1. For left panel always Auto Draft status
                //2. All others need to match the current PlayerViewMode
                //      a. Team Draft Queue
                //      b. Team Roster
                //      c. On the Clock Card
                //      d. On Deck Card
                //      e. Picks Away Message
                //          call getUpcomingDraftPickRosterRequirementsViewModel, should establish the needed picks away
                //          call updateUIForTeamDraftQueue to update any container that might display the rosters
                if (UIDraftRound != DraftRoomVM.DraftStateInfo.DraftRound ||
                    UIDraftRoundPick != DraftRoomVM.DraftStateInfo.DraftRoundPick)
                {
                    // This block runs once for each change of round or pick within the round. For
                    // example, a move from 3.12 to 4.1 or from 3.11 to 3.12 triggers it. The auto
                    // draft state is awaited before anything else is refreshed.
                    await getAutoDraftState();

                    if (!UpdatingDraftOrder)
                    {
                        UpdatingDraftOrder = true;
                        updateOnTheClockData();
                        UpdatingDraftOrder = false;
                    }

                    // Mode 2 reloads the queue from the service. Mode 3 refreshes the roster when
                    // PicksPanelMode is 1 and a team is selected, and otherwise the draft history.
                    // Other modes refresh nothing here.
                    switch (PlayerViewMode)
                    {
                        case 2: //Team Draft Queue
                            teamDraftQueue =
                            await
                            calmedorWebService.GetTeamDraftQueue(
                                new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID));
                            updateUIForTeamDraftQueue();
                            break;
                        case 3:
                            if (PicksPanelMode == 1)
                            {
                                if (RosterViewTeam != null)
                                {
                                    updateUIForTeamRoster();
                                }
                            }
                            else
                            {
                                updateUIForDraftHistory();
                            }
                            break;
                    }

                    showLastPlayerDraftedInfo();


                    // PreviousTeamOnClock still holds the team that was on the clock before this
                    // pick change, so this branch runs when the user's own team has just picked.
                    // The roster requirements and queue are then reloaded.
                    if (PreviousTeamOnClock == SiteSettings.TeamID)
                    {
                        await getUpcomingDraftPickRosterRequirementsViewModel();
                        teamDraftQueue =
                        await
                        calmedorWebService.GetTeamDraftQueue(
                        new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID));
                        updateUIForTeamDraftQueue();
                    }

                    // Saved only here, so the comparison above always looks at the team from the
                    // previous pick change.
                    PreviousTeamOnClock = DraftRoomVM.DraftStateInfo.OnClockTeamID;

                    //change the view for the user is on the clock and we are in the Active state    
                    if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (short)DraftCurrentState.Active)
                    {
                        if (userOnClock)
                        {
                            //if we are on a panel the user cannot make selections, change to available players
                            if (PlayerViewMode > 2)
                            {
                                ShowAvailablePlayersPanel();
                            }
                            // The sound plays whether or not the panel was switched.
                            PlaySoundAndVibrate(SoundEffect.UserIsOnTheClock);
                        }
                    }

                    // Cleared on every change of pick, but not on a change of state alone.
                    fifteenSecondWarningPlayed = false;                 
                }

                //Begin ***********************************************
                //Update the Draft Pick button if needed
                //either a paused status or this is the pick and the draft is in an active state
                if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (short)DraftCurrentState.Active && userOnClock)
                {
                    // The button shows when the user is on the clock and the draft is Active or
                    // Paused, and hides in every other case. Checking first avoids queuing a UI
                    // update on every tick when nothing changed. The property is set through the
                    // main thread because the pass may resume off it after an await.
                    if (!ShowDraftButton)
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            ShowDraftButton = true;
                        });
                    }
                }
                else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (short)DraftCurrentState.Paused && userOnClock)
                {
                    if (!ShowDraftButton)
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            ShowDraftButton = true;
                        });
                    }
                }
                else
                {
                    if (ShowDraftButton)
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            ShowDraftButton = false;
                        });
                    }
                }
                //End ***********************************************

                UIDraftState = DraftRoomVM.DraftStateInfo.DraftCurrentState;
                // These values are written only after every comparison above, so every check in
                // this pass saw the old values. Writing them earlier would make the pick-change
                // block skip.
                UIDraftRound = DraftRoomVM.DraftStateInfo.DraftRound;
                UIDraftRoundPick = DraftRoomVM.DraftStateInfo.DraftRoundPick;

                // The header is rebuilt on every pass; for example, round 3 pick 7 gives "PICK
                // 3.7".
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    PickStatusInfo = "ON THE CLOCK:";
                    PickClockInfo = "PICK " + DraftRoomVM.DraftStateInfo.DraftRound.ToString() + "." + DraftRoomVM.DraftStateInfo.DraftRoundPick.ToString();
                    PickTeamInfo = DraftRoomVM.DraftStateInfo.OnClockTeamName;
                });

                // soundPlaying is cleared at the end of each successful pass.
                soundPlaying = false;
            }
            catch (System.Exception)
            {
                //This method runs every second so lets not bother to much with it
            }
            finally
            {
                //Allow the next timer tick to run
                if (recentEventsFlagSet)
                {
                    UpdatingRecentEvents = false;
                }
                // Cleared last, so the next tick can begin a new pass.
                updateRunningDraftMethodInProgress = false;
            }
        }

        /// <summary>
        /// Events are applied in the order given. For each event, the first ranked player whose
        /// PlayerID equals PlayerID1 has FreeAgent set by event type. Other event types leave that
        /// player unchanged, and events for players not in the list are ignored. A later event for
        /// the same player wins, so a draft followed by a removal leaves FreeAgent true.
        /// </summary>
        private void applyDraftRoomEvents(IEnumerable<DraftRoomMobileVM_DraftRoomEvent> draftRoomEvents)
        {
            foreach (DraftRoomMobileVM_DraftRoomEvent draftRoomEvent in draftRoomEvents)
            {
                foreach (DraftRankedPlayerViewModel drp in DraftRoomVM.DraftRankedPlayers)
                {
                    if (drp.PlayerID.Equals(draftRoomEvent.PlayerID1))
                    {
                        switch (draftRoomEvent.EventTypeID)
                        {

                            //Mark as drafted event
                            case (short)DraftRoomEventType.DraftPlayer:
                                drp.FreeAgent = false;
                                break;

                            //Unmark as drafted event
                            case (short)DraftRoomEventType.RemovePlayer:
                                drp.FreeAgent = true;
                                break;
                        }
                        // Stops the inner search at the first match, so a duplicate PlayerID
                        // further down the list is never touched.
                        break;
                    }
                }
            }

            // The last element of the sequence becomes the new event cursor. An empty sequence
            // would throw here, which is why the caller checks the count first.
            int lastRecord = draftRoomEvents.Count() - 1;
            DraftRoomMobileVM_DraftRoomEvent latestDRE = draftRoomEvents.ElementAt(lastRecord);
            UILastDraftRoomEventID = latestDRE.DraftRoomEventID;

            // The caller and its finally block also clear this flag after this method returns.
            UpdatingRecentEvents = false;
        }

        private void showLastPlayerDraftedInfo()
        {
            // If the last name is empty or only whitespace, no pick message is shown.
            if(DraftRoomVM.DraftStateInfo.LastDraftedLastName.Trim() == string.Empty)
            {
                return;
            }
            // Show the last draft pick information, then switch back after 4 seconds

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // For example, team name "Hawks" gives "Hawks pick is in " followed by the player
                // details.
                PicksAwayMessage = DraftRoomVM.DraftStateInfo.LastDraftedFantasyTeamName + " pick is in " + DraftRoomVM.DraftStateInfo.LastDraftedPlyerFullDetails;
                // A new timer is made on each call; because it does not repeat, it fires once
                // after four seconds and calls updatePickInformationForUser.
                var myDispatchTimer = Application.Current.Dispatcher.CreateTimer();
                myDispatchTimer.Interval = TimeSpan.FromSeconds(4);
                myDispatchTimer.IsRepeating = false;
                myDispatchTimer.Tick += (s, e) =>
                {
                    updatePickInformationForUser();
                };
                myDispatchTimer.Start();
            });
        }

        /// <summary>
        /// The finished-draft text is set on every call. The on-the-clock refresh, hiding the
        /// button and recording the round, pick and state happen only when one of those three
        /// values changed since the UI last showed them.
        /// </summary>
        private async void setupUIForCompletedDraft()
        {
            //if draft is ended stop timer and set shows to draft complete immediatly
            PickClock = string.Empty;
            PicksAwayMessage = string.Empty;

            // Unlike the pick-change block in updateRunningDraft, this check also looks at the
            // state, so a move to the completed state alone triggers the refresh.
            if (UIDraftRound != DraftRoomVM.DraftStateInfo.DraftRound ||
                UIDraftRoundPick != DraftRoomVM.DraftStateInfo.DraftRoundPick ||
                UIDraftState != DraftRoomVM.DraftStateInfo.DraftCurrentState)
            {
                if (!UpdatingDraftOrder)
                {
                    UpdatingDraftOrder = true;
                    updateOnTheClockData();
                    UpdatingDraftOrder = false;
                }

                if (ShowDraftButton)
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        ShowDraftButton = false;
                    });
                }
                UIDraftRound = DraftRoomVM.DraftStateInfo.DraftRound;
                UIDraftRoundPick = DraftRoomVM.DraftStateInfo.DraftRoundPick;

                UIDraftState = DraftRoomVM.DraftStateInfo.DraftCurrentState;

            }
            // These properties are set directly, not through the main thread dispatcher.
            PickStatusInfo = "DRAFT COMPLETE";
            PickClockInfo = string.Empty;
            PickTeamInfo = string.Empty;

            PickClock = "DRAFT COMPLETE";
        }

        /// <summary>
        /// Maps the effect to a sound file and vibrate settings. DraftStarted uses the theme's
        /// start sound, and the two on-clock cases share one alert file. Every listed case vibrates
        /// for 4 and plays a sound. For any other value, audioFile stays empty and both flags stay
        /// false, so nothing happens.
        /// </summary>
        private void PlaySoundAndVibrate(SoundEffect soundEffect)
        {
            string audioFile = string.Empty;
            bool playSound = false;
            bool vibrate = false;
            int vibrateDuration = 4;

            switch (soundEffect)
            {
                case SoundEffect.DraftStarted:
                    audioFile = theme.DraftStartSoundEffect;
                    vibrate = true;
                    vibrateDuration = 4;
                    playSound = true;
                    break;
                case SoundEffect.UserIsOnTheClock:
                    audioFile = "ding-ding-alert-tone.mp3";
                    vibrate = true;
                    vibrateDuration = 4;
                    playSound = true;
                    break;
                case SoundEffect.FifteenSecondsLeftForUsersPick:
                    audioFile = "ding-ding-alert-tone.mp3";
                    vibrate = true;
                    vibrateDuration = 4;
                    playSound = true;
                    break;
            }

            // The work is queued on the main thread and the caller does not wait for it.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (EnableVibrations && vibrate)
                        Vibration.Vibrate(vibrateDuration);

                    // The sound also needs the user's sound setting on, and it is skipped while
                    // soundPlaying is set.
                    if (EnableSoundEffects && playSound && !soundPlaying)
                    {
                        soundPlaying = true;

                        // Waits synchronously for the packaged audio file to open.
                        var stream = OpenAppPackageFileAsync(audioFile).Result;

                        // Each call replaces _player, and the previous player is no longer
                        // referenced here.
                        _player = audioManager.CreatePlayer(stream);
                        _player.Play();
                    }
                }
                catch (Exception)
                {
                    //No clue what types of errors we could have out can move on
                }
                finally
                {
                    // soundPlaying is cleared as soon as playback starts or fails, so it guards
                    // only this setup and not the length of the sound.
                    soundPlaying = false;
                }
            });
        }


        #endregion Properties
    }//End of class
}//End of namespace
