/*
 * Builds the trades landing page and a row template, built in code, for rostered players. The
 * constructor loads the XAML and binds the page to the injected view model. Each templated row
 * shows a player item's headshot, name, position, team, next game and average points, and tapping
 * the row sends that item to the page view model's show-player-card command.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Syncfusion.Maui.ListView;
using Mopups.Services;

namespace CALMEDOR.Pages;

public partial class TradesLandingPage : ContentPage
{
	public TradesLandingPage(TradesLandingPageViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
	}

	internal static DataTemplate CreateRosteredPlayerTemplate()
	{
		// The factory runs for each row created, so every row gets its own controls, all bound to
		// that row's player item.
		return new DataTemplate(() =>
		{
			var headshot = new Image();
			headshot.SetBinding(Image.SourceProperty, nameof(RosteredPlayerForTradeViewModel.HeadshotImageUrl));

			var nameLabel = new Label();
			nameLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.FirstInitialAndLastName));

			var positionLabel = new Label();
			positionLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.Position));
			// The style binds to the item, so the position label's look follows the player's
			// position.
			positionLabel.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerForTradeViewModel.PositionColorStyle));

			var teamLabel = new Label();
			teamLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NFLTeam));

			var opponentLabel = new Label();
			opponentLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameOpponent));

			var kickoffLabel = new Label();
			kickoffLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.NextGameKickoff));

			var pointsLabel = new Label();
			pointsLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerForTradeViewModel.AvgFantasyPoints));

			var details = new VerticalStackLayout
			{
				Children =
				{
					nameLabel,
					new HorizontalStackLayout { Children = { positionLabel, teamLabel } },
					new HorizontalStackLayout { Children = { opponentLabel, kickoffLabel } }
				}
			};

			var root = new HorizontalStackLayout
			{
				Children = { headshot, details, pointsLabel }
			};

			var tap = new TapGestureRecognizer();
			// The row's binding context is the player, so the command comes from the nearest
			// ancestor whose binding context is a TradesLandingPageViewModel.
			tap.SetBinding(TapGestureRecognizer.CommandProperty,
				new Binding(nameof(TradesLandingPageViewModel.ShowPlayerCardCommand),
					source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(TradesLandingPageViewModel))));
			// The "." path passes the whole player item as the command parameter.
			tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			root.GestureRecognizers.Add(tap);

			return root;
		});
	}
}
