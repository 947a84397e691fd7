/*
 * Builds the page title from the current league's name in upper case and its year, then starts a
 * league load each time the page appears.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueMessagesPage : ContentPage
    {
        public LeagueMessagesPage()
        {
            // CurrentLeague and its LeagueName must be non-null here, or construction throws.
            Title = $"{LeagueService.Instance.CurrentLeague.LeagueName.ToUpper()} {LeagueService.Instance.CurrentLeagueYear}";
            InitializeComponent();
        }

        /// <summary>
        /// The load task is discarded, so the page appears without waiting for leagues to finish
        /// loading.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // load leagues if required

            _ = LeagueService.Instance.LoadLeagues(refresh: false);
        }
    }
}
