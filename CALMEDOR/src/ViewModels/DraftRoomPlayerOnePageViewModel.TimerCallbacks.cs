/*
 * Timer callbacks refresh the draft state on each tick while keepRunningTimerFunctions is true,
 * and set timerFunctionsStopped once it turns false; the nested enum names the draft sound
 * effects.
 */
using Plugin.Maui.Audio;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Services;
using CALMEDOR.Communications;
using CALMEDOR.Views;
using CommunityToolkit.Maui.Views;

namespace CALMEDOR.ViewModels;

public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
{
    void refreshDraftStateTimerCallback(object s)
    {
        if (keepRunningTimerFunctions)
        {
            refreshDraftState();
        }
        // This is a second check rather than an else, so a stop requested while refreshDraftState
        // ran is recorded on the same tick.
        if(!keepRunningTimerFunctions)
        {
            timerFunctionsStopped = true;
        }
    }

    /// <summary>
    /// Same body as refreshDraftStateTimerCallback, reading and writing the same shared flags.
    /// </summary>
    void timerCallback2(object s)
    {
        if (keepRunningTimerFunctions)
        {
            refreshDraftState();
        }
        if (!keepRunningTimerFunctions)
        {
            timerFunctionsStopped = true;
        }
    }

    public enum SoundEffect
    {
        DraftStarted = 0,
        UserIsOnTheClock = 1,
        FifteenSecondsLeftForUsersPick = 2,
    }

}
