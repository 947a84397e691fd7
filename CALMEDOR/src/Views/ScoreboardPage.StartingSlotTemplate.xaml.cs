/*
 * Builds the scoreboard page and, through CreateStartingSlotTemplate, a data template that lays
 * out one starting slot as a mirrored row: team 1 player on the left, the slot label in the
 * middle, team 2 player on the right. Every control binds to a path on the row's binding context
 * (Team1Player, Team2Player, SlotLabelShortened), so the template keeps no state of its own. The
 * constructor loads the XAML before running SetUpPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Objects;
using CALMEDOR.Shared.Services;
using System.Runtime.CompilerServices;
using CALMEDOR.Plugin;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        public ScoreboardPage()
        {
            InitializeComponent();
            // Named XAML elements are only assigned by InitializeComponent, so setup that touches
            // them must run after it.
            SetUpPage();
        }

        // Row layout for one starting slot: team 1 player, slot label, team 2 player.
        private DataTemplate CreateStartingSlotTemplate()
        {
            // The factory lambda runs each time a row is created, so every row gets its own grid
            // and controls rather than sharing one instance.
            return new DataTemplate(() =>
            {
                // Nine columns mirror around the centre: 0 and 8 are 4-unit status bars, 1 and 7
                // headshots, 2 and 6 star-sized name/status stacks that split the leftover width
                // evenly, 3 and 5 points, and 4 the slot label; Auto columns size to their
                // content.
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
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(4) }
                    }
                };

                // Team 1
                var team1StatusBar = new BoxView();
                // The bar stretches to fill its 4-unit column, so only its colour, taken from the
                // player's game status, carries information.
                team1StatusBar.SetBinding(BoxView.ColorProperty, "Team1Player.GameStatusColor");
                grid.Children.Add(team1StatusBar, 0, 0);

                // A fixed 40x40 request keeps the Auto column at a steady width, and AspectFit
                // letterboxes non-square images instead of cropping them.
                var team1Headshot = new Image { WidthRequest = 40, HeightRequest = 40, Aspect = Aspect.AspectFit };
                team1Headshot.SetBinding(Image.SourceProperty, "Team1Player.HeadshotImageUrl");
                grid.Children.Add(team1Headshot, 1, 0);

                var team1Name = new Label { FontAttributes = FontAttributes.Bold };
                team1Name.SetBinding(Label.TextProperty, "Team1Player.FirstInitialAndLastName");
                team1Name.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

                var team1Status = new Label { FontSize = 11 };
                team1Status.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                team1Status.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");

                // Name sits over status with zero spacing, and the stack is centred vertically
                // against the 40-unit headshot.
                var team1Info = new StackLayout
                {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center,
                    Children = { team1Name, team1Status }
                };
                grid.Children.Add(team1Info, 2, 0);

                var team1Points = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold };
                team1Points.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints");
                team1Points.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                grid.Children.Add(team1Points, 3, 0);

                // Slot
                var slotLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 11
                };
                // Bound on the slot itself rather than through a player, and centred in the middle
                // Auto column.
                slotLabel.SetBinding(Label.TextProperty, "SlotLabelShortened");
                grid.Children.Add(slotLabel, 4, 0);

                // Team 2
                var team2StatusBar = new BoxView();
                team2StatusBar.SetBinding(BoxView.ColorProperty, "Team2Player.GameStatusColor");
                // Team 2 children are added out of column order; each child's position comes from
                // its explicit column index, not from insertion order, so column 8 is still the
                // right edge.
                grid.Children.Add(team2StatusBar, 8, 0);

                var team2Points = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold };
                team2Points.SetBinding(Label.TextProperty, "Team2Player.FantasyPoints");
                team2Points.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
                grid.Children.Add(team2Points, 5, 0);

                // End alignment pushes team 2 text toward its headshot in column 7, mirroring team
                // 1, whose text starts next to its headshot in column 1.
                var team2Name = new Label { FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.End };
                team2Name.SetBinding(Label.TextProperty, "Team2Player.FirstInitialAndLastName");
                team2Name.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");

                var team2Status = new Label { FontSize = 11, HorizontalTextAlignment = TextAlignment.End };
                team2Status.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
                team2Status.SetBinding(Label.TextProperty, "Team2Player.GameStatusLabel");

                var team2Info = new StackLayout
                {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.Center,
                    Children = { team2Name, team2Status }
                };
                grid.Children.Add(team2Info, 6, 0);

                var team2Headshot = new Image { WidthRequest = 40, HeightRequest = 40, Aspect = Aspect.AspectFit };
                team2Headshot.SetBinding(Image.SourceProperty, "Team2Player.HeadshotImageUrl");
                grid.Children.Add(team2Headshot, 7, 0);

                // The grid sets no binding context of its own; it inherits the item's context from
                // the container that creates it.
                return grid;
            });
        }
    }
}
