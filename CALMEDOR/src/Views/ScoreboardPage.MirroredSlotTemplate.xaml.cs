/*
 * Builds, in code, a row template for a head-to-head scoreboard that shows one player from each
 * team on a single grid row, mirrored around the centre. Each row's binding context must expose
 * Team1Player and Team2Player, and every control binds to a path under one of them. Team 1 fills
 * columns 0 to 3 from the left edge inward, and team 2 fills columns 7 down to 4 from the right
 * edge inward.
 */
using CALMEDOR.Forms.ViewModels;
using CALMEDOR.Shared.Constants;
using Rg.Plugins.Popup.Services;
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
		}

		/// <summary>
		/// The factory lambda runs once per realised row, so each row gets its own grid and
		/// controls.
		/// </summary>
		private DataTemplate CreateStartingSlotTemplate()
		{
			return new DataTemplate(() =>
			{
				// A 4-unit status bar sits at each edge, with auto-sized headshot and points
				// columns between them; the two star columns split the leftover width equally
				// between the name blocks.
				var grid = new Grid
				{
					ColumnSpacing = 4,
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = new GridLength(4) },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Star },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Star },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = new GridLength(4) }
					}
				};

				// Team 1 player
				var team1StatusBar = new BoxView();
				team1StatusBar.SetBinding(BoxView.ColorProperty, "Team1Player.GameStatusColor");
				// The column index, not the order of Add calls, fixes position; all children sit
				// in row 0.
				grid.Children.Add(team1StatusBar, 0, 0);

				var team1Headshot = new Image { WidthRequest = 40, HeightRequest = 40, Aspect = Aspect.AspectFit };
				team1Headshot.SetBinding(Image.SourceProperty, "Team1Player.HeadshotImageUrl");
				grid.Children.Add(team1Headshot, 1, 0);

				var team1Info = new StackLayout { Spacing = 0, VerticalOptions = LayoutOptions.Center };
				var team1Name = new Label();
				team1Name.SetBinding(Label.TextProperty, "Team1Player.FirstInitialAndLastName");
				// Name, status and points all bind GameStatusTextColor, so that one property
				// recolours the whole team 1 side.
				team1Name.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
				team1Info.Children.Add(team1Name);
				var team1Status = new Label { FontSize = 12 };
				team1Status.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
				team1Status.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");
				team1Info.Children.Add(team1Status);
				grid.Children.Add(team1Info, 2, 0);

				var team1Points = new Label { VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.End };
				team1Points.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints");
				team1Points.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
				grid.Children.Add(team1Points, 3, 0);

				// Team 2 player
				var team2StatusBar = new BoxView();
				team2StatusBar.SetBinding(BoxView.ColorProperty, "Team2Player.GameStatusColor");
				// Column 7 is the right-hand 4-unit column, so team 2's bar appears at the edge
				// even though it is added first.
				grid.Children.Add(team2StatusBar, 7, 0);

				var team2Points = new Label { VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Start };
				team2Points.SetBinding(Label.TextProperty, "Team2Player.FantasyPoints");
				team2Points.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
				// Column 4 is next to team 1's points in column 3, so the two scores meet in the
				// centre.
				grid.Children.Add(team2Points, 4, 0);

				var team2Info = new StackLayout { Spacing = 0, VerticalOptions = LayoutOptions.Center };
				// End alignment pushes team 2's text toward its headshot, the mirror of team 1's
				// default alignment.
				var team2Name = new Label { HorizontalTextAlignment = TextAlignment.End };
				team2Name.SetBinding(Label.TextProperty, "Team2Player.FirstInitialAndLastName");
				team2Name.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
				team2Info.Children.Add(team2Name);
				var team2Status = new Label { FontSize = 12, HorizontalTextAlignment = TextAlignment.End };
				team2Status.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
				team2Status.SetBinding(Label.TextProperty, "Team2Player.GameStatusLabel");
				team2Info.Children.Add(team2Status);
				grid.Children.Add(team2Info, 5, 0);

				var team2Headshot = new Image { WidthRequest = 40, HeightRequest = 40, Aspect = Aspect.AspectFit };
				team2Headshot.SetBinding(Image.SourceProperty, "Team2Player.HeadshotImageUrl");
				grid.Children.Add(team2Headshot, 6, 0);

				return grid;
			});
		}
	}
}
