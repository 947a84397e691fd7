/*
 * Builds the row template for a list of queued players, where each row shows one
 * QueuedPlayerForMobile item in a ViewCell whose four-column grid holds a headshot, a details
 * stack and Remove and Draft buttons. Display controls bind to properties of the row item. The tap
 * and button commands instead bind through the page's own BindingContext and pass the row item as
 * their parameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using calmedor.Services;
using calmedor.ViewModels;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Api;
using CALMEDOR.Shared.Auth0;
using CALMEDOR.Shared.SignalR;
using Plugin.GoogleAnalytics;
using CALMEDOR.Shared.Utilities;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomAdminModePage : ContentPage
    {
        /// <summary>
        /// Returns a template rather than a view, so the list can create as many rows as it needs
        /// from it.
        /// </summary>
        private DataTemplate CreateQueuedPlayerTemplate()
        {
            // The factory lambda runs once for each cell, so every row gets its own controls and
            // bindings.
            return new DataTemplate(() =>
            {
                // The Star column takes whatever width the Auto columns leave, so long names
                // squeeze the details column instead of pushing the buttons off screen.
                var grid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                var headshot = new Image { WidthRequest = 40, HeightRequest = 40 };
                headshot.SetBinding(Image.SourceProperty, nameof(QueuedPlayerForMobile.HeadshotImageUrl));

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.FullName));
                var nameTap = new TapGestureRecognizer();
                // Setting the source to the page skips the cell's BindingContext, which is the row
                // item, and reaches the command on the page's view model.
                nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardFromQueueCommand", source: this));
                // The path "." passes the whole row item to the command.
                nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                nameLabel.GestureRecognizers.Add(nameTap);

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.PositionLabel));
                // The bound value is applied as the label's Style, so the item's PositionColor
                // must supply a Style object.
                positionLabel.SetBinding(VisualElement.StyleProperty, nameof(QueuedPlayerForMobile.PositionColor));

                var teamLabel = new Label();
                teamLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.NFLTeam));

                var byeWeekLabel = new Label();
                byeWeekLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ByeWeek));

                var adpLabel = new Label();
                adpLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ADP));

                var projectedPointsLabel = new Label();
                projectedPointsLabel.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ProjectedFantasyPoints));

                var details = new StackLayout
                {
                    Children =
                    {
                        nameLabel,
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { positionLabel, teamLabel, byeWeekLabel, adpLabel, projectedPointsLabel }
                        }
                    }
                };

                var removeButton = new Button { Text = "Remove" };
                // Each button's visibility comes from its own flag on the item, so a row can show
                // either button, both, or neither.
                removeButton.SetBinding(VisualElement.IsVisibleProperty, nameof(QueuedPlayerForMobile.ShowRemoveButton));
                removeButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.RemovePlayerFromQueueCommand", source: this));
                removeButton.SetBinding(Button.CommandParameterProperty, ".");

                var draftButton = new Button { Text = "Draft" };
                draftButton.SetBinding(VisualElement.IsVisibleProperty, nameof(QueuedPlayerForMobile.ShowDraftButton));
                draftButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DraftPlayerFromQueueCommand", source: this));
                draftButton.SetBinding(Button.CommandParameterProperty, ".");

                // Every child goes into row 0, and the second argument picks its column.
                grid.Children.Add(headshot, 0, 0);
                grid.Children.Add(details, 1, 0);
                grid.Children.Add(removeButton, 2, 0);
                grid.Children.Add(draftButton, 3, 0);

                return new ViewCell { View = grid };
            });
        }
    }
}
