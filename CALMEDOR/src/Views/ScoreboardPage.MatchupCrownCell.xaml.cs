/*
 * Builds, in code, the visual row that a scoreboard list shows for one matchup: a 4-row by
 * 7-column grid with the home team on the left and the away team mirrored on the right.
 * LoadDataTemplate lays out the grid and asks the Create* helpers for each logo, name, points and
 * projection block, passing them binding paths on the row's item. Those helpers look up styles and
 * colors through ResolveResource, and the tap command is found through ResolveReference. Both
 * lookups walk parentValues in order, so whatever that sequence holds when the template loads
 * decides which resources and named elements the row picks up.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CALMEDOR.Views
{
	public partial class ScoreboardPage : ContentPage
	{
		private sealed partial class MatchupCrownRowTemplate
		{
			internal object LoadDataTemplate()
			{
				// Rows are 18, 18, 16 and 21 units high, 73 in total. The first three hold name,
				// points and projection, and the last holds the divider. Columns are mirrored
				// around the 8-unit gap in column 3: edge 3, logo 40, star text, gap, star text,
				// logo 40, edge 3. The two star columns share the leftover width equally.
				Grid grid = new Grid
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					RowSpacing = 0.0,
					ColumnSpacing = 0.0
				};
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(21) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3) });

				TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
				// The command comes from the page found by name, through its BindingContext,
				// rather than from the row item. That lets every row share one page-level command.
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowMatchupDetailsCommand", source: ResolveReference("CALMEDORScoreboardPage")));
				// The "." path passes the row's own binding context, the matchup item, as the
				// parameter. The command therefore knows which matchup was tapped.
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				grid.GestureRecognizers.Add(tapGestureRecognizer);

				Frame homeTeamLogoFrame = CreateLogoFrame("HomeTeamLogoImageUrl");
				// The logo spans the three content rows, 18+18+16 = 52 units, and leaves the
				// divider row to the BoxView.
				Grid.SetRowSpan(homeTeamLogoFrame, 3);
				Grid.SetColumn(homeTeamLogoFrame, 1);
				grid.Children.Add(homeTeamLogoFrame);

				Grid homeNameGrid = CreateNameGrid("HomeTeamIsEmpireReigningChamp", "HomeTeamName", "HomeTeamRecord", LayoutOptions.Start);
				homeNameGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
				homeNameGrid.Margin = new Thickness(4.0, 0.0, 0.0, 0.0);
				Grid.SetRow(homeNameGrid, 0);
				Grid.SetColumn(homeNameGrid, 2);
				grid.Children.Add(homeNameGrid);

				Label homePointsLabel = CreatePointsLabel("HomeTeamFantasyPoints");
				// The negative top margin pulls the points up by 3 units toward the name line. The
				// projection below uses -2 in the same way.
				homePointsLabel.Margin = new Thickness(4.0, -3.0, 0.0, 0.0);
				Grid.SetRow(homePointsLabel, 1);
				Grid.SetColumn(homePointsLabel, 2);
				grid.Children.Add(homePointsLabel);

				Label homeProjectionLabel = CreateProjectionLabel("HomeTeamProjectedFantasyPoints", "HomeTeamPMR");
				homeProjectionLabel.Margin = new Thickness(4.0, -2.0, 0.0, 0.0);
				Grid.SetRow(homeProjectionLabel, 2);
				Grid.SetColumn(homeProjectionLabel, 2);
				grid.Children.Add(homeProjectionLabel);

				Grid awayNameGrid = CreateNameGrid("AwayTeamIsEmpireReigningChamp", "AwayTeamName", "AwayTeamRecord", LayoutOptions.End);
				// The away block aligns to End, so its name, points and projection hug the away
				// logo and mirror the home side.
				awayNameGrid.HorizontalOptions = LayoutOptions.End;
				awayNameGrid.Margin = new Thickness(0.0, 0.0, 4.0, 0.0);
				Grid.SetRow(awayNameGrid, 0);
				Grid.SetColumn(awayNameGrid, 4);
				grid.Children.Add(awayNameGrid);

				Label awayPointsLabel = CreatePointsLabel("AwayTeamFantasyPoints");
				awayPointsLabel.Margin = new Thickness(0.0, -3.0, 4.0, 0.0);
				awayPointsLabel.HorizontalOptions = LayoutOptions.End;
				Grid.SetRow(awayPointsLabel, 1);
				Grid.SetColumn(awayPointsLabel, 4);
				grid.Children.Add(awayPointsLabel);

				Label awayProjectionLabel = CreateProjectionLabel("AwayTeamProjectedFantasyPoints", "AwayTeamPMR");
				awayProjectionLabel.Margin = new Thickness(0.0, -2.0, 4.0, 0.0);
				awayProjectionLabel.HorizontalOptions = LayoutOptions.End;
				Grid.SetRow(awayProjectionLabel, 2);
				Grid.SetColumn(awayProjectionLabel, 4);
				grid.Children.Add(awayProjectionLabel);

				Frame awayTeamLogoFrame = CreateLogoFrame("AwayTeamLogoImageUrl");
				Grid.SetRowSpan(awayTeamLogoFrame, 3);
				Grid.SetColumn(awayTeamLogoFrame, 5);
				grid.Children.Add(awayTeamLogoFrame);

				BoxView boxView = new BoxView
				{
					Style = (Style)ResolveResource("LightDarkGray6BoxView"),
					Margin = new Thickness(0.0, 10.0, 0.0, 10.0)
				};
				Grid.SetRow(boxView, 3);
				// Starting at column 0, a span of 6 covers columns 0 through 5. The 10-unit top
				// and bottom margins leave 1 unit of the 21-unit row for the line itself.
				Grid.SetColumnSpan(boxView, 6);
				grid.Children.Add(boxView);

				return grid;
			}

			private Frame CreateLogoFrame(string logoPath)
			{
				// A missing or failed logo URL shows the bundled anonymous.png instead of an empty
				// circle.
				CachedImage cachedImage = new CachedImage
				{
					Style = (Style)ResolveResource("RosterTeamImage"),
					HorizontalOptions = LayoutOptions.Center,
					ErrorPlaceholder = ImageSource.FromFile("anonymous.png")
				};
				cachedImage.SetBinding(CachedImage.SourceProperty, logoPath);

				// The 7-unit top and bottom margins leave 52 − 14 = 38 units of height. The corner
				// radius of 19 is half of that, which rounds the frame's ends.
				return new Frame
				{
					Style = (Style)ResolveResource("RosterTeamImageFrame"),
					Margin = new Thickness(0.0, 7.0, 0.0, 7.0),
					Padding = new Thickness(1.0),
					CornerRadius = 19f,
					Content = cachedImage
				};
			}

			private Grid CreateNameGrid(string champPath, string namePath, string recordPath, LayoutOptions alignment)
			{
				Grid nameGrid = new Grid { ColumnSpacing = 0.0 };
				// Column 0 sizes to the crown and name, column 1 gives the record a fixed 34
				// units, and column 2 adds 44 units that no child uses.
				nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(34) });
				nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44) });

				StackLayout stackLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 0.0,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};

				Image crownImage = new Image
				{
					Source = ImageSource.FromFile("crown2.png"),
					WidthRequest = 24.0,
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center
				};
				// The crown is shown only while the champ-flag property on the item is true. When
				// it is hidden, the name moves to the start of the stack.
				crownImage.SetBinding(VisualElement.IsVisibleProperty, champPath);
				stackLayout.Children.Add(crownImage);

				Label nameLabel = new Label
				{
					FontSize = 14.0,
					FontAttributes = FontAttributes.Bold,
					LineBreakMode = LineBreakMode.TailTruncation,
					HorizontalOptions = alignment,
					VerticalOptions = LayoutOptions.End
				};
				nameLabel.SetBinding(Label.TextProperty, namePath);
				stackLayout.Children.Add(nameLabel);

				Grid.SetRow(stackLayout, 0);
				Grid.SetColumn(stackLayout, 0);
				nameGrid.Children.Add(stackLayout);

				Label recordLabel = new Label
				{
					Style = (Style)ResolveResource("GrayLabel"),
					FontSize = 11.0,
					FontAttributes = FontAttributes.Bold,
					LineBreakMode = LineBreakMode.TailTruncation,
					HorizontalOptions = alignment,
					VerticalOptions = LayoutOptions.End,
					Margin = new Thickness(2.0, 0.0, 0.0, 1.0)
				};
				recordLabel.SetBinding(Label.TextProperty, recordPath);
				Grid.SetRow(recordLabel, 0);
				Grid.SetColumn(recordLabel, 1);
				nameGrid.Children.Add(recordLabel);

				return nameGrid;
			}

			private Label CreatePointsLabel(string pointsPath)
			{
				Label pointsLabel = new Label
				{
					FontSize = 16.0,
					FontAttributes = FontAttributes.Bold,
					TextColor = (Color)ResolveResource("Green1"),
					VerticalOptions = LayoutOptions.Center
				};
				// F2 always gives two decimals, so 98.5 displays as "98.50".
				pointsLabel.SetBinding(Label.TextProperty, pointsPath, stringFormat: "{0:F2}");
				return pointsLabel;
			}

			private Label CreateProjectionLabel(string projectedPath, string pmrPath)
			{
				// The projected and PMR values are separate spans so each keeps its own binding
				// inside one label. For a projected value of 123.456, the text reads "Proj: 123.46
				// | PMR: " followed by the PMR text. Literal spans supply the fixed wording around
				// them.
				Span projectedSpan = new Span();
				projectedSpan.SetBinding(Span.TextProperty, projectedPath, stringFormat: "{0:F2}");
				Span pmrSpan = new Span();
				pmrSpan.SetBinding(Span.TextProperty, pmrPath);

				FormattedString formattedText = new FormattedString();
				formattedText.Spans.Add(new Span { Text = "Proj: " });
				formattedText.Spans.Add(projectedSpan);
				formattedText.Spans.Add(new Span { Text = " | " });
				formattedText.Spans.Add(new Span { Text = "PMR: " });
				formattedText.Spans.Add(pmrSpan);

				return new Label
				{
					Style = (Style)ResolveResource("Gray0Label"),
					VerticalOptions = LayoutOptions.Start,
					FontSize = 12.0,
					LineBreakMode = LineBreakMode.TailTruncation,
					FormattedText = formattedText
				};
			}

			private object ResolveReference(string name)
			{
				// The first parent whose name scope knows the name wins. Parents that are not
				// bindable, or have no name scope, are skipped.
				foreach (object parent in parentValues)
				{
					if (parent is BindableObject bindable)
					{
						object found = NameScope.GetNameScope(bindable)?.FindByName(name);
						if (found != null)
							return found;
					}
				}
				// With no match, the command binding gets a null source.
				return null;
			}

			private object ResolveResource(string key)
			{
				foreach (object parent in parentValues)
				{
					// Resources on parents are searched before the application-level dictionary,
					// so a key defined closer to the row takes precedence. Only VisualElement
					// parents are checked.
					if (parent is VisualElement element && element.Resources.TryGetValue(key, out object value))
						return value;
				}
				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
					return appValue;
				// An unknown key yields null. Callers cast the result directly.
				return null;
			}
		}
	}
}
