/*
 * Builds in code the visual row for one starting lineup slot of the first team, and looks up the
 * named styles that row uses. CreateTeam1StartingSlotView returns a vertical stack with a
 * four-column grid (position, headshot, details, points) above a separator. Every shown value and
 * color comes from a binding on a path under Team1Player, so the row fills in only once its
 * BindingContext has that property. FindStyle searches the page's resources first, then the
 * application's, and throws when neither has the key.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Utils;
using CALMEDOR.Handlers;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Shapes;
using FFImageLoading.Forms;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        public ScoreboardPage()
        {
            // InitializeComponent loads the XAML part of the page, including the page Resources
            // that FindStyle searches, so slot views must be built after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Nothing is bound to a source here; the caller must set a BindingContext exposing
        /// Team1Player on the returned view or an ancestor, and the child elements pick it up.
        /// </summary>
        private View CreateTeam1StartingSlotView()
        {
            var slotLayout = new StackLayout { Spacing = 0 };

            var rowGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 1
            };
            // The whole row's background follows the player's game status, and most texts bind
            // their color to the matching GameStatusTextColor.
            rowGrid.SetBinding(VisualElement.BackgroundColorProperty, "Team1Player.GameStatusColor");
            rowGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            // The position and headshot columns are fixed at 30 and 38, and points at 50; the star
            // column gives the details whatever width is left.
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(38) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

            var positionLabel = new Label
            {
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(positionLabel, 0);
            positionLabel.SetBinding(Label.TextProperty, "Team1Player.Position");
            positionLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            rowGrid.Children.Add(positionLabel);

            // When the bound headshot URL fails to load, CachedImage shows the ErrorPlaceholder
            // image instead.
            var headshotImage = new CachedImage
            {
                Style = FindStyle("PlayerImage"),
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.Transparent,
                ErrorPlaceholder = "anonymous.png"
            };
            Grid.SetColumn(headshotImage, 1);
            headshotImage.SetBinding(CachedImage.SourceProperty, "Team1Player.HeadshotImageUrl");
            rowGrid.Children.Add(headshotImage);

            var detailsGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(detailsGrid, 2);
            // The name and status rows are fixed at 20 and 16, while the Auto middle row grows so
            // that wrapped stats text gets as many lines as it needs.
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

            var nameLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                FontSize = 12,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            Grid.SetColumn(nameLabel, 0);
            Grid.SetRow(nameLabel, 0);
            nameLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            // The name span's size of 14 overrides the label's 12, so the team span, which sets no
            // size, renders smaller next to the name.
            var nameSpan = new Span { FontSize = 14 };
            nameSpan.SetBinding(Span.TextProperty, "Team1Player.FirstInitialAndLastName");
            nameSpan.SetBinding(Span.TextColorProperty, "Team1Player.GameStatusTextColor");
            var teamSpan = new Span();
            teamSpan.SetBinding(Span.TextProperty, "Team1Player.NFLTeamFormattedStringLeadingSpace");
            var nameText = new FormattedString();
            nameText.Spans.Add(nameSpan);
            nameText.Spans.Add(teamSpan);
            nameLabel.FormattedText = nameText;
            detailsGrid.Children.Add(nameLabel);

            var statsLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 12,
                LineBreakMode = LineBreakMode.WordWrap,
                Style = FindStyle("TableDataSmall")
            };
            Grid.SetRow(statsLabel, 1);
            Grid.SetColumn(statsLabel, 0);
            statsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            var statsSpan = new Span();
            statsSpan.SetBinding(Span.TextProperty, "Team1Player.StatsText");
            var statsText = new FormattedString();
            statsText.Spans.Add(statsSpan);
            statsLabel.FormattedText = statsText;
            detailsGrid.Children.Add(statsLabel);

            var gameStatusLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                FontSize = 12,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            Grid.SetColumn(gameStatusLabel, 0);
            Grid.SetRow(gameStatusLabel, 2);
            gameStatusLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            var gameStatusSpan = new Span();
            gameStatusSpan.SetBinding(Span.TextProperty, "Team1Player.GameStatusLabel");
            var gameStatusText = new FormattedString();
            gameStatusText.Spans.Add(gameStatusSpan);
            gameStatusLabel.FormattedText = gameStatusText;
            detailsGrid.Children.Add(gameStatusLabel);

            rowGrid.Children.Add(detailsGrid);

            var pointsLabel = new Label
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetColumn(pointsLabel, 3);
            // The F2 format always shows two decimals, so 12.5 points displays as "12.50".
            pointsLabel.SetBinding(Label.TextProperty, new Binding("Team1Player.FantasyPoints", stringFormat: "{0:F2}"));
            pointsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            rowGrid.Children.Add(pointsLabel);

            slotLayout.Children.Add(rowGrid);

            var separator = new Frame
            {
                Style = FindStyle("TableRowSeparatorDark"),
                Margin = new Thickness(-10, 0, -10, 0)
            };
            Grid.SetColumnSpan(separator, 7);
            slotLayout.Children.Add(separator);

            return slotLayout;
        }

        /// <summary>
        /// Returns the Style stored under key, letting a page-level resource shadow an
        /// application-level one with the same key.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return (Style)value;
            // The null check on Application.Current lets the lookup fall through to the exception
            // below when no application is running.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return (Style)value;
            // A missing key fails loudly here rather than returning null, so a misspelled style
            // key stops slot creation at once.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
