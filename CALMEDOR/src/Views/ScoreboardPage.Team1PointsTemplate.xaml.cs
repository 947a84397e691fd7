/*
 * Builds the scoreboard page and supplies a row template for Team 1 players, where each row shows
 * a player's position, headshot, name, team, game status and fantasy points. The constructor loads
 * the XAML layout, and CreateTeam1PlayerTemplate builds the row in code. All of the row's bindings
 * read from a Team1Player object on the bound item.
 */
using CALMEDOR.Utils;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        public ScoreboardPage()
        {
            // If InitializeComponent throws, the exception goes to Tools.Misc.HandleException and
            // does not leave the constructor. The page is still created, but elements declared in
            // XAML may be left unset.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Tools.Misc.HandleException(ex);
            }
        }

        private DataTemplate CreateTeam1PlayerTemplate()
        {
            // The factory runs for each item the template is realized for, so every row gets its
            // own controls. Binding paths resolve against that item's BindingContext, which must
            // expose Team1Player.
            return new DataTemplate(() =>
            {
                // This 4-unit-wide strip takes its color from the player's game status.
                var statusStrip = new BoxView { WidthRequest = 4 };
                statusStrip.SetBinding(BoxView.ColorProperty, "Team1Player.GameStatusColor");

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, "Team1Player.Position");
                // Position, name, team, status and points all bind their text color to
                // GameStatusTextColor, so one status change recolors all the row's text.
                positionLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

                var headshotImage = new Image();
                headshotImage.SetBinding(Image.SourceProperty, "Team1Player.HeadshotImageUrl");

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                nameLabel.SetBinding(Label.TextProperty, "Team1Player.FirstInitialAndLastName");

                var teamLabel = new Label();
                teamLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                teamLabel.SetBinding(Label.TextProperty, "Team1Player.NFLTeamFormattedStringLeadingSpace");

                var gameStatusLabel = new Label();
                gameStatusLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                gameStatusLabel.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");

                var pointsLabel = new Label();
                pointsLabel.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints");
                pointsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

                // The row is laid out as the strip, the position and the headshot, then a column
                // with name and team side by side above the status, and points last.
                return new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        statusStrip,
                        positionLabel,
                        headshotImage,
                        new StackLayout
                        {
                            Children =
                            {
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { nameLabel, teamLabel }
                                },
                                gameStatusLabel
                            }
                        },
                        pointsLabel
                    }
                };
            });
        }
    }
}
