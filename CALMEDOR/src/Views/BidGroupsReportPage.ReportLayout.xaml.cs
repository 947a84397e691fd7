/*
 * Builds the FAAB report page in code: a header with a back button, a week selector bound to
 * navigation commands and the viewed week, and a scrollable, bound list of processing dates.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Behaviors;

using CALMEDOR.Services;
using CALMEDOR.ViewModels;

using Syncfusion.SfAutoComplete.XForms;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsReportPage : ContentPage
    {
        #region Fields
        #endregion

        #region Properties
        #endregion

        #region Constructor
        public BidGroupsReportPage()
        {
            InitializeComponent();

            // Replaces the view model that InitializeComponent already assigned, so every
            // string-path binding resolves against this instance.
            BindingContext = new BidGroupsReportViewModel();
        }
        #endregion

        #region Events
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
            BackgroundColor = (Color)Application.Current.Resources["Blue3"];
            BindingContext = new BidGroupsReportViewModel();
            Padding = Device.RuntimePlatform == Device.iOS
                ? new Thickness(0, 40, 0, 0)
                : new Thickness(0, 0, 0, 0);

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageAppearingCommand");
            Behaviors.Add(appearingBehavior);

            var disappearingBehavior = new EventToCommandBehavior { EventName = "Disappearing" };
            disappearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageDisappearingCommand");
            Behaviors.Add(disappearingBehavior);

            var rootLayout = new RelativeLayout
            {
                Style = (Style)Application.Current.Resources["DraftRoomOffClock"]
            };

            var mainGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0)
            };
            RelativeLayout.SetWidthConstraint(mainGrid, Constraint.RelativeToParent(parent => parent.Width * 1 + 0));
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(46) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(44) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header background
            var headerBackground = new Frame
            {
                Margin = new Thickness(-5, 0, -10, 0)
            };
            Grid.SetRow(headerBackground, 0);
            var headerBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            headerBrush.GradientStops.Add(new GradientStop { Color = (Color)Application.Current.Resources["Blue3"], Offset = 0.1f });
            headerBrush.GradientStops.Add(new GradientStop { Color = (Color)Application.Current.Resources["Blue4"], Offset = 1f });
            headerBackground.Background = headerBrush;
            mainGrid.Children.Add(headerBackground);

            // Header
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
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(closeButton, 0);
            closeButton.SetBinding(ImageButton.CommandProperty, "CloseCommand");
            headerGrid.Children.Add(closeButton);

            var titleLabel = new Label
            {
                Text = "FAAB Report",
                TextColor = Color.White,
                FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(titleLabel, 1);
            headerGrid.Children.Add(titleLabel);

            mainGrid.Children.Add(headerGrid);

            // Week selector
            var weekFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(-10, 0, -10, 0),
                Padding = new Thickness(8, 0, 8, 0),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(weekFrame, 1);
            var weekBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            weekBrush.GradientStops.Add(new GradientStop { Color = Color.FromHex("#032A7C"), Offset = 0.1f });
            weekBrush.GradientStops.Add(new GradientStop { Color = Color.FromHex("#011936"), Offset = 1f });
            weekFrame.Background = weekBrush;

            var weekGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.Center
            };
            weekGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            weekGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            weekGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            weekGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
            weekGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

            var previousWeekButton = new ImageButton
            {
                Source = "arrow_left_white.png",
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(previousWeekButton, 0);
            previousWeekButton.SetBinding(ImageButton.CommandProperty, "ShowPreviousWeekCommand");
            weekGrid.Children.Add(previousWeekButton);

            var weekLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(weekLabel, 1);
            var weekText = new FormattedString();
            weekText.Spans.Add(new Span { Text = "Week " });
            var weekNumberSpan = new Span();
            weekNumberSpan.SetBinding(Span.TextProperty, "ViewingWeek");
            weekText.Spans.Add(weekNumberSpan);
            weekLabel.FormattedText = weekText;
            weekGrid.Children.Add(weekLabel);

            var nextWeekButton = new ImageButton
            {
                Source = "arrow_right_white.png",
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(nextWeekButton, 2);
            nextWeekButton.SetBinding(ImageButton.CommandProperty, "ShowNextWeekCommand");
            weekGrid.Children.Add(nextWeekButton);

            var weekSeparator = new Frame
            {
                BackgroundColor = Color.FromHex("#5D88DC"),
                HeightRequest = 1,
                Margin = new Thickness(-10, 0, -10, 0)
            };
            Grid.SetRow(weekSeparator, 1);
            Grid.SetColumnSpan(weekSeparator, 3);
            weekGrid.Children.Add(weekSeparator);

            weekFrame.Content = weekGrid;
            mainGrid.Children.Add(weekFrame);

            // Processing dates
            var datesScrollView = new ScrollView
            {
                Margin = new Thickness(-5, 0, -5, 0),
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.FromHex("#011A3F")
            };
            Grid.SetRow(datesScrollView, 2);
            Grid.SetColumn(datesScrollView, 0);

            var datesFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0, 0, 0, 0)
            };
            var datesBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            datesBrush.GradientStops.Add(new GradientStop { Color = Color.FromHex("#032A7C"), Offset = 0.1f });
            datesBrush.GradientStops.Add(new GradientStop { Color = Color.FromHex("#011936"), Offset = 1f });
            datesFrame.Background = datesBrush;

            var datesLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White
            };
            datesLayout.SetBinding(BindableLayout.ItemsSourceProperty, "FAABResultsPageVM.FAABProcesingDates");
            BindableLayout.SetItemTemplate(datesLayout, new DataTemplate(LoadProcessingDateTemplate));

            datesFrame.Content = datesLayout;
            datesScrollView.Content = datesFrame;
            mainGrid.Children.Add(datesScrollView);

            rootLayout.Children.Add(mainGrid);
            Content = rootLayout;
        }
        #endregion

    }
}
