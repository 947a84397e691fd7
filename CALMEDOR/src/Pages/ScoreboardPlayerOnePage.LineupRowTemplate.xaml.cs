/*
 * Builds in code the visual tree for one lineup row: a fixed-height grid with position, headshot,
 * name-and-status and points columns, followed by a separator line. Every displayed value is bound
 * through the "Team1Player" path, so the row's binding context must expose a Team1Player property.
 * The grid background and every text color follow that player's game-status colors, so one status
 * change restyles the whole row.
 */
using FFImageLoading.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages;

public partial class ScoreboardPlayerOnePage : ContentPage {
    private sealed partial class LineupRowTemplate {
        /// <summary>
        /// Creates a fresh set of controls on each call, so no two rows share controls.
        /// </summary>
        internal object LoadDataTemplate() {
            var rowGrid = new Grid {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                RowSpacing = 1
            };
            // Binding the background on the outer grid tints all four columns together.
            rowGrid.SetBinding(VisualElement.BackgroundColorProperty, "Team1Player.GameStatusColor");
            // A single 38-unit row; the columns are 30, 38, star and 50, so the name column takes
            // whatever width is left: on a 400-wide row it gets 400 - 118 = 282.
            rowGrid.RowDefinitions.Add(new RowDefinition(new GridLength(38)));
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(30)));
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(38)));
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(50)));

            var positionLabel = new Label();
            Grid.SetColumn(positionLabel, 0);
            positionLabel.SetBinding(Label.TextProperty, "Team1Player.Position");
            positionLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            positionLabel.FontSize = 14;
            positionLabel.FontAttributes = FontAttributes.Bold;
            positionLabel.VerticalOptions = LayoutOptions.Center;
            positionLabel.HorizontalTextAlignment = TextAlignment.Center;
            rowGrid.Children.Add(positionLabel);

            var headshotImage = new CachedImage();
            Grid.SetColumn(headshotImage, 1);
            headshotImage.SetBinding(CachedImage.SourceProperty, "Team1Player.HeadshotImageUrl");
            // A dynamic resource, so replacing the "PlayerImage" resource at runtime restyles the
            // image.
            headshotImage.SetDynamicResource(VisualElement.StyleProperty, "PlayerImage");
            // The negative top margin lifts the headshot 3 units within its 38-unit cell.
            headshotImage.Margin = new Thickness(0, -3, 0, 0);
            headshotImage.BackgroundColor = Colors.Transparent;
            // Shown when the bound headshot URL fails to load; the file name goes through the
            // FFImageLoading converter to become an image source.
            headshotImage.SetValue(CachedImage.ErrorPlaceholderProperty, new FFImageLoading.Maui.ImageSourceConverter().ConvertFromInvariantString("anonymous_player.png"));
            rowGrid.Children.Add(headshotImage);

            var nameGrid = new Grid();
            Grid.SetRow(nameGrid, 0);
            Grid.SetColumn(nameGrid, 2);
            nameGrid.RowSpacing = 0;
            nameGrid.ColumnSpacing = 0;
            nameGrid.Margin = new Thickness(5, 0, 0, 0);
            nameGrid.HorizontalOptions = LayoutOptions.Fill;
            nameGrid.VerticalOptions = LayoutOptions.Center;
            // The two inner rows total 36 units, which fits inside the outer 38-unit row, where
            // the nested grid is centered vertically.
            nameGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
            nameGrid.RowDefinitions.Add(new RowDefinition(new GridLength(16)));

            var nameLabel = new Label();
            Grid.SetColumn(nameLabel, 0);
            Grid.SetRow(nameLabel, 0);
            nameLabel.VerticalOptions = LayoutOptions.Start;
            nameLabel.FontSize = 12;
            nameLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
            var nameSpan = new Span();
            nameSpan.SetBinding(Span.TextProperty, "Team1Player.FirstInitialAndLastName");
            // The 14-point size on this span overrides the label's 12, while the team span sets no
            // size or color of its own.
            nameSpan.FontSize = 14;
            nameSpan.SetBinding(Span.TextColorProperty, "Team1Player.GameStatusTextColor");
            var teamSpan = new Span();
            teamSpan.SetBinding(Span.TextProperty, "Team1Player.NFLTeamFormattedStringLeadingSpace");
            var nameText = new FormattedString();
            nameText.Spans.Add(nameSpan);
            nameText.Spans.Add(teamSpan);
            nameLabel.FormattedText = nameText;
            nameGrid.Children.Add(nameLabel);

            var statusLabel = new Label();
            Grid.SetColumn(statusLabel, 0);
            Grid.SetRow(statusLabel, 1);
            statusLabel.VerticalOptions = LayoutOptions.Start;
            statusLabel.FontSize = 12;
            statusLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            // Tail truncation keeps long status text on one line inside the 16-unit row.
            statusLabel.LineBreakMode = LineBreakMode.TailTruncation;
            var statusSpan = new Span();
            statusSpan.SetBinding(Span.TextProperty, "Team1Player.GameStatusLabel");
            var statusText = new FormattedString();
            statusText.Spans.Add(statusSpan);
            statusLabel.FormattedText = statusText;
            nameGrid.Children.Add(statusLabel);

            rowGrid.Children.Add(nameGrid);

            var pointsLabel = new Label();
            Grid.SetRow(pointsLabel, 0);
            Grid.SetColumn(pointsLabel, 3);
            // The F2 format always shows two decimals: 12.5 points displays as "12.50".
            pointsLabel.SetBinding(Label.TextProperty, new Binding("Team1Player.FantasyPoints", stringFormat: "{0:F2}"));
            pointsLabel.FontSize = 16;
            pointsLabel.FontAttributes = FontAttributes.Bold;
            pointsLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
            pointsLabel.VerticalOptions = LayoutOptions.Center;
            pointsLabel.HorizontalOptions = LayoutOptions.End;
            pointsLabel.Margin = new Thickness(0, 0, 5, 0);
            rowGrid.Children.Add(pointsLabel);

            // Spacing 0 keeps the separator flush against the row grid.
            var stackLayout = new StackLayout { Spacing = 0 };
            stackLayout.Children.Add(rowGrid);

            var separator = new Border();
            Grid.SetRow(separator, 3);
            Grid.SetColumnSpan(separator, 7);
            // Styled from a dynamic resource, so theme changes apply without rebuilding the row.
            separator.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparatorDark");
            // The negative horizontal margins stretch the separator 10 units past each side of the
            // stack.
            separator.Margin = new Thickness(-10, 0, -10, 0);
            stackLayout.Children.Add(separator);

            return stackLayout;
        }
    }
}
