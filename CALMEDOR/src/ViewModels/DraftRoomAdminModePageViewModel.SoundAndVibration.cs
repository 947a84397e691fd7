/*
 * Turns a draft-room sound effect into an audio file name plus vibrate and play flags, then
 * performs them on the main thread. The user settings EnableVibrations and EnableSoundEffects gate
 * the two outputs, and the shared soundPlaying field is checked and set around playback. Playback
 * uses the injected audioManager and a file packaged with the app.
 */
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.Views;
using Humanizer;
using Mopups.Services;
using Newtonsoft.Json;
using Plugin.Firebase.CloudMessaging;
using Plugin.Maui.Audio;
using ContentPage = Microsoft.Maui.Controls.ContentPage;
using ListView = Microsoft.Maui.Controls.ListView;

namespace CALMEDOR.ViewModels;


public partial class DraftRoomAdminModePageViewModel : BaseViewModel
{
    private void PlaySoundAndVibrate(SoundEffect soundEffect)
    {
        string audioFile = string.Empty;
        bool playSound = false;
        bool vibrate = false;
        // Three effects set their own values; for any other effect both flags stay false, so the
        // callback later does nothing.
        int vibrateDuration = 4;

        switch (soundEffect)
        {
            case SoundEffect.DraftStarted:
                audioFile = "iphone-ding-sound.mp3";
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
            default:
                break;
        }

        // Vibration and audio are queued to the main thread, so this method returns before either
        // happens.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            try
            {
                // Each output has its own gate, so vibration can run while sound is disabled, and
                // the other way round.
                if (EnableVibrations && vibrate)
                {
                    Vibration.Vibrate(vibrateDuration);
                }
                if (EnableSoundEffects && playSound && !soundPlaying)
                {
                    soundPlaying = true;

                    // The file name comes from the switch above and is opened from the app
                    // package.
                    var PlayingStream = FileSystem.OpenAppPackageFileAsync(audioFile).Result;

                    var player = audioManager.CreatePlayer(PlayingStream);

                    player.Play();

                    return;
                }
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                // This runs on every exit, including the return right after Play, so the flag is
                // cleared as soon as playback has started.
                soundPlaying = false;
            }
        });
    }

}
