/*
 * Drives the Player One set-lineup page. Appearing loads the user's teams, applies the league's
 * theme (two label styles, four colors and a gradient) and then calls updateViewForSelectedLeague.
 * That method either redirects to another lineup page based on the league kind, or picks the
 * current team and calls updateViewForSelectedLeagueTeam, which fetches the lineup and flattens it
 * into a sorted roster. The league commands change LeagueID, TeamID and LTUID in SiteSettings and
 * then rerun this chain, so SiteSettings is the state every load reads from.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels {
    [ObservableObject]
    public partial class SetLineupPlayerOnePageViewModel : BaseViewModel {

        /// <summary>
        /// Used for every data request, and also handed to each popup view model this page creates.
        /// </summary>
        private readonly IFFPCWebService calmedorWebService;
        /// <summary>
        /// Set just before opening the player card so that the next Appearing keeps the current
        /// roster. Appearing clears it again, so only one appearance is skipped.
        /// </summary>
        private bool doNotRefresh;

        public SetLineupPlayerOnePageViewModel(IFFPCWebService calmedorWebService) {
            this.calmedorWebService = calmedorWebService;
        }

        #region Page Life Cycle

        [RelayCommand]
        private async Task Appearing() {
            try {

                // Returning from the player card skips the reload, and the finally block still
                // clears IsBusy.
                if (doNotRefresh) {
                    doNotRefresh = false;
                    return;
                }
                IsBusy = true;
                // Replaced with a fresh empty object before any request, so team bindings do not
                // keep the previous team while loading.
                ViewingLeagueTeamDetails = new LeagueDetailsVMForMobileTeamInfo();

                // Must load before updateViewForSelectedLeague, which searches this list by LTUID,
                // and before the previous/next commands, which index into it.
                var teams = await calmedorWebService.GetUsersTeamsForNav(new SessVarsInputModel(SiteSettings.SessionID));
                UsersTeamsForNav = teams.ToList();

                var input = new PlayerOneInputModel() { SessionID = SiteSettings.SessionID, LeagueID = SiteSettings.LeagueID };
                var theme = await calmedorWebService.GetPlayerOneThemeForLeague(input);

                // Load teamNameLabel style dynamically
                string teamNameKey = "teamNameLabel_" + theme.CssName;
                // Keys are built from the theme's CssName, so "blue" gives "teamNameLabel_blue"
                // and "teamNameLabelSmall_blue". A missing key throws, and the empty catch then
                // ends the load and keeps the default RosterTeamName styles.
                string teamNameSmallKey = "teamNameLabelSmall_" + theme.CssName;
                ThemedTeamNameLabelStyle = (Style)App.Current.Resources[teamNameKey];
                ThemedSmallTeamNameLabelStyle = (Style)App.Current.Resources[teamNameSmallKey];

                // Theme colors arrive as strings and are parsed by Color.FromArgb. A bad value
                // throws into the same silent catch.
                ThemeColor1 = Color.FromArgb(theme.Color1);
                ThemeColor2 = Color.FromArgb(theme.Color2);
                ThemeColor3 = Color.FromArgb(theme.Color3);
                ThemeColor4 = Color.FromArgb(theme.Color4);
                // Draws the background from color 3 at the top to color 1 at the bottom.
                UpdateGradientColors(ThemeColor3, ThemeColor1);

                await updateViewForSelectedLeague();

            }
            catch (Exception) {
            }
            finally {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Nothing is released here. The command only clears the busy flag.
        /// </summary>
        [RelayCommand]
        private async Task Disappearing() {
            try {
            }
            catch (Exception) {
            }
            finally {
                IsBusy = false;
            }
        }

        [RelayCommand]
        private async Task Back() {
            // Pops one level back in the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }

        #endregion

        /// <summary>
        /// Swallows every failure, so the page keeps whatever it showed before. Find returns null
        /// when no nav team or league team matches the stored ids.
        /// </summary>
        private async Task updateViewForSelectedLeague() {
            try {
                ViewingLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

                var leagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
                ViewingLeagueDetails = leagueDetails;
                // Weekly challenge is tested first, so a league flagged both weekly and playoff
                // goes to the weekly page.
                if (leagueDetails.WeeklyChallengeLeague) {
                    // set lineup for weekly challenge leagues is a different page, no team selector available
                    string nextPage = "weeklychallengesetlineuppage";
                    await Shell.Current.GoToAsync(nextPage);
                }
                else if (leagueDetails.PlayoffChallengeLeague) {
                    // set lineup for playoff challenge leagues is a different page, no team selector available
                    string nextPage = "playoffchallengesetlineuppage";
                    await Shell.Current.GoToAsync(nextPage);
                }
                else if (!leagueDetails.PlayerOneLeague) {
                    // user has somehow gotten to this page on a non-Player One league, send them to the standard My Team Set Lineup Page
                    string nextPage = "//MyTeamsPage/setlineuppage";
                    await Shell.Current.GoToAsync(nextPage);
                }
                else {
                    // If no team matches SiteSettings.TeamID this is null, and the roster load
                    // below fails into its error alert.
                    ViewingLeagueTeamDetails = leagueDetails.Teams.Find(x => x.TeamID == SiteSettings.TeamID);
                    await updateViewForSelectedLeagueTeam();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Rebuilds Roster for ViewingLeagueTeamDetails in the current NFL week. Any failure,
        /// including a null team, shows an alert, and the roster is left as it was.
        /// </summary>
        private async Task updateViewForSelectedLeagueTeam() {
            try {
                IsBusy = true;
                var input = new TeamRosterInputModel(SiteSettings.LeagueID, ViewingLeagueTeamDetails.TeamID, SiteSettings.NFLWeek, ViewingLeagueDetails.SuperflexLeague);
                LineupViewModelForMobile lineup = await calmedorWebService.GetTeamLineup(input);

                List<RosteredPlayerViewModel> rosteredPlayers = new List<RosteredPlayerViewModel>();

                // Empty starter slots are still flagged but are left out of the roster. Only slots
                // holding a player with a PlayerID are added.
                foreach (StartingLineupSlotViewModel slot in lineup.Starters) {
                    slot.BestBallLeague = true;
                    if ((slot.Player != null) && (!string.IsNullOrEmpty(slot.Player.PlayerID))) {
                        slot.Player.BestBallLeague = true;
                        rosteredPlayers.Add(slot.Player);
                    }
                }
                // Every bench player is added without a PlayerID check.
                foreach (RosteredPlayerViewModel player in lineup.BenchPlayers) {
                    player.BestBallLeague = true;
                    rosteredPlayers.Add(player);
                }
                // Uses the roster item type's own default ordering, so starters and bench end up
                // interleaved by that order.
                rosteredPlayers.Sort();
                // 47 units of fixed height plus 43 per row. For example, 15 players give 47 + 645
                // = 692.
                RosterRowHeight = 47 + (43 * rosteredPlayers.Count);
                // Replacing the collection raises a single property change instead of one event
                // per added item.
                Roster = new(rosteredPlayers);
            }
            catch (Exception) {
                await Shell.Current.DisplayAlert("Error", "The roster could not be loaded. Please try again.", "OK");
            }
            finally {
                IsBusy = false;
            }
        }

        #region Navigation Commands

        /// <summary>
        /// Wraps around, so from index 0 of 4 teams it moves to index 3. If the current LTUID is
        /// not in the list, nothing happens.
        /// </summary>
        [RelayCommand]
        private async Task ShowPreviousLeague() {
            TeamSummaryItemForMobile selectedTeam = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
            if (selectedTeam != null) {
                int teamToShow = 0;
                int currentIndex = UsersTeamsForNav.IndexOf(selectedTeam);
                if (currentIndex == 0) {
                    teamToShow = UsersTeamsForNav.Count - 1;
                }
                else {
                    teamToShow = currentIndex - 1;
                }
                // All three ids are updated before the reload, because both the league details and
                // roster requests read them from SiteSettings.
                SiteSettings.LeagueID = UsersTeamsForNav[teamToShow].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[teamToShow].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[teamToShow].LTUID;
                await updateViewForSelectedLeague();
            }
        }

        [RelayCommand]
        private async Task ShowNextLeague() {
            TeamSummaryItemForMobile selectedTeam = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);
            if (selectedTeam != null) {
                int teamToShow = 0;
                int currentIndex = UsersTeamsForNav.IndexOf(selectedTeam);
                // At or past the last index it wraps to 0, so with 4 teams, index 3 moves to 0.
                if (currentIndex >= UsersTeamsForNav.Count - 1) {
                    teamToShow = 0;
                }
                else {
                    teamToShow = currentIndex + 1;
                }
                SiteSettings.LeagueID = UsersTeamsForNav[teamToShow].LeagueID;
                SiteSettings.TeamID = UsersTeamsForNav[teamToShow].UsersTeamID;
                SiteSettings.LTUID = UsersTeamsForNav[teamToShow].LTUID;
                await updateViewForSelectedLeague();
            }
        }

        [RelayCommand]
        private async Task ShowLeaguesModal() {

            // A new popup and view model are built on each use. The command waits until the popup
            // reports a selection.
            TeamSelectorPopupViewModel viewModel = new TeamSelectorPopupViewModel(calmedorWebService);
            var modalPage = new Pages.TeamSelectorPopup(viewModel);
            await Mopups.Services.MopupService.Instance.PushAsync(modalPage);

            // Await user interaction
            var selectedLTUID = await modalPage.PopupClosedTask;

            // The popup returns an LTUID. A value not found in UsersTeamsForNav leaves the current
            // league unchanged.
            TeamSummaryItemForMobile selectedTeam = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);
            if (selectedTeam != null) {
                SiteSettings.LeagueID = selectedTeam.LeagueID;
                SiteSettings.TeamID = selectedTeam.UsersTeamID;
                SiteSettings.LTUID = selectedTeam.LTUID;
                await updateViewForSelectedLeague();
            }
        }

        [RelayCommand]
        private async Task ShowLeagueTeamsModal() {
            LeagueTeamSelectorPopupViewModel viewModel = new LeagueTeamSelectorPopupViewModel(calmedorWebService);
            var modalPage = new Pages.LeagueTeamSelectorPopup(viewModel);

            await Mopups.Services.MopupService.Instance.PushAsync(modalPage);

            // Await user interaction
            var selectedTeamID = await modalPage.PopupClosedTask;
            // Find team by id in LeagueDetailsVM
            var selectedLeagueTeam = ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedTeamID);
            // Reloads only when a different team in the same league is picked. SiteSettings.TeamID
            // is not changed, because the roster request reads ViewingLeagueTeamDetails.TeamID.
            if ((selectedLeagueTeam != null) && selectedLeagueTeam.TeamID != ViewingLeagueTeamDetails.TeamID) {
                ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedLeagueTeam.TeamID);
                await updateViewForSelectedLeagueTeam();
            }
        }

        [RelayCommand]
        private async Task ShowPlayerCard(RosteredPlayerViewModel playerSelected) {
            if (playerSelected == null) {
                return;
            }

            // Set before navigating, so coming back from the card does not reload the page.
            doNotRefresh = true;
            string nextPage = $"playercardpage?SourcePageID={1}&LeagueID={SiteSettings.LeagueID}" +
                $"&PlayerID={playerSelected.PlayerID}";

            await Shell.Current.GoToAsync(nextPage);
        }

        [RelayCommand]
        private async Task MovePlayer(RosteredPlayerViewModel player) {
            // Locked players and empty rows with no PlayerID are ignored.
            if (player == null || player.Locked || string.IsNullOrEmpty(player.PlayerID)) {
                return;
            }

            // The player to move is passed through SiteSettings.MovePlayerID, not the route.
            SiteSettings.MovePlayerID = player.PlayerID;
            // doNotRefresh is not set here, so returning from the move page reloads the roster
            // with the new lineup.
            await Shell.Current.GoToAsync("editlineupmoveplayerpage");
        }

        [RelayCommand]
        private async Task ShowLiveScoring() {
            string nextPage = "scoreboardplayeronepage";
            await Shell.Current.GoToAsync(nextPage);
        }

        [RelayCommand]
        private async Task ShowLeague() {
            string nextPage = "leaguemenupage";
            await Shell.Current.GoToAsync(nextPage);
        }


        #endregion


        #region Properties

        /// <summary>
        /// Set by Appearing and by the roster load, and cleared in their finally blocks.
        /// </summary>
        [ObservableProperty]
        private bool isBusy;

        [ObservableProperty]
        private TeamSummaryItemForMobile viewingLeague;

        [ObservableProperty]
        private LeagueDetailsVMForMobile viewingLeagueDetails;

        [ObservableProperty]
        private LeagueDetailsVMForMobileTeamInfo viewingLeagueTeamDetails;

        /// <summary>
        /// Ordered as the service returned it. The previous/next commands rely on this order for
        /// cycling.
        /// </summary>
        [ObservableProperty]
        private List<TeamSummaryItemForMobile> usersTeamsForNav;

        /// <summary>
        /// Computed from the roster count so the list can be given a fixed height.
        /// </summary>
        [ObservableProperty]
        private int rosterRowHeight;

        [ObservableProperty]
        private ObservableCollection<RosteredPlayerViewModel> roster = new();

        /// <summary>
        /// Starts with the shared RosterTeamName style until Appearing swaps in the themed style.
        /// </summary>
        [ObservableProperty]
        private Style themedTeamNameLabelStyle = Microsoft.Maui.Controls.Application.Current.Resources["RosterTeamName"] as Style;

        [ObservableProperty]
        private Style themedSmallTeamNameLabelStyle = Microsoft.Maui.Controls.Application.Current.Resources["RosterTeamName"] as Style;

        [ObservableProperty]
        private Color themeColor1;

        [ObservableProperty]
        private Color themeColor2;

        [ObservableProperty]
        private Color themeColor3;

        [ObservableProperty]
        private Color themeColor4;

        /// <summary>
        /// Rebuilt by UpdateGradientColors.
        /// </summary>
        [ObservableProperty]
        private Brush dynamicGradientBrush;

        #endregion


        #region Methods


        /// <summary>
        /// Builds a vertical gradient from top (0,0) to bottom (0,1) in relative coordinates. A new
        /// brush is assigned each time so the binding sees the change.
        /// </summary>
        public void UpdateGradientColors(Color startColor, Color endColor) {
            DynamicGradientBrush = new LinearGradientBrush {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(0, 1),
                GradientStops = new GradientStopCollection {
                    new GradientStop { Color = startColor, Offset = 0 },
                    new GradientStop { Color = endColor, Offset = 1 }
                }
            };
        }

        #endregion
    }
}
