/*
 * Builds the lineup page's bench and injured-reserve lists in code rather than markup. The
 * constructor loads the markup, adds one SfListView per section, and then sets the page's view
 * model from the service provider. Each list's ItemsSource is bound by property name to the view
 * model. Every row comes from one shared template that lays out a move button or lock icon,
 * headshot, name and injury, position and team, next game, and projected points. Row buttons and
 * taps reach commands on the page's view model, and styles are looked up first in page resources,
 * then in application resources.
 */
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Maui.ListView;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;  // For TapGestureRecognizer and Command
using System.Windows.Input;     // For ICommand

namespace CALMEDOR.Pages
{
    public partial class EditLineupPage : ContentPage
    {
        /// <summary>
        /// Reassigned on every CreateRosteredPlayerList call, so after the constructor it holds the
        /// injured-reserves list, the second one created.
        /// </summary>
        public SfListView ASpecifiedRosteredPlayerListViewControl;

        public EditLineupPage()
        {
            // If loading the markup or building a list throws, the error only goes to debug output
            // and construction continues, so BindingContext is still assigned.
            try
            {
                InitializeComponent();
                // BenchSection and InjuredReservesSection are markup elements that
                // InitializeComponent assigns, so these calls have to come after it.
                BenchSection.Add(CreateRosteredPlayerList(nameof(EditLineupPageViewModel.Bench)));
                InjuredReservesSection.Add(CreateRosteredPlayerList(nameof(EditLineupPageViewModel.InjuredReserves)));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"[EditLineupPage ctor] InitializeComponent error: {ex}");
            }
            // Set after the lists are in the tree; they inherit this context, so their path
            // bindings to Bench and InjuredReserves resolve once it is assigned.
            // GetRequiredService throws if the view model is not registered.
            BindingContext = App.ServiceProvider.GetRequiredService<EditLineupPageViewModel>();
        }

        /// <summary>
        /// The list of the rostered players at the view model's itemsSourcePath (Bench or
        /// InjuredReserves), each row made by CreateRosteredPlayerItemTemplate.
        /// </summary>
        private SfListView CreateRosteredPlayerList(string itemsSourcePath)
        {
            ASpecifiedRosteredPlayerListViewControl = new SfListView { ItemTemplate = CreateRosteredPlayerItemTemplate() };
            // The path is relative to the inherited BindingContext, so the list follows whichever
            // collection the view model exposes under that property name, including when the
            // property is replaced.
            ASpecifiedRosteredPlayerListViewControl.SetBinding(SfListView.ItemsSourceProperty, itemsSourcePath);
            return ASpecifiedRosteredPlayerListViewControl;
        }

        /// <summary>
        /// The factory lambda runs for each row the list realizes, so every row gets its own
        /// controls. Bindings without an explicit source resolve against that row's player item.
        /// </summary>
        private DataTemplate CreateRosteredPlayerItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Fill
                };
                // Row 0 holds the 41-high content and row 1 the 1-high separator. Columns are 41
                // (move/lock), 47 (headshot), star (player info), 84 (next game) and 42 (points).
                // On a 360-wide row with no column spacing set, the star column gets 360 − 214 =
                // 146.
                rowGrid.RowDefinitions.Add(new RowDefinition(new GridLength(41)));
                rowGrid.RowDefinitions.Add(new RowDefinition(new GridLength(1)));
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(41)));
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(47)));
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(84)));
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(42)));

                // Move button
                var moveButton = new Button
                {
                    Style = FindStyle("LineupMoveFLEXButton"),
                    Text = "BN",
                    Margin = new Thickness(1, 1, 1, 1)
                };
                // The lock image is placed in this same cell and added later, so it draws over the
                // button when visible.
                Grid.SetRow(moveButton, 0);
                Grid.SetColumn(moveButton, 0);
                // The row's own context is the player, so the source walks up to the nearest
                // ancestor whose BindingContext is an EditLineupPageViewModel to find the command.
                moveButton.SetBinding(Button.CommandProperty, new Binding("MovePlayerCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupPageViewModel))));
                // The parameter "." passes the whole row item to MovePlayerCommand.
                moveButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                // ShowMoveButton toggles only whether the button can be pressed. The button stays
                // in its cell either way.
                moveButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("ShowMoveButton"));
                rowGrid.Children.Add(moveButton);

                // Locked image
                var lockedImage = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(9, 9, 9, 9),
                    Source = ImageSource.FromFile("trade_reject.png")
                };
                Grid.SetRow(lockedImage, 0);
                Grid.SetColumn(lockedImage, 0);
                // Visibility follows the item's ShowLockedImage independently of the button's
                // enabled state.
                lockedImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowLockedImage"));
                rowGrid.Children.Add(lockedImage);

                // Headshot
                var headshotImage = new FFImageLoading.Maui.CachedImage
                {
                    Style = FindStyle("PlayerImage"),
                    BackgroundColor = Colors.Transparent,
                    ErrorPlaceholder = (ImageSource)new FFImageLoading.Maui.ImageSourceConverter().ConvertFromInvariantString("anonymous_player.png")
                };
                // The ErrorPlaceholder above is what shows when HeadshotImageUrl fails to load.
                Grid.SetRow(headshotImage, 0);
                Grid.SetColumn(headshotImage, 1);
                headshotImage.SetBinding(FFImageLoading.Maui.CachedImage.SourceProperty, new Binding("HeadshotImageUrl"));
                rowGrid.Children.Add(headshotImage);

                // Player info
                var playerInfoGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                Grid.SetRow(playerInfoGrid, 0);
                Grid.SetColumn(playerInfoGrid, 2);
                playerInfoGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
                playerInfoGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
                // Rows of 20 and 16 match the next-game grid's rows, so both two-line blocks share
                // the same baselines across the row.
                playerInfoGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
                playerInfoGrid.RowDefinitions.Add(new RowDefinition(new GridLength(16)));

                var nameStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.Fill
                };
                Grid.SetRow(nameStack, 0);
                Grid.SetColumnSpan(nameStack, 4);

                var nameLabel = new Label
                {
                    Style = FindStyle("PlayerCardLink"),
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 4);
                nameLabel.SetBinding(Label.TextProperty, new Binding("FirstInitialAndLastName"));
                // Tapping the name runs ShowPlayerCardCommand on the page's view model, with the
                // row item as parameter, found the same way as the move command.
                var playerCardTap = new TapGestureRecognizer();
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowPlayerCardCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupPageViewModel))));
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                nameLabel.GestureRecognizers.Add(playerCardTap);
                nameStack.Children.Add(nameLabel);

                // Sits after the name in the horizontal stack, so the injury text follows the name
                // on the first line.
                var injuryLabel = new Label
                {
                    TextColor = Colors.Red,
                    FontSize = 12,
                    Margin = new Thickness(2, 3, 0, 0),
                    HorizontalOptions = LayoutOptions.Start
                };
                injuryLabel.SetBinding(Label.TextProperty, new Binding("InjuryStatus"));
                nameStack.Children.Add(injuryLabel);
                playerInfoGrid.Children.Add(nameStack);

                var positionLabel = new Label();
                Grid.SetRow(positionLabel, 1);
                Grid.SetColumn(positionLabel, 0);
                positionLabel.SetBinding(Label.TextProperty, new Binding("Position"));
                // Style is bound per item, so each player's PositionColorStyle value colors the
                // position text.
                positionLabel.SetBinding(VisualElement.StyleProperty, new Binding("PositionColorStyle"));
                playerInfoGrid.Children.Add(positionLabel);

                var teamLabel = new Label
                {
                    Style = FindStyle("PlayerTeam"),
                    Margin = new Thickness(4, 0, 0, 0)
                };
                Grid.SetRow(teamLabel, 1);
                Grid.SetColumn(teamLabel, 1);
                teamLabel.SetBinding(Label.TextProperty, new Binding("NFLTeam"));
                playerInfoGrid.Children.Add(teamLabel);
                rowGrid.Children.Add(playerInfoGrid);

                // Next game
                var nextGameGrid = new Grid
                {
                    RowSpacing = 0
                };
                // Opponent in row 0, kickoff in row 1, in the 84-wide column.
                Grid.SetRow(nextGameGrid, 0);
                Grid.SetColumn(nextGameGrid, 3);
                nextGameGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
                nextGameGrid.RowDefinitions.Add(new RowDefinition(new GridLength(16)));

                var opponentLabel = new Label
                {
                    Style = FindStyle("TableOpponent"),
                    Margin = new Thickness(0, 1, 0, 0)
                };
                Grid.SetRow(opponentLabel, 0);
                opponentLabel.SetBinding(Label.TextProperty, new Binding("NextGameOpponent"));
                nextGameGrid.Children.Add(opponentLabel);

                var kickoffLabel = new Label
                {
                    Style = FindStyle("TableOppDate")
                };
                Grid.SetRow(kickoffLabel, 1);
                kickoffLabel.SetBinding(Label.TextProperty, new Binding("NextGameKickoff"));
                nextGameGrid.Children.Add(kickoffLabel);
                rowGrid.Children.Add(nextGameGrid);

                // Projected points
                var projectedPointsLabel = new Label
                {
                    Style = FindStyle("PlayerTeam")
                };
                // Goes in the last, 42-wide column, row 0 only.
                Grid.SetRow(projectedPointsLabel, 0);
                Grid.SetColumn(projectedPointsLabel, 4);
                projectedPointsLabel.SetBinding(Label.TextProperty, new Binding("ProjectedFantasyPointsLabel"));
                rowGrid.Children.Add(projectedPointsLabel);

                // Row separator
                var separator = new Border
                {
                    Style = FindStyle("TableRowSeparator")
                };
                // Spans all five columns in the 1-high row 1, drawing a line under each row.
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                Grid.SetColumnSpan(separator, 5);
                rowGrid.Children.Add(separator);

                return rowGrid;
            });
        }

        /// <summary>
        /// Searches the page's own Resources first, then the application's. Returns null when the
        /// key is in neither, or when the value found is not a Style. For example, a key defined
        /// only at application level fails the first lookup and is returned by the second.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
