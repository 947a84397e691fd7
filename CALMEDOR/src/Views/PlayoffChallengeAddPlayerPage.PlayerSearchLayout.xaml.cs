/*
 * Builds the Add Player page in code: a header with a back button, a search bar and a player list
 * bound to view-model commands and data, with rows drawn by a cell template given this page.
 */
using System.Linq;
using RelativeLayout = Microsoft.Maui.Controls.Compatibility.RelativeLayout;
using Constraint = Microsoft.Maui.Controls.Compatibility.Constraint;
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages
{
    public partial class PlayoffChallengeAddPlayerPage : ContentPage
    {
        void InitializeComponent()
        {
            var nameScope = Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this) ?? new Microsoft.Maui.Controls.Internals.NameScope();
            Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("CALMEDORPlayoffChallengeAddPlayerPage", this);
            if (StyleId == null)
                StyleId = "CALMEDORPlayoffChallengeAddPlayerPage";

            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            BackgroundColor = GetResource<Color>("Blue3");
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
            Behaviors.Add(appearingBehavior);

            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 40, 0, 0) : new Thickness(0);

            var rootLayout = new Grid { BackgroundColor = Color.FromHex("#011936") };

            var mainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            FillParent(mainGrid);
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Header bar
            var headerBackground = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            headerBackground.GradientStops.Add(new GradientStop { Color = GetResource<Color>("Blue3"), Offset = 0.1f });
            headerBackground.GradientStops.Add(new GradientStop { Color = GetResource<Color>("Blue4"), Offset = 1f });
            var headerFrame = new Frame { CornerRadius = 0, Background = headerBackground };
            Grid.SetRow(headerFrame, 0);
            mainGrid.Children.Add(headerFrame);

            var headerGrid = new Grid { RowSpacing = 0, Padding = new Thickness(10, 0, 10, 0) };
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
            mainGrid.Children.Add(headerGrid);

            // Body
            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(scrollView, 1);
            FillParent(scrollView);

            var bodyBackground = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            bodyBackground.GradientStops.Add(new GradientStop { Color = Color.FromHex("#032A7C"), Offset = 0.1f });
            bodyBackground.GradientStops.Add(new GradientStop { Color = Color.FromHex("#011936"), Offset = 1f });
            var bodyStack = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 0, 0, 10),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Background = bodyBackground
            };
            FillParent(bodyStack);

            var bodyGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
            FillParent(bodyGrid);

            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5, 10, 5, 0)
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
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10, 0, 0),
                Spacing = 15
            };
            Grid.SetRow(cardStack, 1);
            FillParent(cardStack);

            var cardFrame = new Frame
            {
                Style = GetResource<Style>("CardRounded"),
                HasShadow = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsVisible = true
            };
            FillParent(cardFrame);

            var cardContent = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
            FillParent(cardContent);

            // Search
            var searchFrame = new Frame
            {
                CornerRadius = 4,
                Padding = new Thickness(0),
                IsClippedToBounds = true,
                HasShadow = false,
                Margin = new Thickness(10, 10, 10, 4),
                BorderColor = GetResource<Color>("Gray6")
            };

            var searchBar = new SearchBar
            {
                Placeholder = "Seach by player first and/or last name",
                FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("PlayerSearch"),
                Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(0) : new Thickness(-35, 0, 0, 0)
            };
            searchBar.SetBinding(SearchBar.TextProperty, "PlayerSearchText");
            searchBar.SetBinding(SearchBar.SearchCommandProperty, "SearchPlayersCommand");
            var textChangedBehavior = new EventToCommandBehavior { EventName = "TextChanged" };
            textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SearchPlayersTextChangedCommand");
            searchBar.Behaviors.Add(textChangedBehavior);
            searchFrame.Content = searchBar;
            cardContent.Children.Add(searchFrame);

            // Player list
            var playerList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.Default,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true
            };
            playerList.SetBinding(ListView.ItemsSourceProperty, "FilteredPlayerPool", BindingMode.TwoWay);
            FillParent(playerList);

            var listHeader = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

            var columnHeaderGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 1
            };
            columnHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            columnHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
            columnHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            columnHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
            columnHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46) });
            columnHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56) });

            var playersHeader = new Label
            {
                Text = "Players",
                Style = GetResource<Style>("TableHeader"),
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(playersHeader, 0);
            Grid.SetColumnSpan(playersHeader, 2);
            columnHeaderGrid.Children.Add(playersHeader);

            var opponentHeader = new Label
            {
                Text = "OPP",
                Style = GetResource<Style>("TableHeader"),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(opponentHeader, 0);
            Grid.SetColumn(opponentHeader, 2);
            columnHeaderGrid.Children.Add(opponentHeader);

            var projectionHeader = new Label
            {
                Text = "PROJ",
                Style = GetResource<Style>("TableHeader"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(projectionHeader, 0);
            Grid.SetColumn(projectionHeader, 3);
            columnHeaderGrid.Children.Add(projectionHeader);
            listHeader.Children.Add(columnHeaderGrid);

            listHeader.Children.Add(new Frame { Style = GetResource<Style>("TableRowSeparatorDark") });
            playerList.Header = listHeader;

            playerList.ItemTemplate = new DataTemplate(new PlayerPoolCellTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            cardContent.Children.Add(playerList);

            cardFrame.Content = cardContent;
            cardStack.Children.Add(cardFrame);
            contentGrid.Children.Add(cardStack);
            bodyGrid.Children.Add(contentGrid);
            bodyStack.Children.Add(bodyGrid);
            scrollView.Content = bodyStack;
            mainGrid.Children.Add(scrollView);
            rootLayout.Children.Add(mainGrid);
            Content = rootLayout;
        }

        /// <summary>
        /// Sets RelativeLayout width and height constraints equal to the parent's size.
        /// </summary>
        static void FillParent(View view)
        {
            RelativeLayout.SetHeightConstraint(view, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(view, Constraint.RelativeToParent(parent => parent.Width));
        }

        /// <summary>
        /// Casts the app-level resource to T, so a wrong type throws while the page is built.
        /// </summary>
        static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }
    }
}
