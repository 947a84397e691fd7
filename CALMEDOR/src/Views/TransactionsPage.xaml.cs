namespace CALMEDOR.Pages
{
    using CALMEDOR.ViewModels;
    using CommunityToolkit.Maui.Behaviors;
    using Microsoft.Maui.Controls.Internals;

    public partial class TransactionsPage : ContentPage
    {
        /// <summary>
        /// Builds the page in code; the constructor sets BindingContext afterwards, and the
        /// bindings resolve against it then.
        /// </summary>
        private void InitializeComponent()
        {
            object Resource(string key) => Application.Current.Resources[key];

            var activityIndicator = new ActivityIndicator();

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("CALMEDORTransactionsPage", this);
            if (StyleId == null)
                StyleId = "CALMEDORTransactionsPage";
            nameScope.RegisterName("ActivityIndicator", activityIndicator);
            if (activityIndicator.StyleId == null)
                activityIndicator.StyleId = "ActivityIndicator";
            CALMEDORTransactionsPage = this;
            ActivityIndicator = activityIndicator;

            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            BackgroundColor = (Color)Resource("Blue3");
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
            Padding = DeviceInfo.Platform == DevicePlatform.iOS
                ? new Thickness(0, 40, 0, 0)
                : new Thickness(0, 0, 0, 0);

            var appearingBehavior = new EventToCommandBehavior();
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding(nameof(TransactionsPageViewModel.AppearingCommand)));
            appearingBehavior.EventName = "Appearing";
            Behaviors.Add(appearingBehavior);

            var rootLayout = new Grid
            {
                Style = (Style)Resource("DraftRoomOffClock")
            };

            var mainGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0)
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(46) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(52) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(44) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header background
            var headerBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            headerBrush.GradientStops.Add(new GradientStop { Color = (Color)Resource("Blue3"), Offset = 0.1f });
            headerBrush.GradientStops.Add(new GradientStop { Color = (Color)Resource("Blue4"), Offset = 1f });
            var headerFrame = new Frame
            {
                Margin = new Thickness(-5, 0, -10, 0),
                CornerRadius = 0,
                Background = headerBrush
            };
            Grid.SetRow(headerFrame, 0);
            mainGrid.Children.Add(headerFrame);

            // Header bar
            var headerGrid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(0, 8, 0, 8)
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

            var closeButton = new ImageButton
            {
                Source = "arrow_left_white.png",
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            closeButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(TransactionsPageViewModel.CloseCommand)));
            Grid.SetColumn(closeButton, 0);
            headerGrid.Children.Add(closeButton);

            var titleLabel = new Label
            {
                Text = "Transactions",
                TextColor = Colors.White,
                FontSize = 17,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(titleLabel, 1);
            headerGrid.Children.Add(titleLabel);
            mainGrid.Children.Add(headerGrid);

            // Filters background
            var filtersBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            filtersBrush.GradientStops.Add(new GradientStop { Color = Color.FromRgb(3, 42, 124), Offset = 0.1f });
            filtersBrush.GradientStops.Add(new GradientStop { Color = Color.FromRgb(1, 25, 54), Offset = 1f });
            var filtersBackground = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(-10, 0, -10, 0),
                Padding = new Thickness(8, 0, 8, 0),
                VerticalOptions = LayoutOptions.Center,
                Background = filtersBrush
            };
            Grid.SetRow(filtersBackground, 1);
            Grid.SetRowSpan(filtersBackground, 3);
            mainGrid.Children.Add(filtersBackground);

            // Team filter
            var teamFilterGrid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(10, 0, 5, 0)
            };
            teamFilterGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(36) });
            var teamGridTap = new TapGestureRecognizer();
            teamGridTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(TransactionsPageViewModel.TeamFilterChangedCommand)));
            teamFilterGrid.GestureRecognizers.Add(teamGridTap);

            var teamFilterLabel = new Label
            {
                TextColor = Colors.White,
                FontSize = 16,
                Padding = new Thickness(0, 0, 0, 2),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 20, 0)
            };
            Grid.SetRow(teamFilterLabel, 0);
            teamFilterLabel.SetBinding(Label.TextProperty, new Binding("TeamFilter.Name"));
            var teamLabelTap = new TapGestureRecognizer();
            teamLabelTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(TransactionsPageViewModel.TeamFilterChangedCommand)));
            teamFilterLabel.GestureRecognizers.Add(teamLabelTap);
            teamFilterGrid.Children.Add(teamFilterLabel);

            var teamFilterButton = new ImageButton
            {
                Source = "dropdown_arrow_blue.png",
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Margin = DeviceInfo.Platform == DevicePlatform.iOS
                    ? new Thickness(0, 7, 7, 7)
                    : new Thickness(0, 14, 7, 14)
            };
            Grid.SetRow(teamFilterButton, 0);
            teamFilterButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(TransactionsPageViewModel.TeamFilterChangedCommand)));
            teamFilterGrid.Children.Add(teamFilterButton);

            var teamFilterInner = new Frame
            {
                BackgroundColor = Color.FromRgb(1, 25, 54),
                IsClippedToBounds = true,
                CornerRadius = 5,
                HasShadow = false,
                Padding = new Thickness(0, 0, 0, 0),
                Content = teamFilterGrid
            };
            var teamFrameTap = new TapGestureRecognizer();
            teamFrameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(TransactionsPageViewModel.TeamFilterChangedCommand)));
            teamFilterInner.GestureRecognizers.Add(teamFrameTap);

            var teamFilterBorder = new Frame
            {
                BackgroundColor = (Color)Resource("Blue6"),
                CornerRadius = 5,
                Padding = new Thickness(1, 1, 1, 1),
                Margin = new Thickness(5, 0, 5, 0),
                HasShadow = false,
                Content = teamFilterInner
            };
            Grid.SetRow(teamFilterBorder, 0);

            var teamFilterOuter = new Frame
            {
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(-10, 8, -10, 8),
                Padding = new Thickness(8, 0, 8, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = teamFilterBorder
            };
            Grid.SetRow(teamFilterOuter, 1);
            mainGrid.Children.Add(teamFilterOuter);

            // Transaction type filter
            var typeFilterGrid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(10, 0, 5, 0)
            };
            typeFilterGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(36) });

            var typeFilterLabel = new Label
            {
                TextColor = Colors.White,
                FontSize = 16,
                Padding = new Thickness(0, 0, 0, 2),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 20, 0)
            };
            Grid.SetRow(typeFilterLabel, 0);
            typeFilterLabel.SetBinding(Label.TextProperty, new Binding(nameof(TransactionsPageViewModel.TransactionTypesFilter)));
            var typeLabelTap = new TapGestureRecognizer();
            typeLabelTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(TransactionsPageViewModel.TransactionTypeFilterChangedCommand)));
            typeFilterLabel.GestureRecognizers.Add(typeLabelTap);
            typeFilterGrid.Children.Add(typeFilterLabel);

            var typeFilterButton = new ImageButton
            {
                Source = "dropdown_arrow_blue.png",
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Margin = DeviceInfo.Platform == DevicePlatform.iOS
                    ? new Thickness(0, 8, 7, 8)
                    : new Thickness(0, 14, 7, 14)
            };
            Grid.SetRow(typeFilterButton, 0);
            typeFilterButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(TransactionsPageViewModel.TransactionTypeFilterChangedCommand)));
            typeFilterGrid.Children.Add(typeFilterButton);

            var typeFilterInner = new Frame
            {
                BackgroundColor = Color.FromRgb(1, 25, 54),
                IsClippedToBounds = true,
                CornerRadius = 5,
                HasShadow = false,
                Padding = new Thickness(0, 0, 0, 0),
                Content = typeFilterGrid
            };

            var typeFilterBorder = new Frame
            {
                BackgroundColor = (Color)Resource("Blue6"),
                CornerRadius = 5,
                Padding = new Thickness(1, 1, 1, 1),
                Margin = new Thickness(5, 0, 5, 3),
                HasShadow = false,
                Content = typeFilterInner
            };
            Grid.SetRow(typeFilterBorder, 0);

            var typeFilterOuter = new Frame
            {
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(-10, 0, -10, 0),
                Padding = new Thickness(8, 0, 8, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = typeFilterBorder
            };
            Grid.SetRow(typeFilterOuter, 2);
            mainGrid.Children.Add(typeFilterOuter);

            // Week navigation
            var weekGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(weekGrid, 3);
            weekGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            weekGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            weekGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            weekGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
            weekGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

            var previousWeekButton = new ImageButton
            {
                Source = "arrow_left_white.png",
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Colors.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            previousWeekButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(TransactionsPageViewModel.ShowPreviousWeekCommand)));
            Grid.SetColumn(previousWeekButton, 0);
            weekGrid.Children.Add(previousWeekButton);

            var weekLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16,
                TextColor = Colors.White,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(weekLabel, 1);
            var weekText = new FormattedString();
            weekText.Spans.Add(new Span { Text = "Week " });
            var weekNumberSpan = new Span();
            weekNumberSpan.SetBinding(Span.TextProperty, new Binding(nameof(TransactionsPageViewModel.ViewingWeek)));
            weekText.Spans.Add(weekNumberSpan);
            weekLabel.FormattedText = weekText;
            weekGrid.Children.Add(weekLabel);

            var nextWeekButton = new ImageButton
            {
                Source = "arrow_right_white.png",
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Colors.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            nextWeekButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(TransactionsPageViewModel.ShowNextWeekCommand)));
            Grid.SetColumn(nextWeekButton, 2);
            weekGrid.Children.Add(nextWeekButton);

            var weekSeparator = new Frame
            {
                BackgroundColor = Color.FromRgb(93, 136, 220),
                HeightRequest = 1,
                Margin = new Thickness(-10, 0, -10, 0)
            };
            Grid.SetRow(weekSeparator, 1);
            Grid.SetColumnSpan(weekSeparator, 3);
            weekGrid.Children.Add(weekSeparator);
            mainGrid.Children.Add(weekGrid);

            // Transaction records
            var recordsScrollView = new ScrollView
            {
                Margin = new Thickness(-5, 0, -5, 0),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.FromRgb(1, 26, 63)
            };
            Grid.SetRow(recordsScrollView, 4);
            Grid.SetColumn(recordsScrollView, 0);

            var recordsBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            recordsBrush.GradientStops.Add(new GradientStop { Color = Color.FromRgb(3, 42, 124), Offset = 0.1f });
            recordsBrush.GradientStops.Add(new GradientStop { Color = Color.FromRgb(1, 25, 54), Offset = 1f });
            var recordsFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0),
                Background = recordsBrush
            };

            var recordsContainer = new StackLayout();

            activityIndicator.Color = Colors.Green;
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(TransactionsPageViewModel.IsBusy), BindingMode.OneWay));
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(TransactionsPageViewModel.IsBusy), BindingMode.OneWay));
            recordsContainer.Children.Add(activityIndicator);

            var recordsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            recordsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(TransactionsPageViewModel.TransactionRecords)));
            recordsLayout.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                (Color)Resource("BackgroundColorLight"),
                (Color)Resource("BackgroundColorDark"));
            BindableLayout.SetItemTemplate(recordsLayout, new DataTemplate(new TransactionItemTemplate().LoadDataTemplate));
            recordsContainer.Children.Add(recordsLayout);

            recordsFrame.Content = recordsContainer;
            recordsScrollView.Content = recordsFrame;
            mainGrid.Children.Add(recordsScrollView);

            rootLayout.Children.Add(mainGrid);
            Content = rootLayout;
        }
    }
}
