/*
 * Builds the row template for the starting lineup list, where each row's binding context is a
 * StartingLineupSlot. Every visible control binds to that slot or its Player, and the slot's Show*
 * flags decide which controls appear. The tap, add and delete actions bind to commands on the
 * WeeklyGameSetLineupViewModel found further up the visual tree, and each passes the slot or its
 * Player as the parameter.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeeklyGameSetLineupPage : ContentPage
    {
        /// <summary>
        /// The lambda runs for each cell created, so every row gets its own set of controls; no
        /// control instances are shared between rows.
        /// </summary>
        private static DataTemplate CreateStartingLineupSlotTemplate()
        {
            return new DataTemplate(() =>
            {
                var slotButton = new Button();
                slotButton.SetBinding(VisualElement.StyleProperty, nameof(StartingLineupSlot.PositionSlotButtonStyle));
                slotButton.SetBinding(Button.TextProperty, nameof(StartingLineupSlot.SlotLabel));

                var headshotImage = new Image();
                // Nested paths are written as strings because nameof cannot express them, so
                // renaming a Player member won't be caught at compile time and the binding will
                // silently show nothing.
                headshotImage.SetBinding(Image.SourceProperty, "Player.HeadshotImageUrl");

                var playerInfo = new StackLayout();
                playerInfo.SetBinding(VisualElement.IsVisibleProperty, nameof(StartingLineupSlot.ShowPlayerInfo));

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, "Player.FirstInitialAndLastName");

                var playerTap = new TapGestureRecognizer();
                // The command lives on the page's view model, not on the slot, so the source walks
                // up to the first ancestor whose BindingContext is a WeeklyGameSetLineupViewModel.
                // The parameter below still resolves against the row, so it passes the slot's
                // Player.
                playerTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(WeeklyGameSetLineupViewModel.PlayerCardCommand), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(WeeklyGameSetLineupViewModel))));
                playerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(StartingLineupSlot.Player));
                playerInfo.GestureRecognizers.Add(playerTap);

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, "Player.PositionLabel");
                positionLabel.SetBinding(VisualElement.StyleProperty, "Player.PositionColorStyle");

                var teamLabel = new Label();
                teamLabel.SetBinding(Label.TextProperty, "Player.NFLTeamLabel");

                playerInfo.Children.Add(headshotImage);
                playerInfo.Children.Add(nameLabel);
                playerInfo.Children.Add(positionLabel);
                playerInfo.Children.Add(teamLabel);

                var emptySlotLabel = new Label();
                emptySlotLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(StartingLineupSlot.ShowEmptySlotLabel));

                var pointsLayout = new StackLayout();
                // This shares the ShowPlayerInfo flag with playerInfo, so the points column shows
                // and hides together with the player details.
                pointsLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(StartingLineupSlot.ShowPlayerInfo));

                var pointsLabel = new Label();
                pointsLabel.SetBinding(Label.TextProperty, "Player.ProjectedFantasyPoints");
                pointsLayout.Children.Add(pointsLabel);

                var lockedImage = new Image();
                lockedImage.SetBinding(VisualElement.IsVisibleProperty, nameof(StartingLineupSlot.ShowLockedImage));

                var addButton = new Button();
                addButton.SetBinding(VisualElement.IsVisibleProperty, nameof(StartingLineupSlot.ShowAddButton));
                addButton.SetBinding(Button.CommandProperty, new Binding(nameof(WeeklyGameSetLineupViewModel.AddPlayerCommand), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(WeeklyGameSetLineupViewModel))));
                // "." binds to the binding context itself, so AddPlayerCommand receives the whole
                // slot, while the delete and tap commands receive only its Player.
                addButton.SetBinding(Button.CommandParameterProperty, ".");

                var deleteButton = new Button();
                deleteButton.SetBinding(VisualElement.IsVisibleProperty, nameof(StartingLineupSlot.ShowDeleteButton));
                deleteButton.SetBinding(Button.CommandProperty, new Binding(nameof(WeeklyGameSetLineupViewModel.DeletePlayerCommand), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(WeeklyGameSetLineupViewModel))));
                deleteButton.SetBinding(Button.CommandParameterProperty, nameof(StartingLineupSlot.Player));

                // Children appear left to right in the order they are added below, and hidden
                // children take no space.
                var layout = new StackLayout { Orientation = StackOrientation.Horizontal };
                layout.Children.Add(slotButton);
                layout.Children.Add(playerInfo);
                layout.Children.Add(emptySlotLabel);
                layout.Children.Add(pointsLayout);
                layout.Children.Add(lockedImage);
                layout.Children.Add(addButton);
                layout.Children.Add(deleteButton);

                // List rows must be Cells, so the layout is wrapped in a ViewCell.
                return new ViewCell { View = layout };
            });
        }
    }
}
