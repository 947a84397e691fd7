/*
 * Builds in code one list row for a player: a ViewCell whose grid shows a headshot, a name over a
 * line of position, team, injury and next opponent, three stat columns, and either an add button
 * or a locked reason, with a thin separator underneath. Each child binds to a property of the
 * row's item, while the name tap and the add button bind to commands on the page's own
 * BindingContext and pass the row item as the parameter. Every named style and color comes through
 * FindResource, which looks in page resources before application resources.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class BidGroupsAddPlayerPage : ContentPage
    {
        /// <summary>
        /// Each call builds a new cell and new child views, so no view is shared between rows; the
        /// result is typed object, so callers must cast it.
        /// </summary>
        private object LoadDataTemplate()
        {
            var playerCell = new ViewCell();

            var datePlayerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0d,
                Padding = new Thickness(5d, 0d, 5d, 0d)
            };
            // Row 0 (38 units) holds all visible content; row 1 (1 unit) holds only the separator
            // frame.
            datePlayerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });
            datePlayerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            // The five fixed columns total 37+39+46+39+34 = 195, so on a 375-wide cell with 5+5
            // padding the star column for the details gets 170.
            datePlayerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(37) });
            datePlayerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            datePlayerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(39) });
            datePlayerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46) });
            datePlayerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(39) });
            datePlayerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(34) });

            var headshotImage = new CachedImage();
            Grid.SetRow(headshotImage, 0);
            Grid.SetColumn(headshotImage, 0);
            headshotImage.Style = (Style)FindResource("PlayerImage");
            headshotImage.BackgroundColor = Color.Transparent;
            // Source comes from the item's HeadshotImageUrl, and ErrorPlaceholder swaps in the
            // local anonymous image when that load fails.
            headshotImage.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
            headshotImage.Aspect = Aspect.AspectFit;
            headshotImage.HorizontalOptions = LayoutOptions.FillAndExpand;
            headshotImage.VerticalOptions = LayoutOptions.EndAndExpand;
            headshotImage.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
            datePlayerGrid.Children.Add(headshotImage);

            var playerDetailsGrid = new Grid
            {
                RowSpacing = 0d,
                ColumnSpacing = 0d,
                Margin = new Thickness(0d, 0d, 5d, 0d)
            };
            Grid.SetRow(playerDetailsGrid, 0);
            Grid.SetColumn(playerDetailsGrid, 1);
            playerDetailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            playerDetailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // The two detail rows, 20 + 18, add up to exactly the 38-unit outer row, so the name
            // and the info line fill it without clipping.
            playerDetailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            playerDetailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });

            var playerFullName = new Label();
            Grid.SetRow(playerFullName, 0);
            Grid.SetColumn(playerFullName, 0);
            // The name spans both Auto columns so a long name isn't squeezed by the info line
            // below.
            Grid.SetColumnSpan(playerFullName, 2);
            playerFullName.SetBinding(Label.TextProperty, "FullName");
            playerFullName.Style = (Style)FindResource("PlayerCardLink");
            playerFullName.FontSize = 14d;
            var playerCardTap = new TapGestureRecognizer();
            // Because source is the page, the path resolves against the page's BindingContext
            // rather than the row item; without it the lookup would run on the item and find no
            // command.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
            // The path "." passes the row's own item to the command, so the handler knows which
            // player was tapped.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            playerFullName.GestureRecognizers.Add(playerCardTap);
            playerDetailsGrid.Children.Add(playerFullName);

            var playerPositionTeamDetailStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d,
                Margin = new Thickness(0d, 0d, 0d, 4d)
            };
            Grid.SetRow(playerPositionTeamDetailStack, 1);
            Grid.SetColumn(playerPositionTeamDetailStack, 0);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "Position");
            // Style is bound per item, so each position label takes whatever style its item's
            // PositionColorStyle supplies.
            positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
            playerPositionTeamDetailStack.Children.Add(positionLabel);

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
            teamLabel.Style = (Style)FindResource("PlayerTeam");
            teamLabel.Margin = new Thickness(2d, 0d, 0d, 0d);
            playerPositionTeamDetailStack.Children.Add(teamLabel);

            var injuryStatusLabel = new Label();
            injuryStatusLabel.SetBinding(Label.TextProperty, "InjuryStatus");
            // Color and size are fixed here rather than taken from a style, so every injury status
            // shows in 12-point red.
            injuryStatusLabel.TextColor = Color.Red;
            injuryStatusLabel.FontSize = 12d;
            injuryStatusLabel.Margin = new Thickness(2d, 0d, 0d, 0d);
            playerPositionTeamDetailStack.Children.Add(injuryStatusLabel);

            // A literal divider between the injury status and the next opponent, styled like the
            // team text so the line reads as one run.
            var separatorLabel = new Label
            {
                Text = " | ",
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            separatorLabel.Style = (Style)FindResource("PlayerTeam");
            separatorLabel.Padding = new Thickness(0d, 0d, 0d, 0d);
            playerPositionTeamDetailStack.Children.Add(separatorLabel);

            var nextOpponentLabel = new Label();
            nextOpponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
            nextOpponentLabel.HorizontalOptions = LayoutOptions.Center;
            nextOpponentLabel.HorizontalTextAlignment = TextAlignment.Center;
            nextOpponentLabel.Style = (Style)FindResource("PlayerTeam");
            nextOpponentLabel.Padding = new Thickness(0d, 0d, 0d, 0d);
            playerPositionTeamDetailStack.Children.Add(nextOpponentLabel);

            playerDetailsGrid.Children.Add(playerPositionTeamDetailStack);
            datePlayerGrid.Children.Add(playerDetailsGrid);

            // The three stat columns share the TableData style, 12-point size and a 2-unit top
            // margin, so their text lines up across columns 2, 3 and 4.
            var avgFantasyPointsLabel = new Label();
            Grid.SetRow(avgFantasyPointsLabel, 0);
            Grid.SetColumn(avgFantasyPointsLabel, 2);
            avgFantasyPointsLabel.SetBinding(Label.TextProperty, "AvgFantasyPoints");
            avgFantasyPointsLabel.Style = (Style)FindResource("TableData");
            avgFantasyPointsLabel.FontSize = 12d;
            avgFantasyPointsLabel.Margin = new Thickness(0d, 2d, 0d, 0d);
            datePlayerGrid.Children.Add(avgFantasyPointsLabel);

            var percentageOwnedLabel = new Label();
            Grid.SetRow(percentageOwnedLabel, 0);
            Grid.SetColumn(percentageOwnedLabel, 3);
            percentageOwnedLabel.SetBinding(Label.TextProperty, "PercentageOwned");
            percentageOwnedLabel.Style = (Style)FindResource("TableData");
            percentageOwnedLabel.FontSize = 12d;
            percentageOwnedLabel.Margin = new Thickness(0d, 2d, 0d, 0d);
            datePlayerGrid.Children.Add(percentageOwnedLabel);

            var projectedFantasyPointsLabel = new Label();
            Grid.SetRow(projectedFantasyPointsLabel, 0);
            Grid.SetColumn(projectedFantasyPointsLabel, 4);
            projectedFantasyPointsLabel.SetBinding(Label.TextProperty, "ProjectedFantasyPoints");
            projectedFantasyPointsLabel.Style = (Style)FindResource("TableData");
            projectedFantasyPointsLabel.FontSize = 12d;
            projectedFantasyPointsLabel.Margin = new Thickness(0d, 2d, 0d, 0d);
            datePlayerGrid.Children.Add(projectedFantasyPointsLabel);

            // The add button and the locked reason label both sit in column 5; which one is shown
            // is driven by the item's ShowAddButton and ShowLockedReason flags.
            var addPlayerButton = new Button();
            Grid.SetRow(addPlayerButton, 0);
            Grid.SetColumn(addPlayerButton, 5);
            addPlayerButton.SetBinding(VisualElement.IsVisibleProperty, "ShowAddButton");
            // Like the name tap, the command is taken from the page's BindingContext and receives
            // the row item as its parameter.
            addPlayerButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddPlayerCommand", source: this));
            addPlayerButton.SetBinding(Button.CommandParameterProperty, ".");
            addPlayerButton.Text = "+";
            addPlayerButton.FontAttributes = FontAttributes.Bold;
            addPlayerButton.CornerRadius = 4;
            addPlayerButton.Margin = new Thickness(0d, 2d, 0d, 2d);
            // The resource is cast straight to Color, so a key that holds another type throws
            // InvalidCastException while the row is built.
            addPlayerButton.BorderColor = (Color)FindResource("Green2");
            addPlayerButton.FontSize = 22d;
            // The style is assigned after the explicit values, but in Xamarin.Forms local values
            // still override style setters, so text, size, radius, margin and border color set
            // above stay.
            addPlayerButton.Style = (Style)FindResource("SetLineupMoveButton");
            datePlayerGrid.Children.Add(addPlayerButton);

            var lockedReasonLabel = new Label();
            Grid.SetRow(lockedReasonLabel, 0);
            Grid.SetColumn(lockedReasonLabel, 5);
            lockedReasonLabel.SetBinding(Label.TextProperty, "LockedReason");
            lockedReasonLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowLockedReason");
            lockedReasonLabel.Style = (Style)FindResource("TableData");
            lockedReasonLabel.FontSize = 12d;
            lockedReasonLabel.Margin = new Thickness(0d, 2d, 0d, 2d);
            datePlayerGrid.Children.Add(lockedReasonLabel);

            var rowSeparator = new Frame();
            Grid.SetRow(rowSeparator, 1);
            Grid.SetColumn(rowSeparator, 0);
            // Spanning all six columns makes the one-unit frame draw a full-width line under the
            // row.
            Grid.SetColumnSpan(rowSeparator, 6);
            rowSeparator.Style = (Style)FindResource("TableRowSeparator");
            datePlayerGrid.Children.Add(rowSeparator);

            playerCell.View = datePlayerGrid;
            return playerCell;
        }

        /// <summary>
        /// Looks in the page's own dictionary first and falls back to the application's, so a
        /// page-level key with the same name wins.
        /// </summary>
        private object FindResource(string key)
        {
            // The null check lets a page without its own dictionary go straight to the application
            // resources; a key missing from both makes the application indexer throw.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
