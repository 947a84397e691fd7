/*
 * Builds the row layout for each queued player in the draft queue list and loads the page's data
 * when it appears. The template binds its controls to properties of a QueuedPlayerForMobile item,
 * while its buttons and tap gesture take their commands from the page view model and pass the item
 * itself as the parameter. OnAppearing runs the view model's appearing command on a background
 * task, then rebinds the queue collection view on the main thread once that command finishes.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    /// <summary>
    /// Builds the item layout for a queued player
    /// </summary>
    private static DataTemplate CreateQueuedPlayerItemTemplate(DraftRoomPlayerOnePageViewModel viewModel)
    {
        // The factory runs once for each realized item, so every row gets its own controls, and
        // bindings without a source resolve against that row's queued player.
        return new DataTemplate(() =>
        {
            var headshotImage = new Image { WidthRequest = 48, HeightRequest = 48, Aspect = Aspect.AspectFill };
            headshotImage.SetBinding(Image.SourceProperty, nameof(QueuedPlayerForMobile.HeadshotImageUrl));

            var fullNameLabel = new Label { FontAttributes = FontAttributes.Bold };
            fullNameLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.FullName));

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.PositionLabel));
            // Whatever PositionColor holds is applied as the label's Style, not as a text colour.
            positionLabel.SetBinding(Label.StyleProperty, nameof(QueuedPlayerForMobile.PositionColor));

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.NFLTeam));

            var byeWeekLabel = new Label();
            byeWeekLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ByeWeek));

            var adpLabel = new Label();
            adpLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ADP));

            var projectedPointsLabel = new Label();
            projectedPointsLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ProjectedFantasyPoints));

            var detailsLayout = new HorizontalStackLayout { Spacing = 6 };
            detailsLayout.Add(positionLabel);
            detailsLayout.Add(teamLabel);
            detailsLayout.Add(byeWeekLabel);
            detailsLayout.Add(adpLabel);
            detailsLayout.Add(projectedPointsLabel);

            var playerInfoLayout = new VerticalStackLayout();
            playerInfoLayout.Add(fullNameLabel);
            playerInfoLayout.Add(detailsLayout);

            var removeButton = new Button { Text = "Remove" };
            removeButton.SetBinding(IsVisibleProperty, nameof(QueuedPlayerForMobile.ShowRemoveButton));
            // The command needs an explicit view model source because the row's BindingContext is
            // the queued player, and the "." parameter hands that player to the command.
            removeButton.SetBinding(Button.CommandProperty, new Binding(nameof(DraftRoomPlayerOnePageViewModel.RemovePlayerFromQueueCommand), source: viewModel));
            removeButton.SetBinding(Button.CommandParameterProperty, ".");

            var draftButton = new Button { Text = "Draft" };
            // Each item's own flags decide visibility, so a row can show Remove, Draft, both or
            // neither.
            draftButton.SetBinding(IsVisibleProperty, nameof(QueuedPlayerForMobile.ShowDraftButton));
            draftButton.SetBinding(Button.CommandProperty, new Binding(nameof(DraftRoomPlayerOnePageViewModel.DraftPlayerFromQueueCommand), source: viewModel));
            draftButton.SetBinding(Button.CommandParameterProperty, ".");

            // The Auto columns size to the headshot and the two buttons, and the Star column gives
            // the name and details all remaining width.
            var grid = new Grid
            {
                ColumnSpacing = 8,
                Padding = new Thickness(8, 4),
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                }
            };
            grid.Add(headshotImage, 0, 0);
            grid.Add(playerInfoLayout, 1, 0);
            grid.Add(removeButton, 2, 0);
            grid.Add(draftButton, 3, 0);

            // The tap is attached only to the name and details block, so taps on the headshot or
            // buttons do not open the player card.
            var showPlayerCardTap = new TapGestureRecognizer();
            showPlayerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(DraftRoomPlayerOnePageViewModel.ShowPlayerCardForQueuedPlayerCommand), source: viewModel));
            showPlayerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            playerInfoLayout.GestureRecognizers.Add(showPlayerCardTap);

            return grid;
        });
    }

    /// <summary>
    /// Override to initialize when the page appears
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();
        
        // Initialize the page when it appears
        if (BindingContext is DraftRoomPlayerOnePageViewModel viewModel)
        {
            // Task.Run lets OnAppearing return without waiting, and because nothing awaits this
            // task, errors must be caught inside it.
            Task.Run(async () =>
            {
                try
                {
                    await viewModel.AppearingCommand.ExecuteAsync(null);
                    
                    // Refresh the UI on the main thread
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // Force a refresh of the collection views
                        QueuedPlayersCollectionView.ItemsSource = null;
                        // Clearing the source first makes this assignment a real change even when
                        // it is the same collection instance, so the list rebuilds its rows.
                        QueuedPlayersCollectionView.ItemsSource = viewModel.DraftQueueCollection;
                    });
                }
                catch (Exception ex)
                {
                    // Only the message is written to debug output, and the page keeps whatever
                    // state it had before the failure.
                    System.Diagnostics.Debug.WriteLine($"Error initializing DraftRoomPlayerOnePage: {ex.Message}");
                }
            });
        }
    }
}
