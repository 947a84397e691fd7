/*
 * Builds the admin-mode draft room page, gives it its view model and keeps the queue list and tab
 * views in step with that model. The constructor hands a handler and the view model's
 * QueuedPlayers collection to subscribedCollectionChangedHandler, and hooks OnDraftStart, so both
 * must be wired after InitializeComponent has created the named controls.
 * CreateQueuedPlayerItemTemplate builds, in code, one row for a queued player: it binds data to
 * the item and sends commands back to the page's view model.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class DraftRoomAdminModePage : ContentPage {
    public DraftRoomAdminModePage(DraftRoomAdminModePageViewModel vm) {
        InitializeComponent();
        BindingContext = vm;

        // TheQueue inherits the page's BindingContext unless the markup overrides it, so this
        // check passes only while the list still sees this view model; if TheQueue is null or
        // bound elsewhere, no updates are wired.
        if (TheQueue?.BindingContext is DraftRoomAdminModePageViewModel vm1) {
            _ = subscribedCollectionChangedHandler((sender, e) => {
                // The handler may run on a non-UI thread, so it marshals to the list's dispatcher
                // and resets ItemsSource to the live collection before calling RefreshView.
                TheQueue.Dispatcher.Dispatch(() => {
                    TheQueue.ItemsSource = vm1.QueuedPlayers;
                    TheQueue.RefreshView();
                });
            }, vm1.QueuedPlayers);

            // Each dispatch is awaited in turn, so the refreshes run in a fixed order: queue, tab
            // collection, queue items tab, then queued player tab.
            vm1.OnDraftStart += async() => {
                await TheQueue.Dispatcher.DispatchAsync(() => TheQueue.RefreshView());
                await TheTabCollection.Dispatcher.DispatchAsync(() => TheTabCollection.RefreshView());
                await TheQueueItemsTabView.Dispatcher.DispatchAsync(() => TheQueueItemsTabView.RefreshView());
                await TheQueuedPlayerTabView.Dispatcher.DispatchAsync(() => TheQueuedPlayerTabView.RefreshView());
            };
        }
    }

    private static DataTemplate CreateQueuedPlayerItemTemplate() {
        return new DataTemplate(() => {
            // Commands live on the page view model, not on the row item, so this source walks up
            // the tree to the nearest ancestor whose BindingContext is a
            // DraftRoomAdminModePageViewModel.
            var pageViewModel = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DraftRoomAdminModePageViewModel));

            // The headshot and the two buttons size to their content, and the star column gives
            // the details all remaining width.
            var grid = new Grid {
                ColumnDefinitions = {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                }
            };

            var headshot = new Image();
            headshot.SetBinding(Image.SourceProperty, new Binding(nameof(QueuedPlayerForMobile.HeadshotImageUrl)));

            var showCard = new TapGestureRecognizer();
            showCard.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(DraftRoomAdminModePageViewModel.ShowPlayerCardForQueuedPlayerCommand), source: pageViewModel));
            // "." binds to the row's own item, so the tapped QueuedPlayerForMobile becomes the
            // command parameter.
            showCard.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            headshot.GestureRecognizers.Add(showCard);

            var fullName = new Label();
            fullName.SetBinding(Label.TextProperty, new Binding(nameof(QueuedPlayerForMobile.FullName)));

            var position = new Label();
            position.SetBinding(Label.TextProperty, new Binding(nameof(QueuedPlayerForMobile.PositionLabel)));
            // The Style property is bound to PositionColor, so that value only takes effect if it
            // is a Style.
            position.SetBinding(VisualElement.StyleProperty, new Binding(nameof(QueuedPlayerForMobile.PositionColor)));

            var team = new Label();
            team.SetBinding(Label.TextProperty, new Binding(nameof(QueuedPlayerForMobile.NFLTeam)));

            var byeWeek = new Label();
            byeWeek.SetBinding(Label.TextProperty, new Binding(nameof(QueuedPlayerForMobile.ByeWeek)));

            var adp = new Label();
            adp.SetBinding(Label.TextProperty, new Binding(nameof(QueuedPlayerForMobile.ADP)));

            var projectedPoints = new Label();
            projectedPoints.SetBinding(Label.TextProperty, new Binding(nameof(QueuedPlayerForMobile.ProjectedFantasyPoints)));

            var details = new VerticalStackLayout {
                Children = {
                    fullName,
                    new HorizontalStackLayout { Children = { position, team, byeWeek } },
                    new HorizontalStackLayout { Children = { adp, projectedPoints } }
                }
            };

            var removeButton = new Button();
            // Each row shows or hides its remove and draft buttons from its own item's flags,
            // while both commands come from the shared page view model.
            removeButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(QueuedPlayerForMobile.ShowRemoveButton)));
            removeButton.SetBinding(Button.CommandProperty, new Binding(nameof(DraftRoomAdminModePageViewModel.RemovePlayerFromQueueCommand), source: pageViewModel));
            removeButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

            var draftButton = new Button();
            draftButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(QueuedPlayerForMobile.ShowDraftButton)));
            draftButton.SetBinding(Button.CommandProperty, new Binding(nameof(DraftRoomAdminModePageViewModel.DraftPlayerFromQueueCommand), source: pageViewModel));
            draftButton.SetBinding(Button.CommandParameterProperty, new Binding("."));

            grid.Add(headshot, 0, 0);
            grid.Add(details, 1, 0);
            grid.Add(removeButton, 2, 0);
            grid.Add(draftButton, 3, 0);

            return grid;
        });
    }

    private void OnqTPPlayerSourceClicked(object sender, ToastPlayerClickedEventArgs e) {

    }

    private void OnqTPPlayerSourceEnded(object sender, ToastPlayerEndedEventArgs e) {

    }

    private void qTPPlayerSource_PositionChanged(object sender, ToastPlayerPositionChangedEventArgs e) {

    }
}
