/*
 * Builds, in code, the row cell for the queued players list on the draft room admin page. Each row
 * is a grid with a 1-unit separator row and a 41-unit content row. Display bindings read from the
 * row's queued player item. The three commands are instead bound through the BindingContext of the
 * page element found by name, and each passes the row item itself as its parameter. GetStyle
 * supplies the named styles, checking the page's resources before the application's.
 */
using System.Runtime.CompilerServices;
using CALMEDOR.ViewModels;
using CALMEDOR.ViewModelModels;
using CALMEDOR.Shared.Models;
using FFImageLoading.Forms;
using Syncfusion.SfAutoComplete.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmHelpers;

namespace CALMEDOR.Views
{
    public partial class DraftRoomAdminModePage : ContentPage
    {
        // Row template of the queued players list (bound to QueuedPlayerForMobile).
        private ViewCell CreateQueuedPlayerCell()
        {
            // The named page element becomes the source for the command bindings below. This makes
            // the commands resolve on the page's BindingContext rather than on the row item, which
            // has no such commands.
            var page = FindByName("CALMEDORDraftRoomAdminModePage");

            var grid = new Grid();
            // Row 0 is the 1-unit separator line. Row 1 is 41 units tall, the same as the headshot
            // circle's HeightRequest.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
            // The six columns hold, in order: the drag handle (30), the headshot (41), the name
            // and details (star, taking the leftover width), ADP (50), projected points (50) and
            // the remove/draft buttons (32).
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(32) });

            var separator = new Frame
            {
                BackgroundColor = Color.FromHex("#F2F4FB")
            };
            Grid.SetRow(separator, 0);
            Grid.SetColumn(separator, 0);
            // The separator spans columns 0 to 4, so it does not reach the 32-unit button column.
            Grid.SetColumnSpan(separator, 5);
            grid.Children.Add(separator);

            var dragHandle = new Image
            {
                Source = "icon_dragdrop.png",
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(5)
            };
            Grid.SetRow(dragHandle, 1);
            Grid.SetColumn(dragHandle, 0);
            grid.Children.Add(dragHandle);

            // The image comes from FFImageLoading's CachedImage. If the headshot URL fails to
            // load, ErrorPlaceholder shows the fallback image instead.
            var headshot = new CachedImage
            {
                Margin = new Thickness(-1),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFill,
                ErrorPlaceholder = "anonymous.png"
            };
            headshot.SetBinding(CachedImage.SourceProperty, new Binding("HeadshotImageUrl"));

            // A corner radius of 21 on a frame 41 units tall rounds it into a circle: 21 is about
            // half of 41. The outer borderFrame uses the same radius so its ring follows the
            // circle.
            var circleFrame = new Frame
            {
                Style = GetStyle("PlayerImageCircleFrame"),
                CornerRadius = 21,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 41,
                Content = headshot
            };

            var borderFrame = new Frame
            {
                Style = GetStyle("PlayerImageBorderFrame"),
                CornerRadius = 21,
                VerticalOptions = LayoutOptions.Center,
                Content = circleFrame
            };
            Grid.SetColumn(borderFrame, 1);
            Grid.SetRow(borderFrame, 1);
            grid.Children.Add(borderFrame);

            var infoGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.Center
            };
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The info block has two rows: 20 units for the bold name and 16 for the position,
            // team and bye details, 36 in total. That fits inside the 41-unit row.
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
            Grid.SetColumn(infoGrid, 2);
            Grid.SetRow(infoGrid, 1);

            var nameLabel = new Label
            {
                Style = GetStyle("PlayerCardLink"),
                FontAttributes = FontAttributes.Bold
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("FullName"));
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);
            var playerCardTap = new TapGestureRecognizer();
            // The path runs from the page's BindingContext down to PlayerCardFromQueueCommand. The
            // parameter binding "." passes the whole queued player item, so the command knows
            // which row was tapped.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardFromQueueCommand", source: page));
            playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            nameLabel.GestureRecognizers.Add(playerCardTap);
            infoGrid.Children.Add(nameLabel);

            var detailsGrid = new Grid
            {
                ColumnSpacing = 0
            };
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The fixed 28-unit column holds the constant "BYE: " text. The star column after it
            // takes the bound bye week.
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(28) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            Grid.SetRow(detailsGrid, 1);

            var positionLabel = new Label
            {
                VerticalOptions = LayoutOptions.End
            };
            positionLabel.SetBinding(Label.TextProperty, new Binding("PositionLabel"));
            // This binding sets the label's Style itself. So the item's PositionColor property
            // must supply a Style object, not a Color.
            positionLabel.SetBinding(VisualElement.StyleProperty, new Binding("PositionColor"));
            Grid.SetColumn(positionLabel, 0);
            detailsGrid.Children.Add(positionLabel);

            var teamLabel = new Label
            {
                Style = GetStyle("PlayerTeam"),
                VerticalOptions = LayoutOptions.End
            };
            teamLabel.SetBinding(Label.TextProperty, new Binding("NFLTeam"));
            Grid.SetColumn(teamLabel, 1);
            detailsGrid.Children.Add(teamLabel);

            var byeTextLabel = new Label
            {
                Text = "BYE: ",
                Style = GetStyle("PlayerByeText"),
                VerticalOptions = LayoutOptions.End,
                Padding = new Thickness(3, 1, 0, 0)
            };
            Grid.SetColumn(byeTextLabel, 2);
            detailsGrid.Children.Add(byeTextLabel);

            var byeWeekLabel = new Label
            {
                Style = GetStyle("PlayerByeWeek"),
                VerticalOptions = LayoutOptions.End,
                Padding = new Thickness(1, 1, 0, 0)
            };
            byeWeekLabel.SetBinding(Label.TextProperty, new Binding("ByeWeek"));
            Grid.SetColumn(byeWeekLabel, 3);
            detailsGrid.Children.Add(byeWeekLabel);

            infoGrid.Children.Add(detailsGrid);
            grid.Children.Add(infoGrid);

            var adpLabel = new Label
            {
                Style = GetStyle("TableData")
            };
            // The F1 format shows numeric values with one decimal place. For example, 12.345 shows
            // as "12.3" and 7 shows as "7.0".
            adpLabel.SetBinding(Label.TextProperty, new Binding("ADP", stringFormat: "{0:F1}"));
            Grid.SetRow(adpLabel, 1);
            Grid.SetColumn(adpLabel, 3);
            grid.Children.Add(adpLabel);

            var projectedLabel = new Label
            {
                Style = GetStyle("TableData")
            };
            projectedLabel.SetBinding(Label.TextProperty, new Binding("ProjectedFantasyPoints", stringFormat: "{0:F1}"));
            Grid.SetRow(projectedLabel, 1);
            Grid.SetColumn(projectedLabel, 4);
            grid.Children.Add(projectedLabel);

            var removeButton = new ImageButton
            {
                Source = "icon_remove.png",
                BackgroundColor = Color.Transparent
            };
            // The remove button and the draft button share column 5. ShowRemoveButton and
            // ShowDraftButton decide which one is visible. If both are true, the draft button,
            // added later, is drawn on top.
            removeButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowRemoveButton"));
            removeButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.RemovePlayerFromQueueCommand", source: page));
            removeButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            Grid.SetRow(removeButton, 1);
            Grid.SetColumn(removeButton, 5);
            grid.Children.Add(removeButton);

            var draftButton = new ImageButton
            {
                Source = "icon_draft.png",
                BackgroundColor = Color.Transparent
            };
            draftButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowDraftButton"));
            // Like the remove command, this resolves on the page's BindingContext and receives the
            // row item as its parameter.
            draftButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.DraftPlayerFromQueueCommand", source: page));
            draftButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            Grid.SetRow(draftButton, 1);
            Grid.SetColumn(draftButton, 5);
            grid.Children.Add(draftButton);

            // Each call builds a new control tree, so no control instance is shared between the
            // cells it returns.
            return new ViewCell
            {
                View = grid
            };
        }

        private Style GetStyle(string key)
        {
            // The page's own resources are checked first, which lets a page-level style override
            // an application-level one with the same key. The cast throws if the key is found but
            // its value is not a Style.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            // The indexer on the application's ResourceDictionary throws when the key is missing.
            // So a key that neither the page nor the application defines makes cell creation fail
            // here.
            return (Style)Application.Current.Resources[key];
        }
    }
}
