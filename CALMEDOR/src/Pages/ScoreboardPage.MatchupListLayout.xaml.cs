/*
 * Builds the scoreboard screen in code and binds it to a ScoreboardPageViewModel. The constructor
 * stacks league navigation, a week selector, a stats-mode menu, a matchup header, the
 * starting-slot list and the matchup list inside one scrolling vertical stack. View-model
 * properties control whether the menu, the team-scores button and the matchup list are visible, so
 * modes switch when those properties change. Each matchup row comes from
 * CreateMatchupItemTemplate, and tapping a row sends that row's item to a command on the page's
 * view model.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
	public ScoreboardPage(ScoreboardPageViewModel viewModel)
	{
		InitializeComponent();
		// The string paths in the bindings below resolve against this view model, which the
		// sections inherit once they are placed in Content.
		BindingContext = viewModel;
		AddPageLifecycleBehaviors();

		// The markup holds only the slot template; the screen itself is put together from the
		// sections built in code.
		var teamScoresButton = CreateCommandButton("Team Scores", nameof(ScoreboardPageViewModel.ShowTeamScoresModeCommand));
		teamScoresButton.SetBinding(IsVisibleProperty, nameof(ScoreboardPageViewModel.ShowTeamScoresMenuItem));
		var statsMenu = new HorizontalStackLayout
		{
			Children =
			{
				CreateCommandButton("Less Stats", nameof(ScoreboardPageViewModel.ShowLessStatsModeCommand)),
				CreateCommandButton("More Stats", nameof(ScoreboardPageViewModel.ShowMoreStatsModeCommand)),
				teamScoresButton,
				CreateCommandButton("Playoffs", nameof(ScoreboardPageViewModel.ShowPlayoffsCommand))
			}
		};
		statsMenu.SetBinding(IsVisibleProperty, nameof(ScoreboardPageViewModel.ShowStatsDetailLevelMenuSection));

		// The indexer throws if the markup defines no resource with this key, so this lookup must
		// come after InitializeComponent.
		var startingSlots = new CollectionView { ItemTemplate = (DataTemplate)Resources["ScoreboardStartingSlotTemplate"] };
		// A dotted path binds to a nested property: the slots of whatever
		// MatchupScoreboardVMInstance holds, re-read when either level raises a change.
		startingSlots.SetBinding(ItemsView.ItemsSourceProperty, $"{nameof(ScoreboardPageViewModel.MatchupScoreboardVMInstance)}.{nameof(MatchupScoreboardViewModelForMobile.StartingSlots)}");

		var matchups = new CollectionView { ItemTemplate = CreateMatchupItemTemplate() };
		matchups.SetBinding(ItemsView.ItemsSourceProperty, nameof(ScoreboardPageViewModel.Matchups));
		// The matchup list is bound to ShowTeamScores, while the starting-slot list above has no
		// visibility binding of its own.
		matchups.SetBinding(IsVisibleProperty, nameof(ScoreboardPageViewModel.ShowTeamScores));

		Content = new ScrollView
		{
			Content = new VerticalStackLayout
			{
				Children = { BuildLeagueNavigation(), BuildWeekSelector(), statsMenu, BuildMatchupHeader(), startingSlots, matchups }
			}
		};
	}

	private static DataTemplate CreateMatchupItemTemplate()
	{
		// The factory runs once per realized row, so each row gets fresh controls whose binding
		// context is that row's matchup item.
		return new DataTemplate(() =>
		{
			var grid = new Grid
			{
				Padding = 8,
				ColumnDefinitions =
				{
					new ColumnDefinition(GridLength.Star),
					new ColumnDefinition(GridLength.Star)
				}
			};

			var tap = new TapGestureRecognizer();
			// A row's binding context is its item, so the binding looks up to the nearest ancestor
			// whose BindingContext is a ScoreboardPageViewModel to find the command.
			tap.SetBinding(TapGestureRecognizer.CommandProperty,
				new Binding(nameof(ScoreboardPageViewModel.ShowMatchupDetailsCommand),
					source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ScoreboardPageViewModel))));
			// The path "." passes the whole row item as the command parameter, not one of its
			// properties.
			tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			grid.GestureRecognizers.Add(tap);

			// Home team
			var homeLogo = new Image { HeightRequest = 40, WidthRequest = 40 };
			homeLogo.SetBinding(Image.SourceProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamLogoImageUrl));

			var homeChamp = new Label { Text = "Reigning Champ", FontSize = 10 };
			homeChamp.SetBinding(VisualElement.IsVisibleProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamIsEmpireReigningChamp));

			var homeName = new Label { FontAttributes = FontAttributes.Bold };
			homeName.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamName));

			var homeRecord = new Label { FontSize = 12 };
			homeRecord.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamRecord));

			var homePoints = new Label { FontSize = 20 };
			homePoints.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamFantasyPoints));

			var homeProjected = new Label { FontSize = 12 };
			homeProjected.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamProjectedFantasyPoints));

			var homePmr = new Label { FontSize = 12 };
			homePmr.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.HomeTeamPMR));

			var homeColumn = new VerticalStackLayout
			{
				homeLogo, homeChamp, homeName, homeRecord, homePoints, homeProjected, homePmr
			};

			// Away team
			var awayChamp = new Label { Text = "Reigning Champ", FontSize = 10, HorizontalOptions = LayoutOptions.End };
			awayChamp.SetBinding(VisualElement.IsVisibleProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamIsEmpireReigningChamp));

			var awayName = new Label { FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.End };
			awayName.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamName));

			var awayRecord = new Label { FontSize = 12, HorizontalOptions = LayoutOptions.End };
			awayRecord.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamRecord));

			var awayPoints = new Label { FontSize = 20, HorizontalOptions = LayoutOptions.End };
			awayPoints.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamFantasyPoints));

			var awayProjected = new Label { FontSize = 12, HorizontalOptions = LayoutOptions.End };
			awayProjected.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamProjectedFantasyPoints));

			var awayPmr = new Label { FontSize = 12, HorizontalOptions = LayoutOptions.End };
			awayPmr.SetBinding(Label.TextProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamPMR));

			var awayLogo = new Image { HeightRequest = 40, WidthRequest = 40, HorizontalOptions = LayoutOptions.End };
			awayLogo.SetBinding(Image.SourceProperty, nameof(MatchupScoreSummaryForMobile.AwayTeamLogoImageUrl));

			// Same fields as the home column, right-aligned, with the logo last, so the two
			// columns mirror each other.
			var awayColumn = new VerticalStackLayout
			{
				awayChamp, awayName, awayRecord, awayPoints, awayProjected, awayPmr, awayLogo
			};

			// The two star columns split the row width equally, home on the left in column 0 and
			// away on the right in column 1.
			grid.Add(homeColumn, 0, 0);
			grid.Add(awayColumn, 1, 0);

			return grid;
		});
	}
}
