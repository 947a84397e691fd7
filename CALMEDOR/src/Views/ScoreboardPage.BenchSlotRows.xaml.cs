/*
 * Builds in code the row layout for a list of bench slots, where one player from each team sits
 * side by side and every value comes from bindings to the row's Team1Player and Team2Player
 * properties. CreateBenchSlotView puts together a three-column row: the team 1 block from
 * CreateTeam1Grid, a "BN" marker, the team 2 block from CreateTeam2Grid, and a full-width
 * separator. Both team blocks start from CreatePlayerGrid and use CreateSmallLabel for their
 * status line, and the team 2 block mirrors team 1 so that each name sits at its own outer edge.
 * Styles come from GetStyle, which checks the page's resources first and then the application's.
 * The constructor also hides the bottom ad banner when ads are turned off.
 */
using CALMEDOR.Shared.Models;
using System;
using System.Collections.Generic;

using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Syncfusion.ListView.XForms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        public ScoreboardStartingSlotViewModel ScoreboardStartingSlotSelected { get; private set; }

        private List<ScoreboardStartingSlotViewModel> Starters { get; set; }
        private List<ScoreboardStartingSlotViewModel> BenchPlayers { get; set; }

        public ScoreboardPage()
        {
            // This must run before BottomBanner is used, because the XAML-named field is only
            // assigned inside InitializeComponent.
            InitializeComponent();

            bool enableAds = AdServices.EnableAds;

            // The banner is only ever hidden here, so when ads are enabled it keeps the visibility
            // set in XAML.
            if (!enableAds)
            {
                BottomBanner.IsVisible = false;
            }
        }

        // Row of the bench list: team 1 player, "BN" marker, team 2 player, separator.
        private View CreateBenchSlotView()
        {
            // The -3 top margin pulls each row slightly up into the one above it. With
            // star/30/star columns, a row 330 wide gives 150 to each team and 30 to the marker.
            // The second row, 1 unit high, holds the separator.
            var root = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(0, -3, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

            // No row is set, so the team grid takes the default row 0.
            var team1Grid = CreateTeam1Grid();
            Grid.SetColumn(team1Grid, 0);
            root.Children.Add(team1Grid);

            // The -7 bottom margin lets the marker background reach 7 units below the bottom of
            // row 0. The frame is added before the label so the label is drawn on top of it.
            var markerFrame = new Frame
            {
                BackgroundColor = Color.FromHex("#011A3F"),
                Margin = new Thickness(0, 0, 0, -7)
            };
            Grid.SetRow(markerFrame, 0);
            Grid.SetColumn(markerFrame, 1);
            root.Children.Add(markerFrame);

            var markerLabel = new Label
            {
                Text = "BN",
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(markerLabel, 0);
            Grid.SetColumn(markerLabel, 1);
            root.Children.Add(markerLabel);

            var team2Grid = CreateTeam2Grid();
            Grid.SetColumn(team2Grid, 2);
            root.Children.Add(team2Grid);

            // The separator spans all three columns, and its -10 side margins stretch it 10 units
            // past each edge of the row.
            var separator = new Frame
            {
                Style = GetStyle("TableRowSeparatorDark"),
                Margin = new Thickness(-10, 0, -10, 0)
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumnSpan(separator, 3);
            root.Children.Add(separator);

            return root;
        }

        /// <summary>
        /// Team 1 layout: the name fills the star column on the left, points sit in the 47-wide
        /// column on the right, and the stats and status rows span both columns.
        /// </summary>
        private Grid CreateTeam1Grid()
        {
            var grid = CreatePlayerGrid("Team1Player");
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });

            var nameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Style = GetStyle("PlayerCardLink"),
                FontSize = 13
            };
            // Each path is resolved against the BindingContext the list gives each row, so every
            // row item must expose Team1Player with these property names.
            nameLabel.SetBinding(Label.TextProperty, "Team1Player.FirstInitialAndLastName");
            nameLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            grid.Children.Add(nameLabel);

            var pointsLabel = new Label
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 4, 0)
            };
            // The F2 format shows two decimals, so 12.5 is displayed as "12.50".
            pointsLabel.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints", stringFormat: "{0:F2}");
            pointsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            Grid.SetRow(pointsLabel, 0);
            Grid.SetColumn(pointsLabel, 1);
            grid.Children.Add(pointsLabel);

            var statsSpan = new Span();
            statsSpan.SetBinding(Span.TextProperty, "Team1Player.StatsText");
            // The stats row has Auto height, so word-wrapped stats make the row taller, unlike the
            // fixed 20 and 16 rows around it.
            var statsLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.WordWrap,
                Style = GetStyle("TableDataSmall"),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0, 0, 6, 0),
                FormattedText = new FormattedString { Spans = { statsSpan } }
            };
            statsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            Grid.SetRow(statsLabel, 1);
            Grid.SetColumn(statsLabel, 0);
            Grid.SetColumnSpan(statsLabel, 2);
            grid.Children.Add(statsLabel);

            // The status line goes in row 2, which CreatePlayerGrid fixes at 16 high.
            var statusStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            Grid.SetRow(statusStack, 2);
            Grid.SetColumn(statusStack, 0);
            Grid.SetColumnSpan(statusStack, 2);

            var scoreLabel = CreateSmallLabel("Team1Player", LayoutOptions.Start);
            scoreLabel.SetBinding(Label.TextProperty, "Team1Player.MatchScoreFormattedString");
            statusStack.Children.Add(scoreLabel);

            var dividerLabel = CreateSmallLabel("Team1Player", LayoutOptions.Start);
            // The divider is plain text and not bound, but it still takes the bound status text
            // color.
            dividerLabel.Text = " | ";
            statusStack.Children.Add(dividerLabel);

            var statusLabel = CreateSmallLabel("Team1Player", LayoutOptions.End);
            statusLabel.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");
            statusLabel.Margin = new Thickness(0, 0, 4, 0);
            statusStack.Children.Add(statusLabel);

            grid.Children.Add(statusStack);

            return grid;
        }

        /// <summary>
        /// This mirrors CreateTeam1Grid: the 47-wide points column comes first and the name is
        /// pushed to the right edge.
        /// </summary>
        private Grid CreateTeam2Grid()
        {
            var grid = CreatePlayerGrid("Team2Player");
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var pointsLabel = new Label
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(4, 0, 0, 0)
            };
            pointsLabel.SetBinding(Label.TextProperty, "Team2Player.FantasyPoints", stringFormat: "{0:F2}");
            pointsLabel.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
            Grid.SetRow(pointsLabel, 0);
            Grid.SetColumn(pointsLabel, 0);
            grid.Children.Add(pointsLabel);

            var nameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Style = GetStyle("PlayerCardLink"),
                FontSize = 13,
                HorizontalOptions = LayoutOptions.End
            };
            nameLabel.SetBinding(Label.TextProperty, "Team2Player.FirstInitialAndLastName");
            nameLabel.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 1);
            grid.Children.Add(nameLabel);

            var statsSpan = new Span();
            statsSpan.SetBinding(Span.TextProperty, "Team2Player.StatsText");
            // FontSize is set directly here, and a value set locally overrides any FontSize that
            // the TableDataSmall style sets. Team 1 has no such override.
            var statsLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                FontSize = 12,
                LineBreakMode = LineBreakMode.WordWrap,
                Style = GetStyle("TableDataSmall"),
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                FormattedText = new FormattedString { Spans = { statsSpan } }
            };
            statsLabel.SetBinding(Label.TextColorProperty, "Team2Player.GameStatusTextColor");
            Grid.SetRow(statsLabel, 1);
            Grid.SetColumn(statsLabel, 0);
            Grid.SetColumnSpan(statsLabel, 2);
            grid.Children.Add(statsLabel);

            // The stack is end-aligned and its labels go in reverse order (status, divider,
            // score), so the score sits at the outer right edge, matching team 1, where the score
            // is at the outer left edge.
            var statusStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(statusStack, 2);
            Grid.SetColumn(statusStack, 0);
            Grid.SetColumnSpan(statusStack, 2);

            var statusLabel = CreateSmallLabel("Team2Player", LayoutOptions.End);
            statusLabel.SetBinding(Label.TextProperty, "Team2Player.GameStatusLabel");
            statusLabel.Margin = new Thickness(4, 0, 0, 0);
            statusStack.Children.Add(statusLabel);

            var dividerLabel = CreateSmallLabel("Team2Player", LayoutOptions.End);
            dividerLabel.Text = " | ";
            statusStack.Children.Add(dividerLabel);

            var scoreLabel = CreateSmallLabel("Team2Player", LayoutOptions.End);
            scoreLabel.SetBinding(Label.TextProperty, "Team2Player.MatchScoreFormattedString");
            statusStack.Children.Add(scoreLabel);

            grid.Children.Add(statusStack);

            return grid;
        }

        /// <summary>
        /// player is the name of the binding property, so "Team1Player" binds the background to
        /// "Team1Player.GameStatusColor". Only the rows (20, Auto, 16) are defined here. Callers
        /// add the columns because the two teams order them differently.
        /// </summary>
        private Grid CreatePlayerGrid(string player)
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            grid.SetBinding(VisualElement.BackgroundColorProperty, player + ".GameStatusColor");
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
            return grid;
        }

        /// <summary>
        /// Shared by both status lines: the small table style, vertical centering, and the player's
        /// status text color. Callers set the text and any margin.
        /// </summary>
        private Label CreateSmallLabel(string player, LayoutOptions horizontalOptions)
        {
            var label = new Label
            {
                Style = GetStyle("TableDataSmall"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = horizontalOptions
            };
            label.SetBinding(Label.TextColorProperty, player + ".GameStatusTextColor");
            return label;
        }

        /// <summary>
        /// A key defined on the page overrides the same key in application resources. The casts
        /// assume the value is a Style, so any other type throws InvalidCastException.
        /// </summary>
        private Style GetStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (Style)value;
            }

            return (Style)Application.Current.Resources[key];
        }
    }
}
