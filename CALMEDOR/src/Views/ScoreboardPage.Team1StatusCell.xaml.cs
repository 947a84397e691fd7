/*
 * Builds a fresh view tree for one team-1 player row on each call: a four-column grid above a
 * separator frame, stacked with no spacing. Each shown value is bound by path under Team1Player on
 * the row's binding context, so the controls take their data from whatever item the row is given.
 * Named styles come from FindResource, which checks the entries of parentValues before falling
 * back to the application's resources.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class ScoreboardPage : ContentPage
    {
        private sealed partial class Team1PlayerRowTemplate
        {
            /// <summary>
            /// Returns a new StackLayout each time it is called, so rows built from it share no
            /// controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Zero spacing keeps the separator frame flush against the grid row above it.
                StackLayout stackLayout = new StackLayout
                {
                    Spacing = 0.0
                };

                Grid grid2 = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 1.0
                };
                // The whole row's background follows the player's game status colour, and most
                // labels below bind their text colour to the matching status text colour so they
                // stay readable on it.
                grid2.SetBinding(VisualElement.BackgroundColorProperty, "Team1Player.GameStatusColor");
                // Fixed column widths take 30 + 38 + 50 = 118 units; the star column gets the
                // rest, e.g. a 360-wide row with the default 6-unit column spacing (three gaps, 18
                // units) leaves 360 − 118 − 18 = 224 for the name block.
                grid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(38) });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

                Label label = new Label
                {
                    FontSize = 14.0,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(label, 0);
                label.SetBinding(Label.TextProperty, "Team1Player.Position");
                label.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                grid2.Children.Add(label);

                CachedImage cachedImage = new CachedImage();
                Grid.SetColumn(cachedImage, 1);
                cachedImage.SetBinding(CachedImage.SourceProperty, "Team1Player.HeadshotImageUrl");
                cachedImage.Style = (Style)FindResource("PlayerImage");
                // A small negative top margin lifts the headshot within its 38-unit cell.
                cachedImage.Margin = new Thickness(0.0, -3.0, 0.0, 0.0);
                cachedImage.BackgroundColor = Color.Transparent;
                // Shown in place of the headshot when the bound image URL fails to load.
                cachedImage.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
                grid2.Children.Add(cachedImage);

                // The nested grid stacks name and status lines as 20 + 16 = 36 units, which fits
                // inside the outer 38-unit row and is centred vertically in it.
                Grid grid = new Grid
                {
                    RowSpacing = 0.0,
                    ColumnSpacing = 0.0,
                    Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(grid, 0);
                Grid.SetColumn(grid, 2);
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                Label label2 = new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    FontSize = 12.0,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                Grid.SetColumn(label2, 0);
                Grid.SetRow(label2, 0);
                label2.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                FormattedString formattedString = new FormattedString();
                Span span = new Span
                {
                    FontSize = 14.0
                };
                // The name span is 14 and the team span inherits the label's 12, so the team text
                // reads smaller after the name.
                span.SetBinding(Span.TextProperty, "Team1Player.FirstInitialAndLastName");
                span.SetBinding(Span.TextColorProperty, "Team1Player.GameStatusTextColor");
                formattedString.Spans.Add(span);
                Span span2 = new Span();
                span2.SetBinding(Span.TextProperty, "Team1Player.NFLTeamFormattedStringLeadingSpace");
                formattedString.Spans.Add(span2);
                label2.FormattedText = formattedString;
                grid.Children.Add(label2);

                Label label3 = new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    FontSize = 12.0,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                Grid.SetColumn(label3, 0);
                Grid.SetRow(label3, 1);
                label3.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                FormattedString formattedString2 = new FormattedString();
                Span span3 = new Span();
                span3.SetBinding(Span.TextProperty, "Team1Player.GameStatusLabel");
                formattedString2.Spans.Add(span3);
                label3.FormattedText = formattedString2;
                grid.Children.Add(label3);

                grid2.Children.Add(grid);

                Label label4 = new Label
                {
                    FontSize = 16.0,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    Margin = new Thickness(0.0, 0.0, 5.0, 0.0)
                };
                Grid.SetRow(label4, 0);
                Grid.SetColumn(label4, 3);
                // The F2 format always shows two decimals, e.g. 7.5 is displayed as "7.50".
                label4.SetBinding(Label.TextProperty, new Binding("Team1Player.FantasyPoints", stringFormat: "{0:F2}"));
                label4.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                grid2.Children.Add(label4);

                stackLayout.Children.Add(grid2);

                Frame frame = new Frame();
                Grid.SetRow(frame, 3);
                Grid.SetColumnSpan(frame, 7);
                frame.Style = (Style)FindResource("TableRowSeparatorDark");
                // Negative side margins widen the separator 10 units past each edge of the stack.
                frame.Margin = new Thickness(-10.0, 0.0, -10.0, 0.0);
                stackLayout.Children.Add(frame);

                return stackLayout;
            }

            /// <summary>
            /// Looks up a style or other resource by key for controls built in code, where XAML
            /// resource lookup is not applied.
            /// </summary>
            private object FindResource(string key)
            {
                // Entries are tried in order, so an earlier element's dictionary wins over later
                // ones holding the same key; entries that are not VisualElements are skipped.
                foreach (object parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out object value))
                    {
                        return value;
                    }
                }
                // Reached only when no element in parentValues has the key, making the
                // application-wide dictionary the final source.
                return Application.Current.Resources[key];
            }
        }
    }
}
