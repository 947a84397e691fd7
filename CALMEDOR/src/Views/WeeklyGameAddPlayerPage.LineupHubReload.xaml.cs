/*
 * Reloads the page's selectable challenge lineup players whenever a hub message reports assigned
 * players, using a view model created with the page.
 */
using System;
using System.Net.Http;
using CALMEDOR.Shared.Common;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeeklyGameAddPlayerPage : ContentPage
    {
        public WeeklyGameAddPlayerPage ()
		{
			InitializeComponent ();
            BindingContext = new CALMEDORWeeklyGameAddPlayerViewModel();
            // The payload is ignored; any message with this name and sender type triggers a full
            // reload.
            MessagingCenter.Subscribe<CALMEDORChallengePlayerPoolPlayerVM>(this, CALMEDOR.Shared.Config.Constants.ChallengeLineupPlayerHubAssignedPlayersMessageName, (v) =>
            {
                // MessagingCenter runs the callback on the sender's thread, so the reload is
                // posted to the main thread.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    ((CALMEDORWeeklyGameAddPlayerViewModel)BindingContext).LoadSelectableChallengeLineupPlayers();
                });
            });
        }
    }
}
