/*
 * Page that takes its view model through the constructor and uses it as the binding source, and
 * can build a row template showing a drop player's formatted name, position and NFL team side by
 * side.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;
using static System.Net.Mime.MediaTypeNames;

namespace CALMEDOR.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
[XamlFilePath("Pages\\BidGroupsLandingPage.xaml")]
public partial class BidGroupsLandingPage : ContentPage
{
    public BidGroupsLandingPage(BidGroupsLandingPageViewModel bidGroupsLandingPageViewModel)
	{
		InitializeComponent();
		// XAML bindings on this page that set no source of their own resolve against the supplied
		// view model.
		BindingContext = bidGroupsLandingPageViewModel;
	}

	private static DataTemplate CreateDropPlayerTemplate()
	{
		// The factory runs for each item, so every row gets its own three labels, each bound to
		// one formatted property of the row's BidGroupDropPlayer.
		return new DataTemplate(() =>
		{
			var playerNameLabel = new Label();
			playerNameLabel.SetBinding(Label.TextProperty, static (BidGroupDropPlayer player) => player.PlayerNameFormattedString);

			var positionLabel = new Label();
			positionLabel.SetBinding(Label.TextProperty, static (BidGroupDropPlayer player) => player.PositionFormattedString);

			var nflTeamLabel = new Label();
			nflTeamLabel.SetBinding(Label.TextProperty, static (BidGroupDropPlayer player) => player.NFLTeamFormattedString);

			return new HorizontalStackLayout
			{
				Children = { playerNameLabel, positionLabel, nflTeamLabel }
			};
		});
	}
}
