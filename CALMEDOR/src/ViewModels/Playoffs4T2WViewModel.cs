/*
 * Drives a playoff page that spans weeks 13 and 14 and shows two matches per week. Appearing
 * records network state, subscribes to connectivity changes, fetches league details and playoff
 * data from CALMEDORWebAPIService, clamps ViewingWeek into 13–14, then calls Refresh. Refresh
 * picks the two matches for the viewed week by MatchNumber. It relies on LeaguePlayoffsVM having
 * been loaded by Appearing, so the week commands only work after the page has appeared once. The
 * remaining commands navigate through Shell routes.
 */
using System;
using System.Threading.Tasks;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class Playoffs4T2WViewModel : ViewModelBase
    {
        private string playoffsTypeLabel;
        private string match1Label;
        private string match2Label;

        /// <summary>
        /// Loaded on each appearance; only its CALMEDORLeagueTypeID is read, to choose the playoffs
        /// heading.
        /// </summary>
        private LeagueDetailsVMForMobile ViewingLeagueDetails;

        private LeaguePlayoffsViewModel leaguePlayoffsVM;
		private int viewingWeek;
		private PlayoffMatch match1;
		private PlayoffMatch match2;

        /// <summary>
        /// Starts true so Refresh is not skipped before Appearing has checked connectivity.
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
        /// Has no setter of its own, so the NetworkConnectionFound setter raises its change
        /// notification.
        /// </summary>
        public bool NetworkConnectionNotFound
        {
            get { return !networkConnectionFound; }
        }

        public string PlayoffsTypeLabel
        {
            get { return playoffsTypeLabel; }
            set { SetProperty(ref playoffsTypeLabel, value); }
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
        /// Stays 0 until the first appearance, and Appearing treats 0 as no week chosen yet.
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

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand ShowRosterCommand { get; }
        public AsyncCommand ShowLiveScoringCommand { get; }
        public AsyncCommand ShowLeagueCommand { get; }

        public AsyncCommand ShowPreviousWeekCommand { get; }
        public AsyncCommand ShowNextWeekCommand { get; }
        public AsyncCommand<PlayoffMatch> ShowMatchupCommand { get; }

        /// <summary>
        /// Only wires commands; no data is fetched until PageAppearingCommand runs.
        /// </summary>
        public Playoffs4T2WViewModel()
        {
            Title = "Playoffs";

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
            // Assigns through the property so the bound connection indicator is notified.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
            }
            else
            {
                NetworkConnectionFound = false;
            }

            // Removes any earlier handler first so only one stays attached across appearances.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            this.ViewingLeagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(
                new LeagueDetailsInputModel(App.sessionID, App.ltuid));

            // Starts from App.nflWeek on first appearance, while later appearances keep whatever
            // week the user navigated to.
            if (this.ViewingWeek == 0)
			{
				this.ViewingWeek = App.nflWeek;
			}

            // Clamps into the two playoff weeks, so App.nflWeek 10 shows week 13 and 16 shows week
            // 14.
            if (this.ViewingWeek > 14)
            {
                this.ViewingWeek = 14;
            }
            if (this.ViewingWeek < 13)
            {
                this.ViewingWeek = 13;
            }

			// Type ID 1 gives one heading, and any other value gives the other.
			this.PlayoffsTypeLabel = this.ViewingLeagueDetails.CALMEDORLeagueTypeID == 1 ? "Main Event League Playoffs" : "Big Gorilla League Playoffs";

			this.LeaguePlayoffsVM = await CALMEDORWebAPIService.GetLeaguePlayoffsVM(new LeaguePlayoffsInputModel(App.ltuid, App.sessionID));

			// Runs last because Refresh reads LeaguePlayoffsVM.
			await Refresh();
        }

        /// <summary>
        /// Regaining internet starts Refresh without awaiting it. Losing it only flips the flag, so
        /// the matches already shown stay on screen.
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
        /// Week 13 shows matches 1 and 2 as semi-finals, and week 14 shows matches 3 and 4 as
        /// championship and third place. Find returns null for a missing number, so Match1 or
        /// Match2 can end up null. Any other week leaves labels and matches unchanged.
        /// </summary>
        private async Task Refresh()
		{
            // While offline the last shown matches are kept rather than recomputed.
            if (!networkConnectionFound)
            {
                return;
            }

			switch (this.ViewingWeek)
			{
				case 13:
					this.Match1Label = "SEMI-FINAL 1";
					this.Match2Label = "SEMI-FINAL 2";
					PlayoffMatch match1 = this.LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 1);
					PlayoffMatch match2 = this.LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 2);
					this.Match1 = match1;
                    this.Match2 = match2;
					break;
				case 14:
					this.Match1Label = "CHAMPIONSHIP";
					this.Match2Label = "3RD PLACE";
					match1 = this.LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 3);
					match2 = this.LeaguePlayoffsVM.PlayoffsMatches.Find(m => m.MatchNumber == 4);
					this.Match1 = match1;
					this.Match2 = match2;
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

        /// <summary>
        /// Week 13 is the floor, so the command does nothing there.
        /// </summary>
        private async Task ShowPreviousWeek()
		{
			if (this.ViewingWeek > 13)
			{
				this.ViewingWeek -= 1;
				await this.Refresh();
			}
		}

		/// <summary>
		/// Blocks weeks beyond App.nflWeek once it is clamped into 13–14. For example, App.nflWeek
		/// 13 keeps the view at 13, and 15 allows stepping to 14.
		/// </summary>
		private async Task ShowNextWeek()
		{
            int lastAvailableWeek = App.nflWeek;

            if (App.nflWeek > 14)
            {
                lastAvailableWeek = 14;
            }
            else if(App.nflWeek < 13)
            {
                lastAvailableWeek = 13;
            }

            if (this.ViewingWeek < lastAvailableWeek)
			{
				this.ViewingWeek += 1;
				await this.Refresh();
			}
		}

        private async Task ShowMatchup(PlayoffMatch match)
		{
            // Before week 13 only the alert shows, even when a match is passed.
            if(App.nflWeek < 13)
            {
                await Application.Current.MainPage
                        .DisplayAlert("View Scoreboard", "The scoreboard is not available until the league playoffs start in week 13", "OK");
                return;
            }
            
			if (match == null) return;

            // The leading // makes this an absolute Shell route, and the query carries the viewed
            // week and the match's Team1TeamID to the scoreboard page.
            string route = $"//MyTeamsPage/ScoreboardPage?ScoreboardWeekOnOpen={this.viewingWeek}&ScoreboardTeamIDOnOpen={match.Team1TeamID}";
            await Shell.Current.GoToAsync(route);
		}
    }
}
