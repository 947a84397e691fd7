/*
 * Code-behind for the scoreboard page, which shows a weekly matchup and opens box scores and team
 * info popups. The constructor sets the page and loading-placeholder view models. Each appearance
 * closes any open team popup and asks the view model to run its data logic. Tapping a team's
 * summary label opens the box score page and then sends it a load command through MessagingCenter.
 * The reload button and the refresh path drop cached matchup summaries and call the view model
 * with both flags true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CALMEDOR.BusinessLogic;
using CALMEDOR.Common.Settings;
using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        public ScoreboardPage()
        {
            InitializeComponent();
            BindingContext = new ScoreboardPageViewModel();
            MyLoadingPlaceholderView.BindingContext = new LoadingPlaceholderViewModel(false);
            // The data store for the current team key is only created when none is set yet, so
            // later constructions keep the existing one.
            CurrentDataStore ??= new CurrentDataStore(TeamSettings.CurrentTeamKey);
        }

        protected override async void OnAppearing()
        {
            // Times the whole appearance so the elapsed time can be logged at the end.
            var localSw = Stopwatch.StartNew();
            TelemetryHelper.TrackPage(nameof(ScoreboardPage), this.GetType().Name);
            base.OnAppearing();
            // Closes team popups left open from an earlier visit, so the page always reappears
            // without a popup showing.
            if (HomeTeamInfoPopupModal.IsVisible)
                HomeTeamInfoPopupModal.HidePopup();

            if (AwayTeamInfoPopupModal.IsVisible)
                AwayTeamInfoPopupModal.HidePopup();

            var vm = (ScoreboardPageViewModel)BindingContext;

            // checks the following things before running: IsNotBusy, logged in, team is selected, player is on a team
            vm.EvaluateRunDataLogicCommand(false, false);
            // The label is upper-cased, giving "OPENED SCOREBOARDPAGE" for this page.
            localSw.TrackElapsedTime($"Opened {this.GetType().Name}".ToUpper());
        }

        protected override void OnDisappearing()
        {
            TelemetryHelper.TrackEvent(nameof(ScoreboardPage));
            base.OnDisappearing();
        }

        // this function will launch the BoxScorePage
        async Task GoToBoxScorePage(
            MatchupScoreSummaryForMobile matchupScoreSummaryForMobile, string tappedLabelText, bool isHomeTeam)
        {
            // Navigation is awaited first, so the load command below is sent only after the box
            // score page has been navigated to.
            await Shell.Current.GoToAsync(new ShellNavigationState($"{nameof(BoxScorePage)}"));

            // The command carries the tapped summary, the label text, the view model's current
            // week, which side was tapped, and an Empire Finals flag taken from the Response of an
            // IsEmpireFinalsMsg.
            var newLoadBoxScorePageViewModelCommand = new LoadBoxScorePageViewModelCommand
            {
                MatchupScoreSummaryForMobile = matchupScoreSummaryForMobile,
                TappedLabelText = tappedLabelText,
                CurrentWeek = ((ScoreboardPageViewModel)BindingContext).CurrentWeek,
                IsTappingHomeTeam = isHomeTeam,
                IsEmpireFinals = MessagingCenter.Instance.
                    Send(new IsEmpireFinalsMsg()).Response
            };
            MessagingCenter.Instance.Send(newLoadBoxScorePageViewModelCommand);
        }

        // :::::::::::::::::::::: START :: EVENT HANLDERS ::::::::::::::::::::::
        // :::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::

        void LoadLeagueBracketsClicked(System.Object sender, System.EventArgs e)
        {
            var g = TelemetryHelper.TrackEventWithValues("ScoreboardPage :: LoadLeagueBracketsClicked",
                new Dictionary<string, string>
                {
                    { "Ticks", DateTime.Now.Ticks.ToString() }
                });
            MessagingCenter.Instance.Send(new LoadLeagueBracketsMsg());
        }

        async void OnBoxScoreReloadedBtnClicked(
            object sender, EventArgs args)
        {
            var g = TelemetryHelper.TrackEventWithValues("ScoreboardPage :: OnBoxScoreReloadedBtnClicked",
                new Dictionary<string, string>
                {
                    { "Ticks", DateTime.Now.Ticks.ToString() }
                });

            // Disabled while the reload and the press animation run, so repeated taps are ignored
            // until the end of the handler.
            BoxScoreReloadedButtonFrame.IsEnabled = false;   // disable button after it's clicked

            var vm = (ScoreboardPageViewModel)BindingContext;
            // Uses the first cached summary whose WeekNumber matches the current week; if there is
            // none, nothing is reloaded, but the animation still plays and the button is still
            // hidden.
            var currentScore = vm.MatchupScoreSummaryForMobileSingleton
                .MatchupScoreSummaryForMobileInfo.Where(x => x.WeekNumber == vm.CurrentWeek).FirstOrDefault();

            // UpdatedBoxScore marks an entry already reloaded, so the same cached entry is not
            // reloaded twice.
            if (currentScore != null && currentScore.UpdatedBoxScore == false)
            {
                currentScore.UpdatedBoxScore = true;

                // The cached entry is removed on the main thread, since the collection belongs to
                // the view model bound to the UI.
                Device.BeginInvokeOnMainThread(
                    () => vm.MatchupScoreSummaryForMobileSingleton.MatchupScoreSummaryForMobileInfo.Remove(currentScore));

                // this will reload the box score page with the latest and forcing a refresh to the server
                vm.EvaluateRunDataLogicCommand(true, true);
            }

            // when using TapGestureRecognizer with a button, compression animation does not happen, this is 
            // the code to create the animation for you.
            await (sender as Button).ScaleTo(0.9, 50, Easing.CubicOut);
            // Scales down to 0.9 and back to 1, 50 ms each, for about 100 ms of press feedback.
            await (sender as Button).ScaleTo(1, 50, Easing.CubicIn);

            BoxScoreReloadedButtonFrame.IsEnabled = true;   // re-enable button after it's clicked
            BoxScoreReloadedButtonFrame.IsVisible = false;  // hide the button after it's clicked
        }

        async Task RefreshScoreboardAsync()
        {
            var vm = (ScoreboardPageViewModel)BindingContext;

            // Returns early while the view model is busy, so a refresh never starts during a load
            // already running.
            if (vm.IsNotBusy == false)
                return;

            var g = TelemetryHelper.TrackEventWithValues("ScoreboardPage :: Refreshed",
                new Dictionary<string, string>
                {
                    { "TeamName", TeamSettings.CurrentTeamName },
                    { "Username", TeamSettings.CurrentUserName }
                });

            // The null-conditional lets the clear be skipped when the list is null; clearing drops
            // all cached weeks, not just the current one.
            vm.MatchupScoreSummaryForMobileSingleton.MatchupScoreSummaryForMobileInfo?.Clear();

            // re-send message to reload the data
            vm.EvaluateRunDataLogicCommand(true, true);
        }

        async void HomeTeamInfoClicked(System.Object sender, System.EventArgs e)
        {
            // pop an modal view
            HomeTeamInfoPopupModal.ShowPopup();
        }

        void HideHomeTeamInfoPopupModal(System.Object sender, System.EventArgs e)
        {
            // close the modal view
            HomeTeamInfoPopupModal.HidePopup();
        }

        async void HomeTeamScoreboardSummaryTapped(System.Object sender, System.EventArgs e)
        {
            // The summary comes from the tapped label's BindingContext and its text is passed as
            // the tapped text; true marks the home side.
            await GoToBoxScorePage(
                ((sender as Label).BindingContext as MatchupScoreSummaryForMobile),
                (sender as Label).Text,
                true);
        }

        async void AwayTeamInfoClicked(System.Object sender, System.EventArgs e)
        {
            // pop an modal view
            AwayTeamInfoPopupModal.ShowPopup();
        }

        void HideAwayTeamInfoPopupModal(System.Object sender, System.EventArgs e)
        {
            // close the modal view
            AwayTeamInfoPopupModal.HidePopup();
        }

        async void AwayTeamScoreboardSummaryTapped(System.Object sender, System.EventArgs e)
        {
            // Same as the home handler, but false marks the away side.
            await GoToBoxScorePage(
                ((sender as Label).BindingContext as MatchupScoreSummaryForMobile),
                (sender as Label).Text,
                false);
        }
        // :::::::::::::::::::::: END :: EVENT HANLDERS ::::::::::::::::::::::
        // :::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::::
    }
}
