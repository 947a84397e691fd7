namespace CALMEDOR.Pages {
    using System;
    using CommunityToolkit.Maui.Behaviors;
    using Microsoft.Maui.Controls.Internals;
    using CALMEDOR.ViewModels;

    public partial class LeaderboardPage : ContentPage {

        /// <summary>
        /// Builds the page in code: fixed rows of 46, 50 and 40, then the list fills the rest.
        /// </summary>
        private void InitializeComponent() {
            T Resource<T>(string key) => (T)Application.Current.Resources[key];

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("CALMEDORLeaderboardPage", this);
            if (StyleId == null) {
                StyleId = "CALMEDORLeaderboardPage";
            }
            CALMEDORLeaderboardPage = this;

            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            BackgroundColor = Resource<Color>("Blue3");
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
            Padding = DeviceInfo.Platform == DevicePlatform.iOS
                ? new Thickness(0, 40, 0, 0)
                : new Thickness(0, 0, 0, 0);

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
            Behaviors.Add(appearingBehavior);

            // Root layout
            var relativeLayout = new Grid {
                Style = Resource<Style>("DraftRoomOffClock")
            };

            var mainGrid = new Grid {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0),
                RowDefinitions = {
                    new RowDefinition { Height = 46 },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            // Header background
            var headerFrame = new Frame {
                Margin = new Thickness(-5, 0, -10, 0),
                Background = new LinearGradientBrush {
                    EndPoint = new Point(0, 1),
                    GradientStops = {
                        new GradientStop(Resource<Color>("Blue3"), 0.1f),
                        new GradientStop(Resource<Color>("Blue4"), 1f)
                    }
                }
            };
            Grid.SetRow(headerFrame, 0);
            mainGrid.Children.Add(headerFrame);

            // Header bar
            var headerGrid = new Grid {
                RowSpacing = 0,
                Padding = new Thickness(0, 8, 0, 8),
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = 40 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 40 }
                }
            };
            Grid.SetRow(headerGrid, 0);

            var closeButton = new ImageButton {
                Source = "arrow_left_white.png",
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            closeButton.SetBinding(ImageButton.CommandProperty, "CloseCommand");
            Grid.SetColumn(closeButton, 0);
            headerGrid.Children.Add(closeButton);

            var titleLabel = new Label {
                TextColor = Colors.White,
                FontSize = 17,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center
            };
            titleLabel.SetBinding(Label.TextProperty, "LeaderboardTypeLabel");
            Grid.SetColumn(titleLabel, 1);
            headerGrid.Children.Add(titleLabel);

            mainGrid.Children.Add(headerGrid);

            // Leaderboard type filter
            var filterOuterFrame = new Frame {
                BackgroundColor = Resource<Color>("Blue6"),
                CornerRadius = 5,
                Padding = new Thickness(1, 1, 1, 1),
                Margin = new Thickness(5, 10, 5, 3),
                HasShadow = false
            };
            Grid.SetRow(filterOuterFrame, 1);

            var filterInnerFrame = new Frame {
                BackgroundColor = Color.FromHex("#011936"),
                IsClippedToBounds = true,
                CornerRadius = 5,
                HasShadow = false,
                Padding = new Thickness(0, 0, 0, 0)
            };
            var filterFrameTap = new TapGestureRecognizer();
            filterFrameTap.SetBinding(TapGestureRecognizer.CommandProperty, "LeaderboardTypeFilterChangedCommand");
            filterInnerFrame.GestureRecognizers.Add(filterFrameTap);

            var filterGrid = new Grid {
                RowSpacing = 0,
                Padding = new Thickness(10, 0, 5, 0),
                RowDefinitions = {
                    new RowDefinition { Height = 36 }
                }
            };

            var filterLabel = new Label {
                TextColor = Colors.White,
                FontSize = 16,
                Padding = new Thickness(0, 0, 0, 2),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 20, 0)
            };
            filterLabel.SetBinding(Label.TextProperty, "LeaderboardTypeFilter.Name");
            var filterLabelTap = new TapGestureRecognizer();
            filterLabelTap.SetBinding(TapGestureRecognizer.CommandProperty, "LeaderboardTypeFilterChangedCommand");
            filterLabel.GestureRecognizers.Add(filterLabelTap);
            Grid.SetRow(filterLabel, 0);
            filterGrid.Children.Add(filterLabel);

            var dropdownButton = new ImageButton {
                Source = "dropdown_arrow_blue.png",
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Margin = DeviceInfo.Platform == DevicePlatform.iOS
                    ? new Thickness(0, 8, 7, 8)
                    : new Thickness(0, 14, 7, 14)
            };
            dropdownButton.SetBinding(ImageButton.CommandProperty, "LeaderboardTypeFilterChangedCommand");
            Grid.SetRow(dropdownButton, 0);
            filterGrid.Children.Add(dropdownButton);

            filterInnerFrame.Content = filterGrid;
            filterOuterFrame.Content = filterInnerFrame;
            mainGrid.Children.Add(filterOuterFrame);

            // My teams / all teams tabs
            var tabsGrid = new Grid {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions = {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = 3 }
                }
            };
            Grid.SetRow(tabsGrid, 2);

            var myTeamsButton = new Button {
                Text = "My Teams",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            myTeamsButton.SetBinding(Button.CommandProperty, "ShowMyTeamsCommand");
            myTeamsButton.SetBinding(VisualElement.StyleProperty, "MyTeamsButtonStyle");
            Grid.SetRow(myTeamsButton, 0);
            Grid.SetColumn(myTeamsButton, 0);
            tabsGrid.Children.Add(myTeamsButton);

            var allTeamsButton = new Button {
                Text = "All Teams",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            allTeamsButton.SetBinding(Button.CommandProperty, "ShowAllTeamsCommand");
            allTeamsButton.SetBinding(VisualElement.StyleProperty, "AllTeamsButtonStyle");
            Grid.SetRow(allTeamsButton, 0);
            Grid.SetColumn(allTeamsButton, 1);
            tabsGrid.Children.Add(allTeamsButton);

            var myTeamsUnderline = new BoxView {
                BackgroundColor = Resource<Color>("Green6")
            };
            myTeamsUnderline.SetBinding(VisualElement.IsVisibleProperty, "MyTeamsUnderlineVisible");
            Grid.SetRow(myTeamsUnderline, 1);
            Grid.SetColumn(myTeamsUnderline, 0);
            tabsGrid.Children.Add(myTeamsUnderline);

            var allTeamsUnderline = new BoxView {
                BackgroundColor = Resource<Color>("Green6")
            };
            allTeamsUnderline.SetBinding(VisualElement.IsVisibleProperty, "AllTeamsUnderlineVisible");
            Grid.SetRow(allTeamsUnderline, 1);
            Grid.SetColumn(allTeamsUnderline, 1);
            tabsGrid.Children.Add(allTeamsUnderline);

            mainGrid.Children.Add(tabsGrid);

            // Leaderboard list
            var scrollView = new ScrollView {
                Margin = new Thickness(-5, 0, -5, 0),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.FromHex("#011A3F")
            };
            Grid.SetRow(scrollView, 3);
            Grid.SetColumn(scrollView, 0);

            var listFrame = new Frame {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                Background = new LinearGradientBrush {
                    EndPoint = new Point(0, 1),
                    GradientStops = {
                        new GradientStop(Color.FromHex("#032A7C"), 0.1f),
                        new GradientStop(Color.FromHex("#011936"), 1f)
                    }
                }
            };

            var listStack = new StackLayout {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            listStack.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                Resource<Color>("BackgroundColorLight"), Resource<Color>("BackgroundColorDark"));

            var leaderboardList = new ListView(ListViewCachingStrategy.RecycleElement) {
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.Default,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 0)
            };
            leaderboardList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("LeaderboardRecords", BindingMode.TwoWay));
            leaderboardList.SetAppThemeColor(ListView.SeparatorColorProperty,
                Resource<Color>("SystemGray5Light"), Resource<Color>("SystemGray5Dark"));
            leaderboardList.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                Resource<Color>("BackgroundColorLight"), Resource<Color>("BackgroundColorDark"));

            // List header
            var listHeader = new Grid {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Style = Resource<Style>("LightDarkGray6Grid"),
                Padding = new Thickness(5, 0, 5, 0),
                ColumnDefinitions = {
                    new ColumnDefinition { Width = 43 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 45 },
                    new ColumnDefinition { Width = 45 },
                    new ColumnDefinition { Width = 75 }
                },
                RowDefinitions = {
                    new RowDefinition { Height = 38 }
                }
            };

            var rankHeader = new Label {
                Text = "Rk",
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 14,
                Style = Resource<Style>("Gray0Label"),
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(rankHeader, 0);
            Grid.SetColumn(rankHeader, 0);
            listHeader.Children.Add(rankHeader);

            var weekPointsHeader = new Label {
                Text = "Wk Pts",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                Style = Resource<Style>("Gray0Label"),
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(weekPointsHeader, 0);
            Grid.SetColumn(weekPointsHeader, 2);
            listHeader.Children.Add(weekPointsHeader);

            var pmrHeader = new Label {
                Text = "PMR",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                Style = Resource<Style>("Gray0Label"),
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(pmrHeader, 0);
            Grid.SetColumn(pmrHeader, 3);
            listHeader.Children.Add(pmrHeader);

            var totalHeader = new Label {
                Text = "Total",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                Style = Resource<Style>("Gray0Label"),
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(totalHeader, 0);
            Grid.SetColumn(totalHeader, 4);
            listHeader.Children.Add(totalHeader);

            leaderboardList.Header = listHeader;

            // Row template
            var itemTemplate = new DataTemplate();
            var templateLoader = new LeaderboardItemTemplate();
            itemTemplate.LoadTemplate = new Func<object>(templateLoader.LoadDataTemplate);
            leaderboardList.ItemTemplate = itemTemplate;

            listStack.Children.Add(leaderboardList);
            listFrame.Content = listStack;
            scrollView.Content = listFrame;
            mainGrid.Children.Add(scrollView);

            relativeLayout.Children.Add(mainGrid);
            Content = relativeLayout;
        }
    }
}
