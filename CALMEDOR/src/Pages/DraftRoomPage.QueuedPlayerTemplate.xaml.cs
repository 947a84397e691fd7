/*
 * Builds, in code, the row template for the draft room's queued-player list. Each row's image,
 * labels, position style and button visibility bind to properties of the item it shows, named
 * through QueuedPlayerForMobile. The Remove and Draft buttons, and a tap on the whole row, get
 * their commands through ViewModelBinding from the DraftRoomPageViewModel above the row. Each
 * passes the row's own item as the command parameter.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class DraftRoomPage : ContentPage
    {
        /// <summary>
        /// The template is built once per page instance, but its factory lambda runs for each row
        /// created, so every row gets its own views.
        /// </summary>
        private readonly DataTemplate queuedPlayerTemplate = CreateQueuedPlayerTemplate();

        private static Binding ViewModelBinding(string path)
        {
            // FindAncestorBindingContext searches up the visual tree for the first ancestor whose
            // BindingContext is a DraftRoomPageViewModel. The path then resolves against that view
            // model instead of the row's item.
            return new Binding(path, source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DraftRoomPageViewModel)));
        }

        private static DataTemplate CreateQueuedPlayerTemplate()
        {
            return new DataTemplate(() =>
            {
                var headshot = new Image { WidthRequest = 40, HeightRequest = 40 };
                headshot.SetBinding(Image.SourceProperty, nameof(QueuedPlayerForMobile.HeadshotImageUrl));

                var fullName = new Label();
                fullName.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.FullName));

                var position = new Label();
                position.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.PositionLabel));
                // The Style is bound to PositionColor, so whatever that property returns becomes
                // the label's Style.
                position.SetBinding(Label.StyleProperty, nameof(QueuedPlayerForMobile.PositionColor));

                var team = new Label();
                team.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.NFLTeam));

                var byeWeek = new Label();
                byeWeek.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ByeWeek));

                var adp = new Label();
                adp.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ADP));

                var projectedPoints = new Label();
                projectedPoints.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ProjectedFantasyPoints));

                var removeButton = new Button { Text = "Remove" };
                removeButton.SetBinding(Button.IsVisibleProperty, nameof(QueuedPlayerForMobile.ShowRemoveButton));
                removeButton.SetBinding(Button.CommandProperty, ViewModelBinding(nameof(DraftRoomPageViewModel.RemovePlayerFromQueueCommand)));
                // The "." path binds to the row's current binding context, so the command receives
                // the whole queued item.
                removeButton.SetBinding(Button.CommandParameterProperty, ".");

                var draftButton = new Button { Text = "Draft" };
                draftButton.SetBinding(Button.IsVisibleProperty, nameof(QueuedPlayerForMobile.ShowDraftButton));
                draftButton.SetBinding(Button.CommandProperty, ViewModelBinding(nameof(DraftRoomPageViewModel.DraftPlayerFromQueueCommand)));
                draftButton.SetBinding(Button.CommandParameterProperty, ".");

                var details = new HorizontalStackLayout
                {
                    Spacing = 6,
                    Children = { position, team, byeWeek, adp, projectedPoints }
                };

                var info = new VerticalStackLayout
                {
                    Children = { fullName, details }
                };

                // The row is the root view the template returns, so the tap gesture is attached to
                // it.
                var row = new HorizontalStackLayout
                {
                    Spacing = 8,
                    Padding = 4,
                    Children = { headshot, info, removeButton, draftButton }
                };

                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty, ViewModelBinding(nameof(DraftRoomPageViewModel.ShowPlayerCardForQueuedPlayerCommand)));
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                row.GestureRecognizers.Add(tap);

                return row;
            });
        }
    }
}
