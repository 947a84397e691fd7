/*
 * Builds, in code, the item template for one starting slot row of the scoreboard. Team 1's player
 * sits on the left, a narrow dark slot badge in the middle, team 2's player mirrored on the right,
 * and a thin separator row beneath. Each side is a three-row grid whose background and every
 * label's text color are bound to the item's Team1Player or Team2Player, so a player's game status
 * recolors their half of the row. The template's factory lambda runs each time content is created,
 * so every row gets its own view instances. Styles are resolved through FindStyle, which prefers
 * page resources over application resources.
 */
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class ScoreboardPage : ContentPage
    {
        /// <summary>
        /// All binding paths are relative to each item's BindingContext, so the bound item must
        /// expose Team1Player, Team2Player and SlotLabelShortened for the row to fill in.
        /// </summary>
        DataTemplate CreateStartingSlotTemplate()
        {
            return new DataTemplate(() =>
            {
                // The columns are star, fixed 30 and star, so the two player halves split the
                // remaining width equally. Row 0 auto-sizes to the taller side and row 1 is the
                // 1-unit separator. The -3 top margin pulls each row up slightly toward the one
                // above.
                var root = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Margin = new Thickness(0, -3, 0, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = 30 },
                        new ColumnDefinition { Width = GridLength.Star }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = 1 }
                    }
                };

                root.Children.Add(CreateTeam1Side(), 0, 0);

                // The -7 bottom margin lets the badge background extend 7 units below its row-0
                // cell, over the 1-unit separator row.
                var slotBackground = new Frame
                {
                    BackgroundColor = Color.FromHex("#011A3F"),
                    Margin = new Thickness(0, 0, 0, -7)
                };
                root.Children.Add(slotBackground, 1, 0);

                var slotLabel = new Label
                {
                    FontSize = 12,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                slotLabel.SetBinding(Label.TextProperty, "SlotLabelShortened");
                // The label is added after the frame in the same cell, and later children draw on
                // top, so this order keeps the text visible above the dark background.
                root.Children.Add(slotLabel, 1, 0);

                root.Children.Add(CreateTeam2Side(), 2, 0);

                var separator = new Frame
                {
                    Style = FindStyle("TableRowSeparatorDark"),
                    Margin = new Thickness(-10, 0, -10, 0)
                };
                root.Children.Add(separator, 0, 3, 1, 2);

                return root;
            });
        }

        /// <summary>
        /// Lays out the left half. Name and points share the 20-high top row, with points
        /// right-aligned in a 47-wide column so they sit next to the center badge. Stats span both
        /// columns in the auto row, and "score | status" fills the 16-high bottom row.
        /// </summary>
        View CreateTeam1Side()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 47 }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = 20 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 16 }
                }
            };
            // The whole half takes its background from the player's status, and each label binds a
            // matching text color through BindTextColor.
            grid.SetBinding(VisualElement.BackgroundColorProperty, "Team1Player.GameStatusColor");

            var name = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Style = FindStyle("PlayerCardLink"),
                FontSize = 13
            };
            name.SetBinding(Label.TextProperty, "Team1Player.FirstInitialAndLastName");
            BindTextColor(name, "Team1Player");
            grid.Children.Add(name, 0, 0);

            var points = new Label
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 4, 0)
            };
            // The F2 format always shows two decimals, so 12.5 renders as "12.50" and 7 as "7.00".
            points.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints", stringFormat: "{0:F2}");
            BindTextColor(points, "Team1Player");
            grid.Children.Add(points, 1, 0);

            // The stats text is bound on a Span that the label holds through FormattedText, not
            // through Label.Text.
            var statsSpan = new Span();
            statsSpan.SetBinding(Span.TextProperty, "Team1Player.StatsText");
            var stats = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.WordWrap,
                Style = FindStyle("TableDataSmall"),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0, 0, 6, 0),
                FormattedText = new FormattedString { Spans = { statsSpan } }
            };
            BindTextColor(stats, "Team1Player");
            // Columns 0 to 2 in row 1 give the word-wrapped stats the full width of the half, and
            // the auto row grows with the wrapped lines.
            grid.Children.Add(stats, 0, 2, 1, 2);

            var statusRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };

            var matchScore = new Label
            {
                Style = FindStyle("TableDataSmall"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            matchScore.SetBinding(Label.TextProperty, "Team1Player.MatchScoreFormattedString");
            BindTextColor(matchScore, "Team1Player");
            // Children are added score, divider, status, so the row reads "score | status" from
            // left to right.
            statusRow.Children.Add(matchScore);

            var divider = new Label
            {
                Text = " | ",
                Style = FindStyle("TableDataSmall"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            BindTextColor(divider, "Team1Player");
            statusRow.Children.Add(divider);

            var gameStatus = new Label
            {
                Style = FindStyle("TableDataSmall"),
                VerticalOptions = LayoutOptions.Center
            };
            gameStatus.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");
            BindTextColor(gameStatus, "Team1Player");
            statusRow.Children.Add(gameStatus);

            grid.Children.Add(statusRow, 0, 2, 2, 3);

            return grid;
        }

        /// <summary>
        /// Mirrors CreateTeam1Side so both halves face the center badge. The fixed 47 column and
        /// the points move to the left, the name and stats are right-aligned, and the bottom row
        /// reads "status | score".
        /// </summary>
        View CreateTeam2Side()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 47 },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = 20 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 16 }
                }
            };
            grid.SetBinding(VisualElement.BackgroundColorProperty, "Team2Player.GameStatusColor");

            var points = new Label
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(4, 0, 0, 0)
            };
            points.SetBinding(Label.TextProperty, "Team2Player.FantasyPoints", stringFormat: "{0:F2}");
            BindTextColor(points, "Team2Player");
            grid.Children.Add(points, 0, 0);

            var name = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Style = FindStyle("PlayerCardLink"),
                FontSize = 13,
                HorizontalOptions = LayoutOptions.End
            };
            name.SetBinding(Label.TextProperty, "Team2Player.FirstInitialAndLastName");
            BindTextColor(name, "Team2Player");
            // The name goes in column 1, the star column, right-aligned against the outer edge of
            // the row.
            grid.Children.Add(name, 1, 0);

            var statsSpan = new Span();
            statsSpan.SetBinding(Span.TextProperty, "Team2Player.StatsText");
            var stats = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                FontSize = 12,
                LineBreakMode = LineBreakMode.WordWrap,
                Style = FindStyle("TableDataSmall"),
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                FormattedText = new FormattedString { Spans = { statsSpan } }
            };
            BindTextColor(stats, "Team2Player");
            grid.Children.Add(stats, 0, 2, 1, 2);

            // HorizontalOptions End pushes the whole status row against the right edge instead of
            // the badge side.
            var statusRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.End
            };

            // The 4-unit left margin keeps the status text off the divider. Adding status first,
            // then divider, then score produces the mirrored order.
            var gameStatus = new Label
            {
                Style = FindStyle("TableDataSmall"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(4, 0, 0, 0)
            };
            gameStatus.SetBinding(Label.TextProperty, "Team2Player.GameStatusLabel");
            BindTextColor(gameStatus, "Team2Player");
            statusRow.Children.Add(gameStatus);

            var divider = new Label
            {
                Text = " | ",
                Style = FindStyle("TableDataSmall"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            BindTextColor(divider, "Team2Player");
            statusRow.Children.Add(divider);

            var matchScore = new Label
            {
                Style = FindStyle("TableDataSmall"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            matchScore.SetBinding(Label.TextProperty, "Team2Player.MatchScoreFormattedString");
            BindTextColor(matchScore, "Team2Player");
            statusRow.Children.Add(matchScore);

            grid.Children.Add(statusRow, 0, 2, 2, 3);

            return grid;
        }

        /// <summary>
        /// Appends the property name to the player path, so "Team2Player" gives the binding path
        /// "Team2Player.GameStatusTextColor". The method is static because it uses only its
        /// arguments.
        /// </summary>
        static void BindTextColor(Label label, string player)
        {
            label.SetBinding(Label.TextColorProperty, player + ".GameStatusTextColor");
        }

        /// <summary>
        /// Tries the page's own Resources first. If that dictionary is null or lacks the key, it
        /// falls back to the application's resources, whose indexer throws if the key is missing
        /// there as well. The cast throws if the resource found is not a Style.
        /// </summary>
        Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var style))
                return (Style)style;
            return (Style)Application.Current.Resources[key];
        }
    }
}
