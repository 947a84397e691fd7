/*
 * Builds in code the row template for a list of draft picks. Each row shows the pick label, a
 * 40x40 headshot, the player's name with position, team and bye week beneath it, and a bye week
 * badge on the right, all bound to properties of the row's DraftPickForMobile item. Tapping a row
 * runs the page view model's ShowPlayerCardForDraftPickCommand with that row's item.
 */
using CommunityToolkit.Maui.Views;
using Humanizer;
using Microsoft.Maui.Controls;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using CALMEDOR.Views;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomAdminModePage : ContentPage
    {
        private static DataTemplate CreateDraftPickTemplate()
        {
            // The factory runs once for each row it creates, so every row gets its own controls
            // and its own tap recognizer.
            return new DataTemplate(() =>
            {
                var pickLabel = new Label();
                pickLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.PickLabel));

                var headshotImage = new Image { WidthRequest = 40, HeightRequest = 40 };
                headshotImage.SetBinding(Image.SourceProperty, nameof(DraftPickForMobile.HeadshotImageUrl));

                var fullNameLabel = new Label();
                fullNameLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.FullName));

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.PositionLabel));

                var positionBadge = new Border { Content = positionLabel };
                // The bound PositionColor value is applied as the badge's whole Style, not as a
                // color property.
                positionBadge.SetBinding(VisualElement.StyleProperty, nameof(DraftPickForMobile.PositionColor));

                var teamLabel = new Label();
                teamLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.NFLTeam));

                var byeWeekLabel = new Label();
                byeWeekLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.ByeWeek));

                var byeWeekBadge = new Label();
                byeWeekBadge.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.ByeWeek));

                var details = new HorizontalStackLayout
                {
                    Spacing = 6,
                    Children = { positionBadge, teamLabel, byeWeekLabel }
                };

                var nameAndDetails = new VerticalStackLayout
                {
                    Children = { fullNameLabel, details }
                };

                // The three Auto columns size to their content, and the Star column takes whatever
                // width is left, so a long name does not push the bye week badge out of the row.
                var grid = new Grid
                {
                    ColumnSpacing = 8,
                    Padding = 6,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition(GridLength.Auto),
                        new ColumnDefinition(GridLength.Auto),
                        new ColumnDefinition(GridLength.Star),
                        new ColumnDefinition(GridLength.Auto)
                    }
                };
                grid.Add(pickLabel, 0, 0);
                grid.Add(headshotImage, 1, 0);
                grid.Add(nameAndDetails, 2, 0);
                grid.Add(byeWeekBadge, 3, 0);

                var tapGesture = new TapGestureRecognizer();
                // The row's binding context is the pick, not the page view model, so the command
                // is found by walking up to the nearest ancestor whose binding context is a
                // DraftRoomAdminModePageViewModel.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding(nameof(DraftRoomAdminModePageViewModel.ShowPlayerCardForDraftPickCommand),
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DraftRoomAdminModePageViewModel))));
                // The "." path passes the row's own pick item to the command.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                grid.GestureRecognizers.Add(tapGesture);

                return grid;
            });
        }
    }
}
