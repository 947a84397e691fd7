/*
 * Builds in code the visual tree for one scoreboard matchup row: a four-row, seven-column grid
 * with the home team on the left and the away team mirrored on the right. LoadDataTemplate
 * assembles the grid from static helpers, and each helper creates one bound element and sets its
 * own grid row and column, so the caller only adds it. All data bindings are paths relative to the
 * row's binding context. The tap command is the one exception: it is looked up on the enclosing
 * ScoreboardPage's binding context.
 */
using Xamarin.Forms;
using FFImageLoading.Forms;

namespace CALMEDOR.Views
{
	public partial class ScoreboardPage : ContentPage
	{
		private sealed partial class MatchupRowTemplate
		{
			/// <summary>
			/// Each call builds a new, independent grid; no element is shared between calls.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var grid = new Grid
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					RowSpacing = 0d,
					ColumnSpacing = 0d,
				};
				// The rows are the name/record header (0), the points (1), the projection (2) and
				// the separator (3), for a total height of 18+18+16+21 = 73.
				grid.RowDefinitions.Add(new RowDefinition { Height = 18 });
				grid.RowDefinitions.Add(new RowDefinition { Height = 18 });
				grid.RowDefinitions.Add(new RowDefinition { Height = 16 });
				grid.RowDefinitions.Add(new RowDefinition { Height = 21 });
				// The layout is a 3-unit edge gutter, a 40-unit logo column (1), a star column for
				// home text (2), an 8-unit gap (3), a star column for away text (4), a 40-unit
				// logo column (5) and a 3-unit edge gutter. The two star columns split the
				// remaining width equally.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 3 });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 8 });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 3 });

				var tap = new TapGestureRecognizer();
				// The row's own context is the matchup item, so the path climbs to the
				// ScoreboardPage ancestor and reads the command from that page's binding context.
				tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowMatchupDetailsCommand",
					source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ScoreboardPage))));
				// The "." path passes the whole matchup item as the command parameter.
				tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				grid.GestureRecognizers.Add(tap);

				// Home team
				grid.Children.Add(CreateLogoFrame("HomeTeamLogoImageUrl", 1));

				var homeHeader = new Grid
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(4d, 0d, 0d, 0d),
					ColumnSpacing = 0d,
				};
				Grid.SetRow(homeHeader, 0);
				Grid.SetColumn(homeHeader, 2);
				// The Auto column sizes to the team name, so the 34-unit record column sits
				// directly after it rather than at the far edge.
				homeHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				homeHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = 34 });
				homeHeader.Children.Add(CreateNameLabel("HomeTeamName", LayoutOptions.Start));
				homeHeader.Children.Add(CreateRecordLabel("HomeTeamRecord", LayoutOptions.Start));
				grid.Children.Add(homeHeader);

				var homePoints = CreatePointsLabel("HomeTeamFantasyPoints", 2, new Thickness(4d, -3d, 0d, 0d));
				grid.Children.Add(homePoints);

				var homeProjection = CreateProjectionLabel("HomeTeamProjectedFantasyPoints", "HomeTeamPMR", 2, new Thickness(4d, -2d, 0d, 0d));
				grid.Children.Add(homeProjection);

				// Away team
				var awayHeader = new Grid
				{
					HorizontalOptions = LayoutOptions.End,
					Margin = new Thickness(0d, 0d, 4d, 0d),
					ColumnSpacing = 0d,
				};
				// HorizontalOptions End on this header right-aligns the name and record inside
				// column 4, while the home header fills column 2.
				Grid.SetRow(awayHeader, 0);
				Grid.SetColumn(awayHeader, 4);
				awayHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				awayHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = 34 });
				awayHeader.Children.Add(CreateNameLabel("AwayTeamName", LayoutOptions.End));
				awayHeader.Children.Add(CreateRecordLabel("AwayTeamRecord", LayoutOptions.End));
				grid.Children.Add(awayHeader);

				var awayPoints = CreatePointsLabel("AwayTeamFantasyPoints", 4, new Thickness(0d, -3d, 4d, 0d));
				// CreatePointsLabel takes no alignment argument, so the mirrored away side sets
				// End afterwards.
				awayPoints.HorizontalOptions = LayoutOptions.End;
				grid.Children.Add(awayPoints);

				var awayProjection = CreateProjectionLabel("AwayTeamProjectedFantasyPoints", "AwayTeamPMR", 4, new Thickness(0d, -2d, 4d, 0d));
				awayProjection.HorizontalOptions = LayoutOptions.End;
				grid.Children.Add(awayProjection);

				grid.Children.Add(CreateLogoFrame("AwayTeamLogoImageUrl", 5));

				var separator = new BoxView { Margin = new Thickness(0d, 10d, 0d, 10d) };
				separator.SetDynamicResource(VisualElement.StyleProperty, "LightDarkGray6BoxView");
				Grid.SetRow(separator, 3);
				// The separator starts at column 0 and spans six columns, so it covers columns 0
				// to 5 and leaves the last 3-unit gutter empty.
				Grid.SetColumnSpan(separator, 6);
				grid.Children.Add(separator);

				return grid;
			}

			private static Frame CreateLogoFrame(string logoPath, int column)
			{
				// The frame spans rows 0 to 2, which gives 52 units, minus the 7-unit top and
				// bottom margins, which leaves 38. A corner radius of 19 is half of that.
				var frame = new Frame
				{
					Margin = new Thickness(0d, 7d, 0d, 7d),
					Padding = new Thickness(1d),
					CornerRadius = 19f,
				};
				frame.SetDynamicResource(VisualElement.StyleProperty, "RosterTeamImageFrame");
				Grid.SetRowSpan(frame, 3);
				Grid.SetColumn(frame, column);

				// ErrorPlaceholder is the image CachedImage shows when loading the bound URL
				// fails.
				var logo = new CachedImage
				{
					HorizontalOptions = LayoutOptions.Center,
					ErrorPlaceholder = "anonymous.png",
				};
				logo.SetDynamicResource(VisualElement.StyleProperty, "RosterTeamImage");
				logo.SetBinding(CachedImage.SourceProperty, logoPath);
				frame.Content = logo;
				return frame;
			}

			private static Label CreateNameLabel(string namePath, LayoutOptions horizontalOptions)
			{
				var label = new Label
				{
					FontSize = 14d,
					FontAttributes = FontAttributes.Bold,
					LineBreakMode = LineBreakMode.TailTruncation,
					HorizontalOptions = horizontalOptions,
					VerticalOptions = LayoutOptions.End,
				};
				label.SetBinding(Label.TextProperty, namePath);
				Grid.SetRow(label, 0);
				// This row and column are set on the nested header grid, not on the outer row
				// grid.
				Grid.SetColumn(label, 0);
				return label;
			}

			private static Label CreateRecordLabel(string recordPath, LayoutOptions horizontalOptions)
			{
				var label = new Label
				{
					FontSize = 11d,
					FontAttributes = FontAttributes.Bold,
					LineBreakMode = LineBreakMode.TailTruncation,
					HorizontalOptions = horizontalOptions,
					VerticalOptions = LayoutOptions.End,
					Margin = new Thickness(2d, 0d, 0d, 1d),
				};
				// A dynamic resource lets the style follow later resource changes instead of
				// copying it once.
				label.SetDynamicResource(VisualElement.StyleProperty, "GrayLabel");
				label.SetBinding(Label.TextProperty, recordPath);
				Grid.SetRow(label, 0);
				Grid.SetColumn(label, 1);
				return label;
			}

			private static Label CreatePointsLabel(string pointsPath, int column, Thickness margin)
			{
				var label = new Label
				{
					FontSize = 16d,
					FontAttributes = FontAttributes.Bold,
					Margin = margin,
					VerticalOptions = LayoutOptions.Center,
				};
				label.SetDynamicResource(Label.TextColorProperty, "Green1");
				// With F2, a value such as 98.456 is shown as "98.46".
				label.SetBinding(Label.TextProperty, new Binding(pointsPath, stringFormat: "{0:F2}"));
				Grid.SetRow(label, 1);
				Grid.SetColumn(label, column);
				return label;
			}

			private static Label CreateProjectionLabel(string projectedPath, string pmrPath, int column, Thickness margin)
			{
				var label = new Label
				{
					VerticalOptions = LayoutOptions.Start,
					FontSize = 12d,
					Margin = margin,
					LineBreakMode = LineBreakMode.TailTruncation,
				};
				label.SetDynamicResource(VisualElement.StyleProperty, "Gray0Label");
				Grid.SetRow(label, 2);
				Grid.SetColumn(label, column);

				// Only the projected and PMR spans are bound. The projected value uses F2 and the
				// PMR value is shown unformatted, which yields text like "Proj: 102.30 | PMR: "
				// followed by the PMR value.
				var projectedSpan = new Span();
				projectedSpan.SetBinding(Span.TextProperty, new Binding(projectedPath, stringFormat: "{0:F2}"));
				var pmrSpan = new Span();
				pmrSpan.SetBinding(Span.TextProperty, pmrPath);

				var text = new FormattedString();
				text.Spans.Add(new Span { Text = "Proj: " });
				text.Spans.Add(projectedSpan);
				text.Spans.Add(new Span { Text = " | " });
				text.Spans.Add(new Span { Text = "PMR: " });
				text.Spans.Add(pmrSpan);
				label.FormattedText = text;
				return label;
			}
		}
	}
}
