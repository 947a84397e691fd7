using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Behaviors;

namespace CALMEDOR.Pages
{
    public partial class WeeklyGameAddPlayerPage : ContentPage
    {
        /// <summary>
        /// Builds the page in code; every binding path names a WeeklyChallengeAddPlayerPageViewModel
        /// member, set as BindingContext by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            CALMEDORWeeklyGameAddPlayerPage = this;
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            BackgroundColor = (Color)Application.Current.Resources["Blue3"];
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
            Behaviors.Add(appearingBehavior);

            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 40, 0, 0) : new Thickness(0, 0, 0, 0);

            var pageGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Header bar
            var headerBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            headerBrush.GradientStops.Add(new GradientStop { Color = (Color)Application.Current.Resources["Blue3"], Offset = 0.1f });
            headerBrush.GradientStops.Add(new GradientStop { Color = (Color)Application.Current.Resources["Blue4"], Offset = 1f });
            var headerFrame = new Frame
            {
                CornerRadius = 0,
                Background = headerBrush
            };
            Grid.SetRow(headerFrame, 0);
            pageGrid.Children.Add(headerFrame);

            var headerGrid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(10, 0, 10, 0)
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

            var backButton = new ImageButton
            {
                Source = "arrow_left_white.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Colors.Transparent,
                Padding = new Thickness(0, 0, 30, 0)
            };
            Grid.SetColumn(backButton, 0);
            backButton.SetBinding(ImageButton.CommandProperty, "BackCommand");
            headerGrid.Children.Add(backButton);

            var titleLabel = new Label
            {
                Text = "Add Player",
                TextColor = Colors.White,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(titleLabel, 1);
            headerGrid.Children.Add(titleLabel);
            pageGrid.Children.Add(headerGrid);

            // Body
            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(scrollView, 1);

            var bodyBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            bodyBrush.GradientStops.Add(new GradientStop { Color = Color.FromHex("#032A7C"), Offset = 0.1f });
            bodyBrush.GradientStops.Add(new GradientStop { Color = Color.FromHex("#011936"), Offset = 1f });
            var bodyStack = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 0, 0, 20),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Background = bodyBrush
            };

            var outerGrid = new Grid();

            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5, 10, 5, 10)
            };
            Grid.SetRow(contentGrid, 0);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var instructionsLabel = new Label
            {
                Text = "Select a player to fill the lineup spot. You cannot add more than one player from an NFL team to your lineup.",
                TextColor = Colors.White,
                FontSize = 13,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(instructionsLabel, 0);
            Grid.SetColumn(instructionsLabel, 0);
            contentGrid.Children.Add(instructionsLabel);

            var cardStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(0, 10, 0, 10),
                Spacing = 15
            };
            Grid.SetRow(cardStack, 1);

            var cardFrame = new Frame
            {
                Style = (Style)Application.Current.Resources["CardRounded"],
                HasShadow = true,
                IsVisible = true
            };

            var cardContent = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            // Player search
            var searchFrame = new Frame
            {
                CornerRadius = 4,
                Padding = new Thickness(0, 0, 0, 0),
                IsClippedToBounds = true,
                HasShadow = false,
                Margin = new Thickness(10, 10, 10, 4)
            };

            var searchBar = new SearchBar
            {
                Placeholder = "Seach by player first and/or last name",
                FontSize = 16,
                Style = (Style)Application.Current.Resources["PlayerSearch"]
            };
            searchBar.SetBinding(SearchBar.TextProperty, "PlayerSearchText");
            searchBar.SetBinding(SearchBar.SearchCommandProperty, "SearchPlayersCommand");
            var textChangedBehavior = new EventToCommandBehavior { EventName = "TextChanged" };
            textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SearchPlayersTextChangedCommand");
            searchBar.Behaviors.Add(textChangedBehavior);
            searchFrame.Content = searchBar;
            cardContent.Children.Add(searchFrame);

            // Player pool list
            var playerList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.Default,
                HasUnevenRows = true
            };
            playerList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "FilteredPlayerPool", BindingMode.TwoWay);

            var listHeader = new StackLayout();

            var headerColumns = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 1
            };
            headerColumns.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            headerColumns.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
            headerColumns.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerColumns.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
            headerColumns.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46) });
            headerColumns.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56) });

            var playersHeader = new Label
            {
                Text = "Players",
                Style = (Style)Application.Current.Resources["TableHeader"],
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(playersHeader, 0);
            Grid.SetColumnSpan(playersHeader, 2);
            headerColumns.Children.Add(playersHeader);

            var opponentHeader = new Label
            {
                Text = "OPP",
                Style = (Style)Application.Current.Resources["TableHeader"],
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(opponentHeader, 0);
            Grid.SetColumn(opponentHeader, 2);
            headerColumns.Children.Add(opponentHeader);

            var projectionHeader = new Label
            {
                Text = "PROJ",
                Style = (Style)Application.Current.Resources["TableHeader"],
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(projectionHeader, 0);
            Grid.SetColumn(projectionHeader, 3);
            headerColumns.Children.Add(projectionHeader);
            listHeader.Children.Add(headerColumns);

            var headerSeparator = new Frame
            {
                Style = (Style)Application.Current.Resources["TableRowSeparatorDark"]
            };
            listHeader.Children.Add(headerSeparator);
            playerList.Header = listHeader;

            playerList.ItemTemplate = new DataTemplate(CreatePlayerPoolCell);
            cardContent.Children.Add(playerList);

            cardFrame.Content = cardContent;
            cardStack.Children.Add(cardFrame);
            contentGrid.Children.Add(cardStack);
            outerGrid.Children.Add(contentGrid);
            bodyStack.Children.Add(outerGrid);
            scrollView.Content = bodyStack;
            pageGrid.Children.Add(scrollView);

            Content = pageGrid;
        }
    }
}
