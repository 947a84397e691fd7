/*
 * Finishes the draft room view model's handling of a completed draft and its alert sounds. When
 * the draft is complete, the pick clock texts are cleared, the draft order is fetched again only
 * if the round, pick or state differs from what the UI last recorded, and the status reads "DRAFT
 * COMPLETE". Each sound effect maps to an audio file and vibration settings, which run on the main
 * thread subject to the user's toggles.
 */
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomPageViewModel : BaseViewModel
    {
        private async void setupUIForCompletedDraft()
        {
            PickClock = string.Empty;
            PicksAwayMessage = string.Empty;


            // Compares the server's draft state with the values cached at the end of this block,
            // so repeated calls with the same round, pick and state skip the refetch.
            if (UIDraftRound != DraftRoomVM.DraftStateInfo.DraftRound || UIDraftRoundPick != DraftRoomVM.DraftStateInfo.DraftRoundPick || UIDraftState != DraftRoomVM.DraftStateInfo.DraftCurrentState)
            {
                // The flag stops overlapping fetches and is reset in finally even when the call
                // throws; an exception is swallowed, so the status text below is still set.
                if (!UpdatingDraftOrder)
                {
                    UpdatingDraftOrder = true;
                    try
                    {
                        updateDraftOrderData(await calmedorWebService.GetDraftOrderVMForDraftRoom(new(SiteSettings.LeagueID, SiteSettings.TeamID)));
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        UpdatingDraftOrder = false;
                    }
                }

                // Checked first so nothing is posted to the main thread when the button is already
                // hidden.
                if (ShowDraftButton)
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        ShowDraftButton = false;
                    });

                // These are cached even if the fetch failed or was skipped because one was already
                // running.
                UIDraftRound = DraftRoomVM.DraftStateInfo.DraftRound;
                UIDraftRoundPick = DraftRoomVM.DraftStateInfo.DraftRoundPick;
                UIDraftState = DraftRoomVM.DraftStateInfo.DraftCurrentState;

            }

            PickStatusInfo = "DRAFT COMPLETE";
            PickClockInfo = string.Empty;
            PickTeamInfo = string.Empty;
        }
        private void PlaySoundAndVibrate(SoundEffect soundEffect)
        {
            string audioFile = string.Empty;
            bool playSound = false;
            bool vibrate = false;
            // Any effect not matched below leaves playSound and vibrate false, so the call does
            // nothing.
            int vibrateDuration = 4;


            switch (soundEffect)
            {
                case SoundEffect.DraftStarted:
                    {
                        audioFile = DraftRoomVM.DraftStartSoundEffect;
                        vibrate = true;
                        vibrateDuration = 4;
                        playSound = true;
                        break;
                    }

                case SoundEffect.UserIsOnTheClock:
                    {
                        audioFile = "ding-ding-alert-tone.mp3";
                        vibrate = true;
                        vibrateDuration = 4;
                        playSound = true;

                        break;
                    }
                case SoundEffect.FifteenSecondsLeftForUsersPick:
                    {
                        audioFile = "ding-ding-alert-tone.mp3";
                        vibrate = true;
                        vibrateDuration = 4;
                        playSound = true;
                        break;
                    }
            }

            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Allows for vibrations when sound is disabled
                    if (EnableVibrations && vibrate)
                    {
                        Vibration.Vibrate(vibrateDuration);
                    }

                    // Sound needs both the user toggle and the soundPlaying flag to be clear,
                    // while vibration depends only on its own toggle.
                    if (EnableSoundEffects && playSound && !soundPlaying)
                    {
                        soundPlaying = true;

                        // Result waits synchronously for the packaged file stream on the main
                        // thread.
                        Stream audioStream = FileSystem.OpenAppPackageFileAsync(audioFile).Result;
                        audioManager.CreatePlayer(audioStream).Play();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Runs once Play() has been called or an exception was caught, clearing the
                    // flag for the next call.
                    soundPlaying = false;
                }

            });
        }
    }
}
