/*
 * Builds, in code, the row template for the draft pick list on the admin draft room page, and
 * looks up the styles its views use. CreateDraftPickTemplate returns a DataTemplate whose factory
 * creates a new ViewCell for each row. Every view in the row binds to a property of the row's
 * item: pick label, headshot URL, full name, position, team and bye week. The one exception is the
 * name tap, which binds to the page's BindingContext so it can reach its command. GetTemplateStyle
 * resolves each style key from the page's resources first, then from the application's.
 */
using FFImageLoading.Forms;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Models.Results;
using CALMEDOR.Shared.Utilities;
using CALMEDOR.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class DraftRoomAdminModePage : ContentPage
    {
        private DataTemplate CreateDraftPickTemplate()
        {
            // The factory lambda runs once for each cell the list creates, so the views and
            // bindings below are built separately for each row. Each row's values arrive through
            // the cell's BindingContext.
            return new DataTemplate(() =>
            {
                var rowGrid = new Grid();
                // Row 0 is 41 units tall, which matches the headshot frame's HeightRequest of 41.
                // Row 1 is 1 unit tall and holds the separator line.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                // The columns are, in order: pick number (40), headshot (41), player details
                // (star) and bye week (60). The fixed widths add up to 141, and the star column
                // takes whatever width remains.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

                var pickLabel = new Label { Style = GetTemplateStyle("TableData") };
                pickLabel.SetBinding(Label.TextProperty, "PickLabel");
                Grid.SetRow(pickLabel, 0);
                Grid.SetColumn(pickLabel, 0);
                rowGrid.Children.Add(pickLabel);

                // If the bound URL fails to load, anonymous.png is shown instead. The -1 margin
                // lets the image reach slightly past the inside edge of the round frame.
                var headshotImage = new CachedImage
                {
                    Margin = new Thickness(-1),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Aspect = Aspect.AspectFill,
                    ErrorPlaceholder = ImageSource.FromFile("anonymous.png")
                };
                headshotImage.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");

                // A CornerRadius of 21 on a 41-tall frame is about half the height, which makes
                // the frame a circle. The outer frame uses the same radius so its border follows
                // that circle.
                var circleFrame = new Frame
                {
                    Style = GetTemplateStyle("PlayerImageCircleFrame"),
                    CornerRadius = 21,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HeightRequest = 41,
                    Content = headshotImage
                };

                var borderFrame = new Frame
                {
                    Style = GetTemplateStyle("PlayerImageBorderFrame"),
                    CornerRadius = 21,
                    VerticalOptions = LayoutOptions.Center,
                    Content = circleFrame
                };
                Grid.SetRow(borderFrame, 0);
                Grid.SetColumn(borderFrame, 1);
                rowGrid.Children.Add(borderFrame);

                var playerGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    VerticalOptions = LayoutOptions.Center
                };
                playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
                Grid.SetRow(playerGrid, 0);
                Grid.SetColumn(playerGrid, 2);

                var nameLabel = new Label
                {
                    Style = GetTemplateStyle("PlayerCardLink"),
                    FontAttributes = FontAttributes.Bold
                };
                nameLabel.SetBinding(Label.TextProperty, "FullName");
                var playerCardTap = new TapGestureRecognizer();
                // The row's BindingContext is the item itself, so the command is bound with the
                // page as its source. That way it resolves PlayerCardCommand on the page's view
                // model rather than on the item.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
                // The "." path passes the row's whole item as the command parameter.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                nameLabel.GestureRecognizers.Add(playerCardTap);
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 4);
                playerGrid.Children.Add(nameLabel);

                var detailsGrid = new Grid { ColumnSpacing = 0 };
                detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(28) });
                detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The details line goes in the 16-unit second row of playerGrid, directly below
                // the 20-unit name row.
                Grid.SetRow(detailsGrid, 1);

                var positionLabel = new Label { VerticalOptions = LayoutOptions.End };
                positionLabel.SetBinding(Label.TextProperty, "PositionLabel");
                // This binds the label's Style property to the item's PositionColor, so that value
                // has to be a Style object.
                positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColor");
                Grid.SetColumn(positionLabel, 0);
                detailsGrid.Children.Add(positionLabel);

                var teamLabel = new Label
                {
                    Style = GetTemplateStyle("PlayerTeam"),
                    VerticalOptions = LayoutOptions.End
                };
                teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
                Grid.SetColumn(teamLabel, 1);
                detailsGrid.Children.Add(teamLabel);

                var byeTextLabel = new Label
                {
                    Text = "BYE: ",
                    Style = GetTemplateStyle("PlayerByeText"),
                    VerticalOptions = LayoutOptions.End,
                    Padding = new Thickness(3, 1, 0, 0)
                };
                Grid.SetColumn(byeTextLabel, 2);
                detailsGrid.Children.Add(byeTextLabel);

                var byeWeekLabel = new Label
                {
                    Style = GetTemplateStyle("PlayerByeWeek"),
                    VerticalOptions = LayoutOptions.End,
                    Padding = new Thickness(1, 1, 0, 0)
                };
                // ByeWeek is bound here in the details line, and again in the fourth column of the
                // row.
                byeWeekLabel.SetBinding(Label.TextProperty, "ByeWeek");
                Grid.SetColumn(byeWeekLabel, 3);
                detailsGrid.Children.Add(byeWeekLabel);

                playerGrid.Children.Add(detailsGrid);
                rowGrid.Children.Add(playerGrid);

                var byeWeekDataLabel = new Label
                {
                    Style = GetTemplateStyle("TableData"),
                    Margin = new Thickness(2, 0, 0, 0)
                };
                byeWeekDataLabel.SetBinding(Label.TextProperty, "ByeWeek");
                Grid.SetRow(byeWeekDataLabel, 0);
                Grid.SetColumn(byeWeekDataLabel, 3);
                rowGrid.Children.Add(byeWeekDataLabel);

                // The separator is a 1-unit-high frame in row 1 that spans all four columns,
                // drawing a divider line under each pick.
                var separator = new Frame { BackgroundColor = Color.FromHex("#F2F4FB") };
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                Grid.SetColumnSpan(separator, 4);
                rowGrid.Children.Add(separator);

                // The grid is wrapped in a ViewCell because list templates must produce a Cell,
                // not a bare view.
                return new ViewCell { View = rowGrid };
            });
        }

        private Style GetTemplateStyle(string key)
        {
            // The page dictionary is checked first, so a page style with the same key takes
            // precedence over the application-wide style.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                // This cast throws InvalidCastException if the resource stored under the key is
                // not a Style.
                return (Style)value;
            }

            // The application dictionary's indexer throws KeyNotFoundException when the key is not
            // there either, so every key used in the template must exist in one of the two
            // dictionaries.
            return (Style)Application.Current.Resources[key];
        }
    }
}
