/*
 * Builds the Trades landing page entirely in code: a gradient header with a back button, a title
 * and two tabs, above a scrolling body with one trade section per tab and a create-trade button.
 * InitializeComponent assigns a new TradesLandingViewModel as BindingContext before creating the
 * bindings, so every string path resolves against that view model. The static helpers build the
 * repeated tab and section pieces and set Grid row and column as attached properties, so their
 * results only land in the right cell once added to a Grid. Colors and styles come by key from the
 * application resources when the page is constructed.
 */
using CALMEDOR.ViewModels;
using System;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class TradesLandingPage : ContentPage
    {
        public TradesLandingPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the application-level resource stored under key and casts it to T; a stored value
        /// of another type makes the cast throw.
        /// </summary>
        private static T FromResources<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        private void InitializeComponent()
        {
            CALMEDORTradesLandingPage = this;
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            BackgroundColor = FromResources<Color>("Blue3");
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
            BindingContext = new TradesLandingViewModel();
            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 40, 0, 0) : new Thickness(0);

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageAppearingCommand");
            Behaviors.Add(appearingBehavior);

            var rootGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = 90 });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Header background
            var headerBackground = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            headerBackground.GradientStops.Add(new GradientStop { Color = FromResources<Color>("Blue3"), Offset = 0.1f });
            headerBackground.GradientStops.Add(new GradientStop { Color = FromResources<Color>("Blue4"), Offset = 1f });
            var headerFrame = new Frame { CornerRadius = 0, Background = headerBackground };
            Grid.SetRow(headerFrame, 0);
            rootGrid.Children.Add(headerFrame);

            // Header content
            var headerGrid = new Grid { RowSpacing = 0, Padding = new Thickness(10, 0, 10, 0) };
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 60 });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 60 });

            var closeButton = new ImageButton
            {
                Source = "arrow_left_white.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, 0, 30, 0)
            };
            Grid.SetColumn(closeButton, 0);
            closeButton.SetBinding(ImageButton.CommandProperty, "CloseCommand");
            headerGrid.Children.Add(closeButton);

            var titleLabel = new Label
            {
                Text = "Trades",
                TextColor = Color.White,
                FontSize = 17,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(titleLabel, 1);
            headerGrid.Children.Add(titleLabel);

            // Tabs
            var tabsGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(-10, 0, -10, 0)
            };
            Grid.SetRow(tabsGrid, 1);
            Grid.SetColumnSpan(tabsGrid, 3);
            tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 20 });
            tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 20 });
            tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 20 });
            tabsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            tabsGrid.RowDefinitions.Add(new RowDefinition { Height = 3 });

            tabsGrid.Children.Add(CreateTabButton("offered", "Offered", "TradesOfferedByTeamButtonStyle", 1));
            tabsGrid.Children.Add(CreateCountBadge("TradesOfferedByTeamCount", 91, 1));
            tabsGrid.Children.Add(CreateTabButton("received", "Received", "TradesOffersReceivedButtonStyle", 3));
            tabsGrid.Children.Add(CreateCountBadge("TradeOffersReceivedByTeamCount", 99, 3));
            tabsGrid.Children.Add(CreateTabUnderline("TradesOfferedByTeamUnderlineVisible", 1));
            tabsGrid.Children.Add(CreateTabUnderline("TradesOffersReceivedUnderlineVisible", 3));

            headerGrid.Children.Add(tabsGrid);
            rootGrid.Children.Add(headerGrid);

            // Body
            var scrollView = new ScrollView { HorizontalOptions = LayoutOptions.Fill };
            Grid.SetRow(scrollView, 1);
            scrollView.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                FromResources<Color>("SystemGray6Light"),
                FromResources<Color>("SystemGray6Dark"));

            var bodyStack = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 0, 0, 20)
            };

            bodyStack.Children.Add(CreateTradeSection(
                "ShowOfferedSection",
                "ShowNoTradesOfferedByTeamSection",
                "You do not have any active trade offers.",
                "TradesOfferedByTeam",
                "ShowTradesOfferedByTeamSection",
                new DataTemplate(LoadTradeOfferedTemplate)));

            bodyStack.Children.Add(CreateTradeSection(
                "ShowReceivedSection",
                "ShowNoTradeOffersReceivedSection",
                "You do not received any active trade offers.",
                "TradeOffersReceivedByTeam",
                "ShowTradeOffersReceivedSection",
                new DataTemplate(LoadTradeReceivedTemplate)));

            var createTradeButton = new Button
            {
                Text = "Create New Trade Offer",
                FontSize = 16,
                Style = FromResources<Style>("ActionButton"),
                BackgroundColor = FromResources<Color>("Green5"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 10, 20, 10)
            };
            createTradeButton.SetBinding(Button.CommandProperty, "CreateTradeCommand");
            bodyStack.Children.Add(createTradeButton);

            scrollView.Content = bodyStack;
            rootGrid.Children.Add(scrollView);

            Content = rootGrid;
        }

        /// <summary>
        /// Both tabs bind to the same ShowTradesCommand and differ only by CommandParameter
        /// ("offered" or "received"). Their Style is bound to a view-model property, so the
        /// selected look is decided by the view model.
        /// </summary>
        private static Button CreateTabButton(string parameter, string text, string stylePath, int column)
        {
            var button = new Button
            {
                CommandParameter = parameter,
                Text = text,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(button, 0);
            Grid.SetColumn(button, column);
            button.SetBinding(Button.CommandProperty, "ShowTradesCommand");
            button.SetBinding(VisualElement.StyleProperty, stylePath);
            return button;
        }

        /// <summary>
        /// Places a count badge in the same column as a tab button. The left margin (91 for
        /// Offered, 99 for Received) moves the centered badge right of the centered tab text.
        /// </summary>
        private static Frame CreateCountBadge(string countPath, double leftMargin, int column)
        {
            var countSpan = new Span
            {
                Style = FromResources<Style>("Test"),
                FontSize = 14,
                FontAttributes = FontAttributes.Bold
            };
            countSpan.SetBinding(Span.TextProperty, countPath);

            var countText = new FormattedString();
            countText.Spans.Add(countSpan);

            var countLabel = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FormattedText = countText
            };

            // A 22 by 22 frame with CornerRadius 11, half its side, is drawn as a circle.
            var circleFrame = new Frame
            {
                Style = FromResources<Style>("PlayerImageCircleFrame"),
                BackgroundColor = Color.Orange,
                WidthRequest = 22,
                HeightRequest = 22,
                CornerRadius = 11,
                Content = countLabel
            };

            var borderFrame = new Frame
            {
                Style = FromResources<Style>("PlayerImageBorderFrame"),
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(leftMargin, 0, 0, 0),
                CornerRadius = 11,
                Content = circleFrame
            };
            Grid.SetRow(borderFrame, 0);
            Grid.SetColumn(borderFrame, column);
            return borderFrame;
        }

        /// <summary>
        /// Sits in the 3-unit row 1 under the tab's column; the view model toggles its visibility.
        /// </summary>
        private static BoxView CreateTabUnderline(string visiblePath, int column)
        {
            var underline = new BoxView { BackgroundColor = FromResources<Color>("Green6") };
            Grid.SetRow(underline, 1);
            Grid.SetColumn(underline, column);
            underline.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            return underline;
        }

        /// <summary>
        /// Section, empty-state card and list each bind visibility to their own property, so the
        /// view model alone decides which of them show.
        /// </summary>
        private static StackLayout CreateTradeSection(string sectionVisiblePath, string emptyVisiblePath, string emptyMessage,
            string itemsPath, string listVisiblePath, DataTemplate itemTemplate)
        {
            var section = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(10, 40, 10, 10),
                Spacing = 15
            };
            section.SetBinding(VisualElement.IsVisibleProperty, sectionVisiblePath);

            var emptyGrid = new Grid
            {
                Padding = new Thickness(10, 40, 10, 50),
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            emptyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var emptyImage = new Image
            {
                Source = "trade_landing.png",
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 30),
                WidthRequest = 90,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(emptyImage, 0);
            emptyGrid.Children.Add(emptyImage);

            var emptyLabel = new Label
            {
                Text = emptyMessage,
                FontSize = 14,
                Style = FromResources<Style>("Gray0Label"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(emptyLabel, 1);
            emptyGrid.Children.Add(emptyLabel);

            var emptyCard = new Frame
            {
                Style = FromResources<Style>("CardRounded"),
                Content = emptyGrid
            };
            emptyCard.SetBinding(VisualElement.IsVisibleProperty, emptyVisiblePath);
            section.Children.Add(emptyCard);

            var tradesList = new StackLayout { Spacing = 10 };
            // BindableLayout creates one child per item in the bound collection, using
            // itemTemplate for each.
            tradesList.SetBinding(BindableLayout.ItemsSourceProperty, itemsPath);
            tradesList.SetBinding(VisualElement.IsVisibleProperty, listVisiblePath);
            BindableLayout.SetItemTemplate(tradesList, itemTemplate);
            section.Children.Add(tradesList);

            return section;
        }
    }
}
