/*
 * Backs a MAUI league standings page. Each time the page appears it loads league details from the
 * injected web service, sets the victory-points and record column widths, applies theme styles and
 * colors, then fetches standings and groups them by division. ShowTeamRoster opens a team roster
 * popup through Mopups and sets a flag so the next Appearing skips the reload. The gradient
 * brushes are rebuilt whenever the theme colors are chosen.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.Pages;
using Mopups.Pages;
using Mopups.Services;
using Microsoft.Maui.Media;


namespace CALMEDOR.ViewModels
{
	[ObservableObject]
	public partial class StandingsPageViewModel : BaseViewModel
	{
		/// <summary>
		/// Also handed to each roster popup's view model, so the popup uses the same service
		/// instance.
		/// </summary>
		readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        bool isBusy;
		/// <summary>
		/// Written only by ShowTeamRoster, which sets it, and Appearing, which clears it.
		/// </summary>
		bool doNotRefresh;
        /// <summary>
        /// Set by Appearing and read by SetStyleForLeagueType, so it must be loaded before that
        /// method runs.
        /// </summary>
        LeagueDetailsVMForMobile viewingLeagueDetails;

        /// <summary>
        /// Bound column widths, where a width of 0 hides the column.
        /// </summary>
        [ObservableProperty]
        int vPColumnWidth;
        [ObservableProperty]
        int recordColumnWidth;

        /// <summary>
        /// Both label styles start as RosterTeamName and are replaced only for PlayerOne leagues.
        /// </summary>
        [ObservableProperty]
        Style themedTeamNameLabelStyle = Application.Current.Resources["RosterTeamName"] as Style;

        [ObservableProperty]
        Style themedSmallTeamNameLabelStyle = Application.Current.Resources["RosterTeamName"] as Style;


        [ObservableProperty]
        Color themeColor1;
        [ObservableProperty]
        Color themeColor2;
        [ObservableProperty]
        Color themeColor3;
        [ObservableProperty]
        Color themeColor4;

        /// <summary>
        /// Bound collection of divisions, each holding its own standings records.
        /// </summary>
        [ObservableProperty]
        ObservableRangeCollection<LeagueDivision> divisions = new ObservableRangeCollection<LeagueDivision>();
        [ObservableProperty]
        Brush dynamicGradientBrush;
        [ObservableProperty]
        Brush dynamicGradientBrush2;

        public StandingsPageViewModel(IFFPCWebService calmedorWebService)
		{
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task Appearing()
        {
            // Any exception from the loading steps is caught and dropped, so widths, styles or
            // standings already set stay as they were.
            try
            {
                // ShowTeamRoster sets this flag before opening the popup, so returning to the page
                // does not reload the standings. That Appearing clears it, so later ones reload.
                if (doNotRefresh) { doNotRefresh = false; return; }

                // get league info
                viewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

                VPColumnWidth = viewingLeagueDetails.VictoryPointsScoring ? 45 : 0;
                // For example, a best ball league gets 0 and the record column is hidden, while a
                // plain league gets 55.
                RecordColumnWidth = (viewingLeagueDetails.WeeklyChallengeLeague || viewingLeagueDetails.PlayoffChallengeLeague || viewingLeagueDetails.BestBallLeague) ? 0 : 55;

                await SetStyleForLeagueType();

                await Refresh();
            }
            catch (Exception)
            {

            }
        }

        async Task Refresh()
        {
            // Cleared before the fetch, so the list stays empty while waiting and also if the
            // service call throws.
            Divisions.Clear();
            var divisions = new List<LeagueDivision>();

            LeagueInputModel inputModel = new LeagueInputModel(SiteSettings.LeagueID, SiteSettings.NFLWeek);

            var leagueStandings = await calmedorWebService.GetLeagueStandings(inputModel);

            foreach (StandingsForMobile standingsRecord in leagueStandings)
            {
                // Divisions are created in the order their first record arrives. For example,
                // records with DivisionIDs 2, 1, 2 give division 2 holding the first and third
                // records, then division 1 holding the second.
                var division = divisions.FirstOrDefault(d => d.DivisionID == standingsRecord.DivisionID);
                if (division == null)
                {
                    division = new LeagueDivision(standingsRecord.DivisionID, standingsRecord.DivisionName);
                    divisions.Add(division);
                }

                division.StandingsRecords.Add(standingsRecord);
            }

            // The grouped divisions are added in one range call rather than one item at a time.
            Divisions.AddRange(divisions, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        }

        [RelayCommand]
        async Task ShowTeamRoster(StandingsForMobile standingsItem)
        {
            // A null item returns early and leaves the refresh flag unchanged.
            if (standingsItem == null) return;

            // Set before the popup is pushed, so returning to this page does not reload the
            // standings.
            doNotRefresh = true;

            TeamRosterPopupViewModel viewModel = new TeamRosterPopupViewModel(calmedorWebService)
            {
                LeagueID = SiteSettings.LeagueID,
                TeamID = standingsItem.TeamID,
            };

            TeamRosterPopup rosterPopup = new TeamRosterPopup(viewModel);

            await MopupService.Instance.PushAsync(rosterPopup);
        }

        [RelayCommand]
        async Task Close()
        {
            // Shell's ".." route navigates back one level.
            await Shell.Current.GoToAsync("..");
        }

        async Task SetStyleForLeagueType()
        {
            if (viewingLeagueDetails.PlayerOneLeague)
            {
                PlayerOneInputModel inputModel = new PlayerOneInputModel()
                {
                    SessionID = SiteSettings.SessionID,
                    LeagueID = SiteSettings.LeagueID,
                };

                PlayerOneTheme theme = await calmedorWebService.GetPlayerOneThemeForLeague(inputModel);

                // The resource keys come from the theme's CssName; a CssName of "x" gives
                // teamNameLabel_x. A missing key throws, and Appearing's catch absorbs it.
                string nameLabelKey = $"teamNameLabel_{theme.CssName}";
                string smallNameLabelKey = $"teamNameLabelSmall_{theme.CssName}";

                this.ThemedTeamNameLabelStyle = (Style)Application.Current.Resources[nameLabelKey];
                this.ThemedSmallTeamNameLabelStyle = (Style)Application.Current.Resources[smallNameLabelKey];

                ThemeColor1 = Color.FromArgb(theme.Color1);
                ThemeColor2 = Color.FromArgb(theme.Color2);
                ThemeColor3 = Color.FromArgb(theme.Color3);
                ThemeColor4 = Color.FromArgb(theme.Color4);

                // The first brush runs from color 4 at the top to color 1 at the bottom. The
                // second runs from color 3 to color 1.
                UpdateGradientColors(ThemeColor4, ThemeColor1);
                UpdateGradientColors2(Color.FromArgb(theme.Color3), Color.FromArgb(theme.Color1));
            }
            else
            {
                // Other leagues use the app's Blue resources, but the second gradient uses fixed
                // hex colors instead.
                ThemeColor1 = (Color)Application.Current.Resources["Blue4"];
                ThemeColor2 = (Color)Application.Current.Resources["Blue6"];
                ThemeColor3 = (Color)Application.Current.Resources["Blue8"];
                ThemeColor4 = (Color)Application.Current.Resources["Blue3"];

                UpdateGradientColors(ThemeColor4, ThemeColor1);
                UpdateGradientColors2(Color.FromArgb("#2C5FC8"), Color.FromArgb("#0036A5"));
            }
        }

        /// <summary>
        /// Builds a new vertical two-stop brush each call instead of editing the old one, so
        /// assigning it raises a property change.
        /// </summary>
        public void UpdateGradientColors(Color startColor, Color endColor)
        {
            DynamicGradientBrush = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0), // Top
                EndPoint = new Point(0, 1),   // Bottom
                GradientStops = new GradientStopCollection
                {
                    new GradientStop { Color = startColor, Offset = 0.0f },
                    new GradientStop { Color = endColor, Offset = 1.0f }
                }
            };
        }

        /// <summary>
        /// Same shape as UpdateGradientColors, but it sets the second brush.
        /// </summary>
        public void UpdateGradientColors2(Color startColor, Color endColor)
        {
            DynamicGradientBrush2 = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0), // Top
                EndPoint = new Point(0, 1),   // Bottom
                GradientStops = new GradientStopCollection
                {
                    new GradientStop { Color = startColor, Offset = 0.0f },
                    new GradientStop { Color = endColor, Offset = 1.0f }
                }
            };
        }
    }
}
