/*
 * Runs a one-second System.Timers.Timer only while the page is visible and releases the page's
 * picker data when it is hidden. OnAppearing attaches TimerTick, starts the timer and calls Load.
 * OnDisappearing stops and unhooks the timer, then drops it. Any exception in either step is
 * logged and the user is told to restart from the Home Page.
 */
using CALMEDOR.Communications;
using CALMEDOR.Communications.Messaging;
using CALMEDOR.Enums;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using Newtonsoft.Json;
using Plugin.Maui.Audio;
using System.Timers;
using Timer = System.Timers.Timer;

namespace CALMEDOR.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
{
    // Forward Declarations
    public Timer globalPageTimer = new Timer(1000);

    private IForegroundService? _foregroundRequest;

    protected override void OnAppearing()
    {
        base.OnAppearing();
        try
        {
            // Init Global Timer for all of the pages in case something has changed
            if (globalPageTimer == null)
            {
                globalPageTimer = new Timer(1000);
                globalPageTimer.Elapsed += TimerTick;
            }
            if (!globalPageTimer.Enabled)
            {
                // The timer from the field initializer has no handler yet, so the first appearance
                // attaches TimerTick here before starting it.
                globalPageTimer.Elapsed += TimerTick;
                globalPageTimer.Start();
            }

            _foregroundRequest = DependencyService.Get<IForegroundService>();

            Load();
        }
        catch (Exception ex)
        {
            Helpers.Logger.LogException(ex); // Log it
            // The alert is sent through the Dispatcher so it is shown on the UI thread after
            // logging.
            Dispatcher.DispatchAsync(async () => await DisplayAlert("Error", "Screen Load Error, go back to the Home Page and restart", "OK"));
        }
    }

    /// <summary>
    /// Raised on a thread-pool thread every 1000 ms while the timer runs.
    /// </summary>
    private void TimerTick(object? sender, ElapsedEventArgs e)
    {
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        try
        {
            // Init Global Timer for all of the pages in case something has changed
            if (globalPageTimer == null)
            {
                globalPageTimer = new Timer(1000);
                globalPageTimer.Elapsed += TimerTick;
            }
            if (globalPageTimer.Enabled)
            {
                globalPageTimer.Stop();
                globalPageTimer.Elapsed -= TimerTick;
                // With the field set to null, the next OnAppearing builds a fresh timer.
                globalPageTimer = null;
            }

            // The picker sources are detached before usersTeams is cleared.
            Picker_UsersTeam.ItemsSource = null;
            Picker_LeagueTypeGroup.ItemsSource = null;
            usersTeams.Clear();
        }
        catch (Exception ex)
        {
            Helpers.Logger.LogException(ex); // Log it
            Dispatcher.DispatchAsync(async () => await DisplayAlert("Error", "Screen Load Error, go back to the Home Page and restart", "OK"));
        }
    }

}
