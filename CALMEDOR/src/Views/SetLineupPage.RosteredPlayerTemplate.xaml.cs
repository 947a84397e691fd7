/*
 * Builds the row template for the page's list of rostered players. Each row's controls bind to
 * properties of that row's player item. Their commands instead bind through the page's
 * BindingContext, so one page-level command receives the player item as its parameter. Tapping the
 * slot, move or lock controls invokes MovePlayerCommand. Tapping the headshot or name invokes
 * PlayerCardCommand.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SetLineupPage : ContentPage
{
	/// <summary>
	/// The page calls this to get its row template. The factory inside returns a new DataTemplate.
	/// </summary>
	private DataTemplate CreateRosteredPlayerTemplate()
	{
		// The lambda runs once for each cell that is created. Every row therefore gets its own set
		// of controls, and the controls are not shared between rows.
		return new DataTemplate(() =>
		{
			var positionSlotButton = new Button();
			// The Style itself comes from the player item, so the item must expose a Style object
			// under this name, not a style key.
			positionSlotButton.SetBinding(Button.StyleProperty, "PositionSlotButtonStyle");
			// With source set to the page, the path walks from the page to its BindingContext.
			// Without it, the lookup would resolve against the row's player item, which has no
			// MovePlayerCommand.
			positionSlotButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
			// The path "." passes the whole row item as the command parameter, so the command
			// learns which player was tapped.
			positionSlotButton.SetBinding(Button.CommandParameterProperty, ".");
			positionSlotButton.SetBinding(Button.TextProperty, "BenchPositionLabel");

			var moveButton = new Button();
			moveButton.SetBinding(Button.StyleProperty, "LineupMoveButtonTextStyle");
			moveButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
			moveButton.SetBinding(Button.CommandParameterProperty, ".");
			// This button and the one below both bind to ShowMoveButton, so the two are shown or
			// hidden together.
			moveButton.SetBinding(Button.IsVisibleProperty, "ShowMoveButton");

			var moveTargetButton = new Button();
			moveTargetButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
			moveTargetButton.SetBinding(Button.CommandParameterProperty, ".");
			moveTargetButton.SetBinding(Button.IsVisibleProperty, "ShowMoveButton");

			// The lock image also sends MovePlayerCommand when tapped. Showing it does not switch
			// off its command.
			var lockedButton = new ImageButton();
			lockedButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: this));
			lockedButton.SetBinding(ImageButton.CommandParameterProperty, ".");
			lockedButton.SetBinding(ImageButton.IsVisibleProperty, "ShowLockedImage");

			// The headshot and name buttons share PlayerCardCommand, so tapping either one acts on
			// the same player item.
			var headshotButton = new ImageButton();
			headshotButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
			headshotButton.SetBinding(ImageButton.CommandParameterProperty, ".");
			headshotButton.SetBinding(ImageButton.SourceProperty, "HeadshotImageUrl");

			var nameButton = new Button();
			nameButton.SetBinding(Button.TextProperty, "FirstInitialAndLastName");
			nameButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
			nameButton.SetBinding(Button.CommandParameterProperty, ".");

			var injuryStatusLabel = new Label();
			injuryStatusLabel.SetBinding(Label.TextProperty, "InjuryStatus", BindingMode.TwoWay);

			var positionLabel = new Label();
			positionLabel.SetBinding(Label.TextProperty, "Position", BindingMode.TwoWay);
			positionLabel.SetBinding(Label.StyleProperty, "PositionColorStyle");

			var teamLabel = new Label();
			teamLabel.SetBinding(Label.TextProperty, "NFLTeam", BindingMode.TwoWay);

			var opponentLabel = new Label();
			opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent", BindingMode.TwoWay);

			var kickoffLabel = new Label();
			kickoffLabel.SetBinding(Label.TextProperty, "NextGameKickoff", BindingMode.TwoWay);

			var byeWeekLabel = new Label();
			byeWeekLabel.SetBinding(Label.TextProperty, "ByeWeek", BindingMode.TwoWay);

			var projectedPointsLabel = new Label();
			projectedPointsLabel.SetBinding(Label.TextProperty, "ProjectedFantasyPointsLabel");

			var positionRankLabel = new Label();
			positionRankLabel.SetBinding(Label.TextProperty, "PositionRank", BindingMode.TwoWay);

			var opponentPositionRankLabel = new Label();
			opponentPositionRankLabel.SetBinding(Label.TextProperty, "OpponentPositionRank", BindingMode.TwoWay);

			var startingPercentageLabel = new Label();
			startingPercentageLabel.SetBinding(Label.TextProperty, "StartingPercentage", BindingMode.TwoWay);

			var ownedPercentageLabel = new Label();
			ownedPercentageLabel.SetBinding(Label.TextProperty, "OwnedPercentage", BindingMode.TwoWay);

			var averagePointsLabel = new Label();
			averagePointsLabel.SetBinding(Label.TextProperty, "AvgFP", BindingMode.TwoWay);

			var lastWeekPointsLabel = new Label();
			lastWeekPointsLabel.SetBinding(Label.TextProperty, "LastWeekFP", BindingMode.TwoWay);

			// The details column stacks the name, the injury status, a row of game facts and a row
			// of scoring statistics, from top to bottom.
			var detailsLayout = new StackLayout
			{
				Children =
				{
					nameButton,
					injuryStatusLabel,
					new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						Children = { positionLabel, teamLabel, opponentLabel, kickoffLabel, byeWeekLabel }
					},
					new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						Children =
						{
							projectedPointsLabel,
							positionRankLabel,
							opponentPositionRankLabel,
							startingPercentageLabel,
							ownedPercentageLabel,
							averagePointsLabel,
							lastWeekPointsLabel
						}
					}
				}
			};

			// The outer row lays out from left to right: the action buttons first, then the
			// headshot, then the details column.
			return new ViewCell
			{
				View = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Children =
					{
						positionSlotButton,
						moveButton,
						moveTargetButton,
						lockedButton,
						headshotButton,
						detailsLayout
					}
				}
			};
		});
	}
}
}
