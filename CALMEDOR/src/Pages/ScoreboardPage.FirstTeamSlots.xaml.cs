/*
 * Builds the item template for one row of the first team's starting slots. Each row is a
 * five-column grid whose views bind by path to the row's binding context: the slot label comes
 * from ScoreboardStartingSlotViewModel, and every other value is read through its Team1Player
 * property.
 */
namespace CALMEDOR.Pages;

using CommunityToolkit.Maui.Markup;
using CALMEDOR.Communications;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

public partial class ScoreboardPage : ContentPage
{
    #region Starting Slots

    /// <summary>
    /// The factory lambda runs for each row it creates, so every row gets its own view instances.
    /// Because the method is static, it cannot read or change page instance state.
    /// </summary>
    private static DataTemplate CreateTeam1StartingSlotTemplate() => new(() =>
    {
        // Column 0 is a strip whose colour follows the player's game status.
        var statusBar = new BoxView()
            .Bind(BoxView.ColorProperty, "Team1Player.GameStatusColor")
            .Column(0);

        var slotLabel = new Label { VerticalOptions = LayoutOptions.Center }
            .Bind(Label.TextProperty, nameof(ScoreboardStartingSlotViewModel.SlotLabelShortened))
            .Bind(Label.TextColorProperty, "Team1Player.GameStatusTextColor")
            .Column(1);

        var headshot = new Image { VerticalOptions = LayoutOptions.Center }
            .Bind(Image.SourceProperty, "Team1Player.HeadshotImageUrl")
            .Column(2);

        // Name and team are two spans in one label, so the team text is placed directly after the
        // name. This code adds no separator between them.
        var nameSpan = new Span()
            .Bind(Span.TextColorProperty, "Team1Player.GameStatusTextColor")
            .Bind(Span.TextProperty, "Team1Player.FirstInitialAndLastName");

        var teamSpan = new Span()
            .Bind(Span.TextColorProperty, "Team1Player.GameStatusTextColor")
            .Bind(Span.TextProperty, "Team1Player.NFLTeamFormattedStringLeadingSpace");

        var nameLabel = new Label
        {
            FormattedText = new FormattedString { Spans = { nameSpan, teamSpan } }
        };

        var statusSpan = new Span()
            .Bind(Span.TextColorProperty, "Team1Player.GameStatusTextColor")
            .Bind(Span.TextProperty, "Team1Player.GameStatusLabel");

        // The status text colour is bound on the span and again on the label itself.
        var statusLabel = new Label
        {
            FormattedText = new FormattedString { Spans = { statusSpan } }
        }
            .Bind(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

        var playerInfo = new VerticalStackLayout
        {
            VerticalOptions = LayoutOptions.Center,
            Children = { nameLabel, statusLabel }
        }
            .Column(3);

        var pointsLabel = new Label { VerticalOptions = LayoutOptions.Center }
            .Bind(Label.TextProperty, "Team1Player.FantasyPoints")
            .Bind(Label.TextColorProperty, "Team1Player.GameStatusTextColor")
            .Column(4);

        // Only column 3 is Star-sized, so the player info fills whatever width the four Auto
        // columns leave. This keeps the points column at the right edge.
        return new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            },
            Children = { statusBar, slotLabel, headshot, playerInfo, pointsLabel }
        };
    });

    #endregion
}
