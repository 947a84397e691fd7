/*
 * Drives a three-week playoff page for weeks 15 to 17, showing two featured matches per week plus,
 * in week 15, a list of bye matchups. Appearing records network state, subscribes to connectivity
 * changes, fetches league details and playoff data from CALMEDORWebAPIService, clamps ViewingWeek
 * into 15–17, then calls Refresh. Refresh maps the week to match numbers 2 and 3, then 5 and 6,
 * then 7 and 8, and fills the bye list in week 15. It needs LeaguePlayoffsVM from Appearing before
 * any week command can work. Connectivity changes update the offline indicator and refresh when
 * internet returns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class Playoffs6T3WViewModel : ViewModelBase
    {
        private string match1Label;
        private string match2Label;

        private LeagueDetailsVMForMobile ViewingLeagueDetails;

        private LeaguePlayoffsViewModel leaguePlayoffsVM;
        private int viewingWeek;
        private PlayoffMatch match1;
        private PlayoffMatch match2;
        private bool showByeWeekSection;

        /// <summary>
        /// Starts true so the first Refresh is not skipped before Appearing has checked
        /// connectivity.
        /// </summary>
        private bool networkConnectionFound = true;

        public bool NetworkConnectionFound
        {
            get { return networkConnectionFound; }
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }

        /// <summary>
        /// Has no setter, so the NetworkConnectionFound setter raises its change notification.
        /// </summary>
        public bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }

        public string Match1Label
        {
            get { return match1Label; }
            set { SetProperty(ref match1Label, value); }
        }

        public string Match2Label
        {
            get { return match2Label; }
            set { SetProperty(ref match2Label, value); }
        }

        /// <summary>
        /// Stays 0 until the first appearance, which treats 0 as no week chosen.
        /// </summary>
        public int ViewingWeek
        {
            get { return viewingWeek; }
            set { SetProperty(ref viewingWeek, value); }
        }

        public LeaguePlayoffsViewModel LeaguePlayoffsVM
        {
            get { return leaguePlayoffsVM; }
            set { SetProperty(ref leaguePlayoffsVM, value); }
        }

        public PlayoffMatch Match1
        {
            get { return match1; }
            set { SetProperty(ref match1, value); }
        }

        public PlayoffMatch Match2
        {
            get { return match2; }
            set { SetProperty(ref match2, value); }
        }

        /// <summary>
        /// True only while week 15 is shown. Weeks 16 and 17 set it false.
        /// </summary>
        public bool ShowByeWeekSection
        {
            get { return showByeWeekSection; }
            set { SetProperty(ref showByeWeekSection, value); }
        }

        /// <summary>
        /// Created once in the constructor, and Refresh replaces its contents in place. This setter
        /// raises no change notification, so swapping in a new collection would not reach the view.
        /// </summary>
        public ObservableRangeCollection<PlayoffMatch> ByeWeeksMatchups { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand ShowRosterCommand { get; }
        public AsyncCommand ShowLiveScoringCommand { get; }
        public AsyncCommand ShowLeagueCommand { get; }

        public AsyncCommand ShowPreviousWeekCommand { get; }
        public AsyncCommand ShowNextWeekCommand { get; }
        public AsyncCommand<PlayoffMatch> ShowMatchupCommand { get; }

        /// <summary>
        /// Only wires commands and creates the bye list; data loads when PageAppearingCommand runs.
        /// </summary>
        public Playoffs6T3WViewModel()
        {
            Title = "Playoffs";

            ByeWeeksMatchups = new ObservableRangeCollection<PlayoffMatch>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            BackCommand = new AsyncCommand(Back);
            ShowRosterCommand = new AsyncCommand(ShowRoster);
            ShowLiveScoringCommand = new AsyncCommand(ShowLiveScoring);
            ShowLeagueCommand = new AsyncCommand(ShowLeague);

            ShowPreviousWeekCommand = new AsyncCommand(ShowPreviousWeek);
            ShowNextWeekCommand = new AsyncCommand(ShowNextWeek);
            ShowMatchupCommand = new AsyncCommand<PlayoffMatch>(ShowMatchup);
        }

        private async Task Appearing()
        {
            // Assigns the property so the bound indicators are notified of this check.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
            }
            else
            {
                NetworkConnectionFound = false;
            }

            // Removes any earlier handler first so each appearance leaves a single subscription.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            this.ViewingLeagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(
                new LeagueDetailsInputModel(App.sessionID, App.ltuid));

            // Starts from App.nflWeek on first appearance, while later appearances keep the week
            // the user navigated to.
            if (this.ViewingWeek == 0)
            {
                this.ViewingWeek = App.nflWeek;
            }

            // Clamps into 15–17, so App.nflWeek 12 shows week 15 and 18 shows week 17.
            if (this.ViewingWeek > 17)
            {
                this.ViewingWeek = 17;
            }
            if (this.ViewingWeek < 15)
            {
                this.ViewingWeek = 15;
            }

            this.LeaguePlayoffsVM = await CALMEDORWebAPIService.GetLeaguePlayoffsVM(new LeaguePlayoffsInputModel(App.ltuid, App.sessionID));

            // Comes after the fetch because Refresh reads LeaguePlayoffsVM.
            await Refresh();
        }

        /// <summary>
        /// Regaining internet starts Refresh without awaiting it. Losing it only flips the flag and
        /// keeps the current display.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
                _ = Refresh();
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }

        /// <summary>
        /// Week 15 features matches 2 and 3 and lists 1 and 4 as bye matchups. Week 16 shows 5 and
        /// 6 as semi-finals, and week 17 shows 7 as championship and 8 as third place. Find returns
        /// null for a missing number, so Match1 or Match2 can be null, and other weeks change
        /// nothing.
        /// </summary>
        private async Task Refresh()
        {
            // Offline, the previously shown week stays as it was.
            if (!networkConnectionFound)
            {
                return;
            }

            switch (this.ViewingWeek)
            {
                case 15:
                    this.Match1Label = "MATCHUP 1";
                    this.Match2Label = "MATCHUP 2";
                    PlayoffMatch match2 = this.LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 2);
                    PlayoffMatch match3 = this.LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 3);
                    this.Match1 = match2;
                    this.Match2 = match3;
                    this.ShowByeWeekSection = true;
                    // FindAll returns an empty list when neither number exists, so the bye list is
                    // then cleared.
                    List<PlayoffMatch> byeMatches = this.LeaguePlayoffsVM.PlayoffsMatches.FindAll(m => (m.MatchNumber == 1 || m.MatchNumber == 4));
                    this.ByeWeeksMatchups.ReplaceRange(byeMatches);
                    break;
                case 16:
                    this.Match1Label = "SEMI-FINAL 1";
                    this.Match2Label = "SEMI-FINAL 2";
                    PlayoffMatch match5 = this.LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 5);
                    PlayoffMatch match6 = this.LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 6);
                    this.Match1 = match5;
                    this.Match2 = match6;
                    // Only hides the section; ByeWeeksMatchups keeps its week-15 entries.
                    this.ShowByeWeekSection = false;
                    break;
                case 17:
                    this.Match1Label = "CHAMPIONSHIP";
                    this.Match2Label = "3RD PLACE";
                    PlayoffMatch champMatch = this.LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 7);
                    PlayoffMatch thirdPlaceMatch = this.LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 8);
                    this.Match1 = champMatch;
                    this.Match2 = thirdPlaceMatch;
                    this.ShowByeWeekSection = false;
                    break;
            }
        }

        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        private async Task ShowRoster()
        {
            string route = "SetLineupPage";
            await Shell.Current.GoToAsync(route);
        }

        private async Task ShowLiveScoring()
        {
            string route = "ScoreboardPage";
            await Shell.Current.GoToAsync(route);
        }

        private async Task ShowLeague()
        {
            string route = "LeagueMenuPage";
            await Shell.Current.GoToAsync(route);
        }

        private async Task ShowPreviousWeek()
        {
            // Week 15 is the floor, so the command does nothing there.
            if (this.ViewingWeek > 15)
            {
                this.ViewingWeek -= 1;
                await this.Refresh();
            }
        }

        /// <summary>
        /// The upper bound is App.nflWeek clamped into 15–17. For example, App.nflWeek 16 lets the
        /// view reach 16 but not 17, and 14 keeps it at 15.
        /// </summary>
        private async Task ShowNextWeek()
        {
            int lastAvailableWeek = App.nflWeek;

            if(App.nflWeek > 17)
            {
                lastAvailableWeek = 17;
            }
            else if (App.nflWeek < 15)
            {
                lastAvailableWeek = 15;
            }

            if (this.ViewingWeek < lastAvailableWeek)
            {
                this.ViewingWeek += 1;
                await this.Refresh();
            }
        }

        private async Task ShowMatchup(PlayoffMatch match)
        {
            // Before week 15 only the alert shows, whatever match is passed.
            if(App.nflWeek < 15)
            {
                await Application.Current.MainPage
                        .DisplayAlert("View Scoreboard", "The scoreboard is not available until the league playoffs start in week 15", "OK");
                return;
            }

            if (match == null) return;

            // The leading // makes this an absolute Shell route, and the query passes the viewed
            // week and the match's Team1TeamID as ViewingWeek and ViewingTeamID.
            string route = $"//MyTeamsPage/ScoreboardPage?ViewingWeek={this.viewingWeek}&ViewingTeamID={match.Team1TeamID}";
            await Shell.Current.GoToAsync(route);
        }
    }
}
