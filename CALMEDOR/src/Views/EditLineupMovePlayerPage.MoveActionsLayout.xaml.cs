/*
 * Builds the page layout in code, binding each element to the page's BindingContext.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLineupMovePlayerPage : ContentPage
    {
        public EditLineupMovePlayerPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The button's "." binding passes the whole BindingContext as its CommandParameter.
        /// </summary>
        private void InitializeComponent()
        {
            var headshotLayout = new StackLayout();
            headshotLayout.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

            var headshotImage = new Image { HeightRequest = 80, WidthRequest = 80, HorizontalOptions = LayoutOptions.Center };
            headshotImage.SetBinding(Image.SourceProperty, "TargetPlayer.HeadshotImageUrl");
            headshotLayout.Children.Add(headshotImage);

            var playerInfoLayout = new StackLayout();
            playerInfoLayout.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

            var nameLabel = new Label { HorizontalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold };
            nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");

            var playerTap = new TapGestureRecognizer();
            playerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(LineupActionForMobile.TargetPlayer));
            nameLabel.GestureRecognizers.Add(playerTap);
            playerInfoLayout.Children.Add(nameLabel);

            var injuryLabel = new Label { HorizontalOptions = LayoutOptions.Center };
            injuryLabel.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");
            playerInfoLayout.Children.Add(injuryLabel);

            var positionTeamLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center };

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
            positionLabel.SetBinding(StyleProperty, "TargetPlayer.PositionColorStyle");
            positionTeamLayout.Children.Add(positionLabel);

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
            positionTeamLayout.Children.Add(teamLabel);
            playerInfoLayout.Children.Add(positionTeamLayout);

            var nextGameLayout = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center };
            nextGameLayout.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

            var opponentLabel = new Label();
            opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");
            nextGameLayout.Children.Add(opponentLabel);

            var kickoffLabel = new Label();
            kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");
            nextGameLayout.Children.Add(kickoffLabel);

            var openSlotLayout = new StackLayout();
            openSlotLayout.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowOpenSlotDetails));

            var openSlotLabel = new Label { HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center };
            openSlotLabel.SetBinding(Label.TextProperty, nameof(LineupActionForMobile.MoveToOpenSlotLabel));
            openSlotLayout.Children.Add(openSlotLabel);

            var actionButton = new Button();
            actionButton.SetBinding(Button.TextProperty, nameof(LineupActionForMobile.ActionButtonLabel));
            actionButton.SetBinding(Button.CommandParameterProperty, ".");

            var rootLayout = new StackLayout { Padding = new Thickness(20), Spacing = 10 };
            rootLayout.Children.Add(headshotLayout);
            rootLayout.Children.Add(playerInfoLayout);
            rootLayout.Children.Add(nextGameLayout);
            rootLayout.Children.Add(openSlotLayout);
            rootLayout.Children.Add(actionButton);

            Content = rootLayout;
        }
    }
}
