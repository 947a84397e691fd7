/*
 * Builds, in code, the list cell for one drafted player. The row shows the pick number, a round
 * headshot, the player's name with a tap action, a position/team/bye line, a bye column and a
 * one-unit separator. Each style is looked up through FindStyle, which tries the page's resources
 * and then the application's. Every binding resolves against the row's own item, except the tap
 * command, which is read from the page's BindingContext.
 */
using FFImageLoading.Forms;
using CALMEDOR.ViewModels;
using CALMEDOR.ViewModels.Pages;
using CALMEDOR.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomAdminModePage : ContentPage
    {
        public DraftRoomAdminModePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Page-level resources take priority over application-level ones with the same key. The
        /// cast throws if the resource found is not a Style.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// Returns a fresh ViewCell each call, so every row gets its own control tree and bindings.
        /// </summary>
        private ViewCell LoadDraftedPlayerTemplate()
        {
            var cell = new ViewCell();

            var rowGrid = new Grid();
            // Row 0 holds the 41-unit content line and row 1 holds the 1-unit separator.
            rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
            rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            // Columns, left to right: pick number (40), headshot (41, matching the row height),
            // player details (takes the remaining width) and bye week (60).
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

            var pickLabel = new Label();
            Grid.SetRow(pickLabel, 0);
            Grid.SetColumn(pickLabel, 0);
            pickLabel.SetBinding(Label.TextProperty, "PickLabel");
            pickLabel.Style = FindStyle("TableData");
            rowGrid.Children.Add(pickLabel);

            var borderFrame = new Frame();
            Grid.SetRow(borderFrame, 0);
            Grid.SetColumn(borderFrame, 1);
            borderFrame.Style = FindStyle("PlayerImageBorderFrame");
            // A corner radius of 21 on a 41-unit-high frame is about half its size, which rounds
            // the frame into a circle.
            borderFrame.CornerRadius = 21f;
            borderFrame.VerticalOptions = LayoutOptions.Center;

            var circleFrame = new Frame
            {
                Style = FindStyle("PlayerImageCircleFrame"),
                CornerRadius = 21f,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 41d
            };

            var headshot = new CachedImage
            {
                Margin = new Thickness(-1d, -1d, -1d, -1d),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.AspectFill,
                ErrorPlaceholder = ImageSource.FromFile("anonymous.png")
            };
            headshot.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");

            circleFrame.Content = headshot;
            borderFrame.Content = circleFrame;
            rowGrid.Children.Add(borderFrame);

            var playerGrid = new Grid
            {
                RowSpacing = 0d,
                ColumnSpacing = 0d,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(playerGrid, 0);
            Grid.SetColumn(playerGrid, 2);
            playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

            var nameLabel = new Label();
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);
            nameLabel.SetBinding(Label.TextProperty, "FullName");
            nameLabel.Style = FindStyle("PlayerCardLink");
            nameLabel.FontAttributes = FontAttributes.Bold;

            var nameTap = new TapGestureRecognizer();
            // The source is the page, so the command comes from the page's view model rather than
            // the row item.
            nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
            // The "." path passes the row's own item to the command as its parameter.
            nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            nameLabel.GestureRecognizers.Add(nameTap);
            playerGrid.Children.Add(nameLabel);

            // No row is set on nameLabel, so it stays in playerGrid row 0 (20 units) while
            // detailGrid goes in row 1 (16 units).
            var detailGrid = new Grid
            {
                ColumnSpacing = 0d
            };
            Grid.SetRow(detailGrid, 1);
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The fixed 28-unit column holds the literal "BYE: " text, and the star column lets
            // the week number use the rest of the width.
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(28) });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var positionLabel = new Label();
            Grid.SetColumn(positionLabel, 0);
            positionLabel.SetBinding(Label.TextProperty, "PositionLabel");
            // The item supplies a whole Style object through PositionColor, so the colouring can
            // differ for each position.
            positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColor");
            positionLabel.VerticalOptions = LayoutOptions.End;
            detailGrid.Children.Add(positionLabel);

            var teamLabel = new Label();
            Grid.SetColumn(teamLabel, 1);
            teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
            teamLabel.Style = FindStyle("PlayerTeam");
            teamLabel.VerticalOptions = LayoutOptions.End;
            detailGrid.Children.Add(teamLabel);

            var byeTextLabel = new Label
            {
                Text = "BYE: "
            };
            Grid.SetColumn(byeTextLabel, 2);
            byeTextLabel.Style = FindStyle("PlayerByeText");
            byeTextLabel.VerticalOptions = LayoutOptions.End;
            byeTextLabel.Padding = new Thickness(3d, 1d, 0d, 0d);
            detailGrid.Children.Add(byeTextLabel);

            var byeWeekLabel = new Label();
            Grid.SetColumn(byeWeekLabel, 3);
            byeWeekLabel.SetBinding(Label.TextProperty, "ByeWeek");
            byeWeekLabel.Style = FindStyle("PlayerByeWeek");
            byeWeekLabel.VerticalOptions = LayoutOptions.End;
            byeWeekLabel.Padding = new Thickness(1d, 1d, 0d, 0d);
            detailGrid.Children.Add(byeWeekLabel);

            playerGrid.Children.Add(detailGrid);
            rowGrid.Children.Add(playerGrid);

            var byeColumnLabel = new Label();
            Grid.SetRow(byeColumnLabel, 0);
            Grid.SetColumn(byeColumnLabel, 3);
            // Shows the same ByeWeek value again, here in the row's fixed 60-unit table column.
            byeColumnLabel.SetBinding(Label.TextProperty, "ByeWeek");
            byeColumnLabel.Style = FindStyle("TableData");
            byeColumnLabel.Margin = new Thickness(2d, 0d, 0d, 0d);
            rowGrid.Children.Add(byeColumnLabel);

            // A 1-unit-high Frame filled with a light colour serves as the divider line under each
            // row.
            var separator = new Frame
            {
                BackgroundColor = Color.FromHex("#F2F4FB")
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            // Spanning all four columns makes the divider run the full width of the row.
            Grid.SetColumnSpan(separator, 4);
            rowGrid.Children.Add(separator);

            // The cell's view is set only once the whole tree is built.
            cell.View = rowGrid;
            return cell;
        }
    }
}
