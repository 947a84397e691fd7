/*
 * Builds the FAAB report page in code: a gradient header, a week bar bound to the view model's
 * week commands, and a scrolling list of processing dates.
 */
namespace CALMEDOR.Pages;
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;
using Humanizer;

public partial class BidGroupsReportPage : ContentPage
{
	private static object FindResource(string key)
	{
		// A missing app or key yields null, so callers' as-casts give a null style or color.
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
			return value;
		return null;
	}

	private static LinearGradientBrush CreateVerticalGradient(Color top, Color bottom)
	{
		var brush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
		brush.GradientStops.Add(new GradientStop { Color = top, Offset = 0.1f });
		brush.GradientStops.Add(new GradientStop { Color = bottom, Offset = 1f });
		return brush;
	}

	private void InitializeComponent()
	{
		Shell.SetTabBarIsVisible(this, true);
		Shell.SetNavBarIsVisible(this, false);
		Title = "BidGroupsReportPage";

		var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
		appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(BidGroupsReportPageViewModel.AppearingCommand));
		appearingBehavior.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: this));
		Behaviors.Add(appearingBehavior);

		var rootGrid = new Grid
		{
			Style = FindResource("PageBackground") as Style,
			RowSpacing = 0,
			ColumnSpacing = 0,
			Padding = new Thickness(0, 0, 0, 0)
		};
		rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(46) });
		rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(44) });
		rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

		// Header background
		var headerBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
		headerBrush.GradientStops.Add(new GradientStop { Color = FindResource("Blue3") as Color, Offset = 0.1f });
		headerBrush.GradientStops.Add(new GradientStop { Color = FindResource("Blue4") as Color, Offset = 1f });
		var headerBorder = new Border
		{
			Margin = new Thickness(-5, 0, -10, 0),
			Background = headerBrush
		};
		Grid.SetRow(headerBorder, 0);
		rootGrid.Children.Add(headerBorder);

		// Header content
		var headerGrid = new Grid
		{
			RowSpacing = 0,
			Padding = new Thickness(0, 8, 0, 8)
		};
		Grid.SetRow(headerGrid, 0);
		headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
		headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
		headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
		headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

		var closeButton = new ImageButton
		{
			Source = ImageSource.FromFile("arrow_left_white.png"),
			BackgroundColor = Colors.Transparent,
			HorizontalOptions = LayoutOptions.Start,
			VerticalOptions = LayoutOptions.Fill
		};
		Grid.SetColumn(closeButton, 0);
		closeButton.SetBinding(ImageButton.CommandProperty, nameof(BidGroupsReportPageViewModel.CloseCommand));
		headerGrid.Children.Add(closeButton);

		var titleLabel = new Label
		{
			Text = "FAAB Report",
			Style = FindResource("PageTitle") as Style
		};
		Grid.SetColumn(titleLabel, 1);
		headerGrid.Children.Add(titleLabel);

		rootGrid.Children.Add(headerGrid);

		// Week selector
		var weekBorder = new Border
		{
			HorizontalOptions = LayoutOptions.Fill,
			Margin = new Thickness(-10, 0, -10, 0),
			Padding = new Thickness(8, 0, 8, 0),
			VerticalOptions = LayoutOptions.Fill,
			Background = CreateVerticalGradient(Color.FromArgb("#032A7C"), Color.FromArgb("#011936"))
		};
		Grid.SetRow(weekBorder, 1);

		var weekGrid = new Grid
		{
			HorizontalOptions = LayoutOptions.Fill,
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
			AutomationId = "Previous Week",
			Source = ImageSource.FromFile("arrow_left_white.png"),
			HorizontalOptions = LayoutOptions.Start,
			BackgroundColor = Colors.Transparent,
			VerticalOptions = LayoutOptions.Fill,
			Padding = new Thickness(0, 5, 0, 5)
		};
		Grid.SetColumn(previousWeekButton, 0);
		previousWeekButton.SetBinding(ImageButton.CommandProperty, nameof(BidGroupsReportPageViewModel.ShowPreviousWeekCommand));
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
		weekText.Spans.Add(new Span { Text = "Week ", TextColor = Colors.White, FontSize = 16 });
		var weekNumberSpan = new Span { TextColor = Colors.White, FontSize = 16 };
		weekNumberSpan.SetBinding(Span.TextProperty, nameof(BidGroupsReportPageViewModel.ViewingWeek));
		weekText.Spans.Add(weekNumberSpan);
		weekLabel.FormattedText = weekText;
		weekGrid.Children.Add(weekLabel);

		var nextWeekButton = new ImageButton
		{
			AutomationId = "Next Week",
			Source = ImageSource.FromFile("arrow_right_white.png"),
			HorizontalOptions = LayoutOptions.End,
			BackgroundColor = Colors.Transparent,
			VerticalOptions = LayoutOptions.Fill,
			Padding = new Thickness(0, 5, 0, 5)
		};
		Grid.SetColumn(nextWeekButton, 2);
		nextWeekButton.SetBinding(ImageButton.CommandProperty, nameof(BidGroupsReportPageViewModel.ShowNextWeekCommand));
		weekGrid.Children.Add(nextWeekButton);

		var weekSeparator = new Border
		{
			Stroke = new SolidColorBrush(Color.FromArgb("#5D88DC")),
			HeightRequest = 1,
			Margin = new Thickness(-10, 0, -10, 0)
		};
		Grid.SetRow(weekSeparator, 1);
		Grid.SetColumnSpan(weekSeparator, 3);
		weekGrid.Children.Add(weekSeparator);

		weekBorder.Content = weekGrid;
		rootGrid.Children.Add(weekBorder);

		// Processing dates
		var datesScrollView = new ScrollView
		{
			Margin = new Thickness(-5, 0, -5, 0),
			Padding = new Thickness(5, 0, 5, 0),
			VerticalOptions = LayoutOptions.Start,
			BackgroundColor = Color.FromArgb("#011A3F")
		};
		Grid.SetRow(datesScrollView, 2);
		Grid.SetColumn(datesScrollView, 0);

		var datesBorder = new Border
		{
			HorizontalOptions = LayoutOptions.Fill,
			Margin = new Thickness(0, 0, 0, 0),
			Padding = new Thickness(0, 0, 0, 0),
			Background = CreateVerticalGradient(Color.FromArgb("#032A7C"), Color.FromArgb("#011936"))
		};

		var datesLayout = new StackLayout
		{
			Orientation = StackOrientation.Vertical,
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Start,
			BackgroundColor = Colors.White
		};
		datesLayout.SetBinding(BindableLayout.ItemsSourceProperty, "FAABResultsPageVM.FAABProcesingDates");
		BindableLayout.SetItemTemplate(datesLayout, CreateResultsDateTemplate());

		datesBorder.Content = datesLayout;
		datesScrollView.Content = datesBorder;
		rootGrid.Children.Add(datesScrollView);

		Content = rootGrid;
	}
}
