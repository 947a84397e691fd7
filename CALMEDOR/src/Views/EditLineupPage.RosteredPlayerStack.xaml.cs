/*
 * Builds the lineup editing page and the row layout for each rostered player, which shows a
 * headshot, name, injury status, position, team, next game, a move button and a lock image. Each
 * row reads its own player view model, while name taps and move presses go to commands on the
 * page's BindingContext and pass along that row's player.
 */
using CALMEDOR.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLineupPage : ContentPage
    {
        public EditLineupPage()
        {
            // Loads the XAML half of this partial class, so views declared there exist only after
            // this call returns.
            InitializeComponent();
        }

        private static DataTemplate CreateRosteredPlayerTemplate()
        {
            // The factory runs once for each row the list builds, so every view is created inside
            // it; views made outside would be shared between rows. All bindings but the two
            // commands, which come from the page's BindingContext, resolve against that row's
            // BindingContext, expected to be a RosteredPlayerViewModel.
            return new DataTemplate(() =>
            {
                var headshotImage = new Image();
                headshotImage.SetBinding(Image.SourceProperty, nameof(RosteredPlayerViewModel.HeadshotImageUrl));

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.FirstInitialAndLastName));
                var nameTap = new TapGestureRecognizer();
                // FindAncestor climbs the visual tree to the enclosing EditLineupPage and reads
                // the command from that page's BindingContext, because the row's player view model
                // does not carry it.
                nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(EditLineupPage))));
                // The path "." hands the whole row view model to the command, so the handler knows
                // which player's name was tapped.
                nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                nameLabel.GestureRecognizers.Add(nameTap);

                var injuryStatusLabel = new Label();
                injuryStatusLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.InjuryStatus));

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.Position));
                // Each row's style follows its player's position, so colouring changes per row
                // without any code in the template.
                positionLabel.SetBinding(VisualElement.StyleProperty, nameof(RosteredPlayerViewModel.PositionColorStyle));

                var teamLabel = new Label();
                teamLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.NFLTeam));

                var opponentLabel = new Label();
                opponentLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.NextGameOpponent));

                var kickoffLabel = new Label();
                kickoffLabel.SetBinding(Label.TextProperty, nameof(RosteredPlayerViewModel.NextGameKickoff));

                var moveButton = new Button();
                moveButton.SetBinding(Button.TextProperty, nameof(RosteredPlayerViewModel.MoveButtonLabel));
                // When ShowMoveButton is false the button is hidden and, inside a StackLayout,
                // takes up no space in the row.
                moveButton.SetBinding(VisualElement.IsVisibleProperty, nameof(RosteredPlayerViewModel.ShowMoveButton));
                moveButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.MovePlayerCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(EditLineupPage))));
                moveButton.SetBinding(Button.CommandParameterProperty, ".");

                var lockedImage = new Image();
                // Only visibility is bound here; whether the lock image appears follows
                // ShowLockedImage on the row's view model.
                lockedImage.SetBinding(VisualElement.IsVisibleProperty, nameof(RosteredPlayerViewModel.ShowLockedImage));

                // Stacks the name and injury status vertically above one horizontal line holding
                // position, team, opponent and kickoff.
                var playerInfo = new StackLayout
                {
                    Children =
                    {
                        nameLabel,
                        injuryStatusLabel,
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { positionLabel, teamLabel, opponentLabel, kickoffLabel }
                        }
                    }
                };

                // Lays the row out left to right as headshot, info column, move button, then lock
                // image.
                return new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { headshotImage, playerInfo, moveButton, lockedImage }
                };
            });
        }
    }
}
