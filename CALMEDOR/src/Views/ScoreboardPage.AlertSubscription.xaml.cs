/*
 * Shows a scoreboard for one week and league year through a view model that also gets the page's
 * two ad views. While the page exists, an in-app notification message carrying true reloads the
 * view model's current week and year. Each time the page appears with the view model's
 * InAppNotification flag set, the push topic subscriptions are reset.
 */
using CALMEDOR.Extensions;
using CALMEDOR.Mobile.Extensions;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Plugin.FirebasePushNotification;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        public ScoreboardPageViewModel ScoreboardPageViewModelInstance { get; set; }

        public ScoreboardPage(decimal displayWeek, int leagueYear)
        {
            InitializeComponent();

            // Ad1 and Ad2 are created by InitializeComponent, so this must come after it.
            ScoreboardPageViewModelInstance = new ScoreboardPageViewModel(displayWeek, leagueYear, true, Ad1, Ad2);
            BindingContext = ScoreboardPageViewModelInstance;
            // Only messages sent by the string "ScoreboardPage" under this key are received. A
            // false payload is ignored.
            MessagingCenter.Subscribe<String, bool>("ScoreboardPage", Mobile.Constants.MessageCenterKeys.IN_APP_NOTIFICATION, async (s, data) =>
            {
                if (data == true)
                {
                    await ScoreboardPageViewModelInstance.ResetData(ScoreboardPageViewModelInstance.DisplayWeek, ScoreboardPageViewModelInstance.LeagueYear);
                }
            });
        }

        /// <summary>
        /// Falls back to the default week and league year.
        /// </summary>
        public ScoreboardPage() : this (WeekOperations.DefaultWeek(), LeagueOperations.DefaultLeagueYear())
        {
        }

        protected override void OnAppearing()
        {
            if (ScoreboardPageViewModelInstance.InAppNotification)
            {
                // Clearing all topics first leaves the device on only "Push" and one league topic.
                // For example, league type 2 gives "League2".
                CrossFirebasePushNotification.Current.UnsubscribeAll();
                CrossFirebasePushNotification.Current.Subscribe("Push");
                CrossFirebasePushNotification.Current.Subscribe($"League{((int)ApplicationSingleton.GetSettingByKey(SettingsKeys.LeagueType)).ToString()}");
            }
            base.OnAppearing();
        }
    }
}
