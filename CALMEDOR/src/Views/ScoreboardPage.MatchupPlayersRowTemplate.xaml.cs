#pragma warning disable 1591

namespace CALMEDOR.Views {
    using FFImageLoading.Forms;
    using Xamarin.Forms;
    
    
    public partial class ScoreboardPage : Xamarin.Forms.ContentPage {
        
        private sealed partial class MatchupPlayersRowTemplate {
            /// <summary>
            /// Builds one row that sets Team1Player and Team2Player side by side, with a fixed "BN"
            /// marker between them. Every path starts at the row's binding context, and the team 2
            /// half mirrors the team 1 half column for column.
            /// </summary>
            internal object LoadDataTemplate() {
                StackLayout starterSlotsCell = new StackLayout();

                Grid starterSlotsGrid = new Grid();
                starterSlotsGrid.VerticalOptions = LayoutOptions.Start;
                starterSlotsGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                starterSlotsGrid.RowSpacing = 0d;
                // SetDynamicResource tracks the "LightDarkGrid" resource, so the style follows
                // later changes to it, and a missing key leaves the style unset instead of
                // throwing.
                starterSlotsGrid.SetDynamicResource(VisualElement.StyleProperty, "LightDarkGrid");
                starterSlotsGrid.Padding = new Thickness(0d, 0d, 0d, 0d);
                starterSlotsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38d) });
                // The two Star columns split whatever the 36-unit middle column leaves equally, so
                // both halves stay the same width on any screen.
                starterSlotsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                starterSlotsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(36d) });
                starterSlotsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                SwipeGestureRecognizer swipeRight = new SwipeGestureRecognizer();
                swipeRight.Direction = SwipeDirection.Right;
                // Both swipe directions call the same bound SwipeCommand. Only the "Right" or
                // "Left" parameter tells the command which way the row was swiped, so these
                // strings must match what the command expects.
                swipeRight.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("SwipeCommand"));
                swipeRight.CommandParameter = "Right";
                starterSlotsGrid.GestureRecognizers.Add(swipeRight);

                SwipeGestureRecognizer swipeLeft = new SwipeGestureRecognizer();
                swipeLeft.Direction = SwipeDirection.Left;
                swipeLeft.SetBinding(SwipeGestureRecognizer.CommandProperty, new Binding("SwipeCommand"));
                swipeLeft.CommandParameter = "Left";
                starterSlotsGrid.GestureRecognizers.Add(swipeLeft);

                Grid team1Grid = new Grid();
                // No row is set, so this grid sits in row 0, the only row.
                Grid.SetColumn(team1Grid, 0);
                team1Grid.VerticalOptions = LayoutOptions.Start;
                team1Grid.HorizontalOptions = LayoutOptions.FillAndExpand;
                team1Grid.RowSpacing = 0d;
                // Each half's tint follows its own player's game status, independent of the other
                // half.
                team1Grid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Team1Player.GameStatusColor"));
                team1Grid.Padding = new Thickness(0d, 2d, 0d, 2d);
                // Headshot 30, name Star, points 47. The team 2 grid uses the reverse order, so
                // both headshots sit at the outer edges and both scores sit next to the middle
                // column.
                team1Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d) });
                team1Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                team1Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47d) });

                CachedImage team1Image = new CachedImage();
                Grid.SetRow(team1Image, 0);
                Grid.SetColumn(team1Image, 0);
                team1Image.SetBinding(CachedImage.SourceProperty, new Binding("Team1Player.HeadshotImageUrl"));
                team1Image.SetDynamicResource(VisualElement.StyleProperty, "PlayerImage");
                // The -3 top margin lifts the headshot slightly within its cell.
                team1Image.Margin = new Thickness(0d, -3d, 0d, 0d);
                team1Image.BackgroundColor = Color.Transparent;
                // Shown when the headshot URL fails to load.
                team1Image.ErrorPlaceholder = "anonymous.png";
                team1Grid.Children.Add(team1Image);

                Grid team1NameGrid = new Grid();
                Grid.SetRow(team1NameGrid, 0);
                Grid.SetColumn(team1NameGrid, 1);
                team1NameGrid.RowSpacing = 0d;
                team1NameGrid.ColumnSpacing = 0d;
                team1NameGrid.Margin = new Thickness(0d, -1d, 0d, 0d);
                team1NameGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                team1NameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20d) });
                team1NameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16d) });

                Label team1NameLabel = new Label();
                Grid.SetRow(team1NameLabel, 0);
                Grid.SetColumn(team1NameLabel, 0);
                team1NameLabel.SetBinding(Label.TextProperty, new Binding("Team1Player.FirstInitialAndLastName"));
                team1NameLabel.SetBinding(Label.TextColorProperty, new Binding("Team1Player.GameStatusTextColor"));
                team1NameLabel.SetDynamicResource(VisualElement.StyleProperty, "PlayerCardLink");
                team1NameLabel.FontSize = 13d;
                team1NameGrid.Children.Add(team1NameLabel);

                Label team1StatusLabel = new Label();
                Grid.SetColumn(team1StatusLabel, 0);
                Grid.SetRow(team1StatusLabel, 1);
                team1StatusLabel.VerticalOptions = LayoutOptions.Start;
                team1StatusLabel.FontSize = 12d;
                team1StatusLabel.SetBinding(Label.TextColorProperty, new Binding("Team1Player.GameStatusTextColor"));
                // Tail truncation keeps a long status on one line within the 16-unit row.
                team1StatusLabel.LineBreakMode = LineBreakMode.TailTruncation;
                Span team1StatusSpan = new Span();
                team1StatusSpan.SetBinding(Span.TextProperty, new Binding("Team1Player.GameStatusLabel"));
                FormattedString team1StatusText = new FormattedString();
                team1StatusText.Spans.Add(team1StatusSpan);
                team1StatusLabel.FormattedText = team1StatusText;
                team1NameGrid.Children.Add(team1StatusLabel);

                team1Grid.Children.Add(team1NameGrid);

                Label team1PointsLabel = new Label();
                Grid.SetRow(team1PointsLabel, 0);
                Grid.SetColumn(team1PointsLabel, 2);
                // F2 always shows two decimals, so 12.5 points reads "12.50" and 7 reads "7.00".
                team1PointsLabel.SetBinding(Label.TextProperty, new Binding("Team1Player.FantasyPoints", stringFormat: "{0:F2}"));
                team1PointsLabel.FontSize = 16d;
                team1PointsLabel.FontAttributes = FontAttributes.Bold;
                team1PointsLabel.SetBinding(Label.TextColorProperty, new Binding("Team1Player.GameStatusTextColor"));
                team1PointsLabel.VerticalOptions = LayoutOptions.Center;
                team1PointsLabel.HorizontalOptions = LayoutOptions.End;
                team1Grid.Children.Add(team1PointsLabel);

                starterSlotsGrid.Children.Add(team1Grid);

                // The frame and the "BN" label share column 1. The label is added after the frame
                // so it draws on top of it.
                Frame benchFrame = new Frame();
                Grid.SetRow(benchFrame, 0);
                Grid.SetColumn(benchFrame, 1);
                benchFrame.BackgroundColor = Color.FromRgb(1, 26, 63);
                // The -7 bottom margin lets the frame extend 7 units below the row.
                benchFrame.Margin = new Thickness(0d, 0d, 0d, -7d);
                starterSlotsGrid.Children.Add(benchFrame);

                Label benchLabel = new Label();
                Grid.SetRow(benchLabel, 0);
                Grid.SetColumn(benchLabel, 1);
                // Fixed text; nothing here binds it to the row's data.
                benchLabel.Text = "BN";
                benchLabel.FontSize = 12d;
                benchLabel.FontAttributes = FontAttributes.Bold;
                benchLabel.TextColor = Color.White;
                benchLabel.HorizontalOptions = LayoutOptions.Center;
                benchLabel.VerticalOptions = LayoutOptions.Center;
                starterSlotsGrid.Children.Add(benchLabel);

                Grid team2Grid = new Grid();
                // No row is set, so this half also sits in row 0, level with the team 1 half.
                Grid.SetColumn(team2Grid, 2);
                team2Grid.VerticalOptions = LayoutOptions.Start;
                team2Grid.HorizontalOptions = LayoutOptions.FillAndExpand;
                team2Grid.RowSpacing = 0d;
                team2Grid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Team2Player.GameStatusColor"));
                team2Grid.Padding = new Thickness(0d, 2d, 0d, 2d);
                team2Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47d) });
                team2Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                team2Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d) });

                Label team2PointsLabel = new Label();
                Grid.SetRow(team2PointsLabel, 0);
                Grid.SetColumn(team2PointsLabel, 0);
                team2PointsLabel.SetBinding(Label.TextProperty, new Binding("Team2Player.FantasyPoints", stringFormat: "{0:F2}"));
                team2PointsLabel.FontSize = 16d;
                team2PointsLabel.FontAttributes = FontAttributes.Bold;
                team2PointsLabel.SetBinding(Label.TextColorProperty, new Binding("Team2Player.GameStatusTextColor"));
                team2PointsLabel.VerticalOptions = LayoutOptions.Center;
                team2PointsLabel.HorizontalOptions = LayoutOptions.Start;
                team2Grid.Children.Add(team2PointsLabel);

                Grid team2NameGrid = new Grid();
                Grid.SetRow(team2NameGrid, 0);
                Grid.SetColumn(team2NameGrid, 1);
                team2NameGrid.RowSpacing = 0d;
                team2NameGrid.ColumnSpacing = 0d;
                team2NameGrid.Margin = new Thickness(0d, -3d, 0d, 0d);
                team2NameGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                team2NameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20d) });
                team2NameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16d) });

                Label team2NameLabel = new Label();
                Grid.SetRow(team2NameLabel, 0);
                Grid.SetColumn(team2NameLabel, 0);
                team2NameLabel.SetBinding(Label.TextProperty, new Binding("Team2Player.FirstInitialAndLastName"));
                team2NameLabel.SetBinding(Label.TextColorProperty, new Binding("Team2Player.GameStatusTextColor"));
                team2NameLabel.SetDynamicResource(VisualElement.StyleProperty, "PlayerCardLink");
                team2NameLabel.FontSize = 13d;
                // End alignment pushes the name toward the headshot on the right. This mirrors
                // team 1, whose name keeps the default start alignment next to its headshot on the
                // left.
                team2NameLabel.HorizontalOptions = LayoutOptions.End;
                team2NameGrid.Children.Add(team2NameLabel);

                Label team2StatusLabel = new Label();
                Grid.SetColumn(team2StatusLabel, 0);
                Grid.SetRow(team2StatusLabel, 1);
                team2StatusLabel.VerticalOptions = LayoutOptions.Start;
                team2StatusLabel.FontSize = 12d;
                team2StatusLabel.SetBinding(Label.TextColorProperty, new Binding("Team2Player.GameStatusTextColor"));
                team2StatusLabel.LineBreakMode = LineBreakMode.TailTruncation;
                team2StatusLabel.HorizontalOptions = LayoutOptions.End;
                // HorizontalOptions places the label at the right of its cell, and
                // HorizontalTextAlignment right-aligns the text inside the label. Both are needed
                // for the status to hug the right edge.
                team2StatusLabel.HorizontalTextAlignment = TextAlignment.End;
                Span team2StatusSpan = new Span();
                team2StatusSpan.SetBinding(Span.TextProperty, new Binding("Team2Player.GameStatusLabel"));
                FormattedString team2StatusText = new FormattedString();
                team2StatusText.Spans.Add(team2StatusSpan);
                team2StatusLabel.FormattedText = team2StatusText;
                team2NameGrid.Children.Add(team2StatusLabel);

                team2Grid.Children.Add(team2NameGrid);

                CachedImage team2Image = new CachedImage();
                Grid.SetRow(team2Image, 0);
                Grid.SetColumn(team2Image, 2);
                team2Image.SetBinding(CachedImage.SourceProperty, new Binding("Team2Player.HeadshotImageUrl"));
                team2Image.SetDynamicResource(VisualElement.StyleProperty, "PlayerImage");
                team2Image.Margin = new Thickness(0d, -3d, 0d, 0d);
                team2Image.BackgroundColor = Color.Transparent;
                team2Image.ErrorPlaceholder = "anonymous.png";
                team2Grid.Children.Add(team2Image);

                starterSlotsGrid.Children.Add(team2Grid);
                // The grid is returned inside a StackLayout, not as a cell, so the caller gets a
                // plain view.
                starterSlotsCell.Children.Add(starterSlotsGrid);
                return starterSlotsCell;
            }
        }
    }
}
#pragma warning restore 1591
