/*
 * Builds in code a popup with a close button, the team and league names, and a list of player
 * rows, all bound through the view model's RosterVM property. AppearingCommand runs when the popup
 * appears. Each row shows a player's starting slot, name, NFL team and fantasy points.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Behaviors;
using Mopups.Pages;

namespace CALMEDOR.Pages;

/// <summary>
/// A team's roster for the week, opened from the standings and the leaderboard.
/// </summary>
public class TeamRosterPopup : PopupPage
{
    public TeamRosterPopup(TeamRosterPopupViewModel teamRosterPopupViewModel)
    {
        BindingContext = teamRosterPopupViewModel;

        var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(TeamRosterPopupViewModel.AppearingCommand));
        Behaviors.Add(appearingBehavior);

        var closeButton = new Button { Text = "Close", HorizontalOptions = LayoutOptions.End };
        closeButton.SetBinding(Button.CommandProperty, nameof(TeamRosterPopupViewModel.CloseCommand));

        var teamNameLabel = new Label { FontSize = 18, FontAttributes = FontAttributes.Bold };
        // A null RosterVM leaves these labels and the player list empty rather than failing.
        teamNameLabel.SetBinding(Label.TextProperty, "RosterVM.TeamName");

        var leagueNameLabel = new Label { FontSize = 13 };
        leagueNameLabel.SetBinding(Label.TextProperty, "RosterVM.LeagueName");

        var players = new CollectionView
        {
            ItemTemplate = new DataTemplate(() =>
            {
                var slot = new Label { WidthRequest = 40 };
                slot.SetBinding(Label.TextProperty, nameof(TeamRosterPopupPlayerVM.StartingSlot));
                var name = new Label();
                name.SetBinding(Label.TextProperty, nameof(TeamRosterPopupPlayerVM.FirstInitialAndLastName));
                var team = new Label();
                team.SetBinding(Label.TextProperty, nameof(TeamRosterPopupPlayerVM.NFLTeam));
                var points = new Label { HorizontalOptions = LayoutOptions.End };
                points.SetBinding(Label.TextProperty, nameof(TeamRosterPopupPlayerVM.FantasyPoints));
                return new HorizontalStackLayout { Spacing = 6, Children = { slot, name, team, points } };
            })
        };
        players.SetBinding(ItemsView.ItemsSourceProperty, "RosterVM.Players");

        // Four rows: three sized to their content, with the list taking the remaining space. The
        // close button stays in row 0 because it is never given a row.
        Content = new Grid
        {
            Padding = 10,
            RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star) },
            Children = { closeButton, teamNameLabel, leagueNameLabel, players }
        };
        // Rows are assigned after the children are added; without these calls every child would
        // stack in row 0.
        Grid.SetRow(teamNameLabel, 1);
        Grid.SetRow(leagueNameLabel, 2);
        Grid.SetRow(players, 3);
    }
}
