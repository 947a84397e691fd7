/*
 * Builds in code the requested-players section of the page: a PK/DF/search filter row, a search
 * panel, four sort headers, the free-agent list and the user's leagues grouped by league type.
 * Each control's style, text, items, visibility or command comes from a binding by property name
 * against the page's BindingContext, so the section follows view-model changes without holding
 * state of its own. Taps reach the view model through CreateTap, which binds a recognizer's
 * Command by path. The five children of the returned stack appear on screen in the order they are
 * listed.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Syncfusion.Maui.ListView;

namespace CALMEDOR.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
    /// <summary>
    /// Uses an "as" cast, so this is null while BindingContext is unset or holds another type.
    /// </summary>
    private GlobalBidGroupAddRequestedPlayersPageViewModel ViewModel =>
        BindingContext as GlobalBidGroupAddRequestedPlayersPageViewModel;

    private View CreateRequestedPlayersSection()
    {
        var pkLabel = new Label { Text = "PK" };
        // The label and its frame each get their own recognizer bound to FilterByPKCommand, so a
        // tap on either the text or the frame around it runs the same command.
        pkLabel.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.FilterByPKCommand)));
        // The style is bound rather than set, so when PKLabelStyle changes on the view model, the
        // label's look changes too.
        pkLabel.SetBinding(StyleProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.PKLabelStyle));
        var pkFrame = new Frame { Content = pkLabel };
        pkFrame.SetBinding(StyleProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.PKFrameStyle));
        pkFrame.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.FilterByPKCommand)));

        var dfLabel = new Label { Text = "DF" };
        dfLabel.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.FilterByDFCommand)));
        dfLabel.SetBinding(StyleProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.DFLabelStyle));
        var dfFrame = new Frame { Content = dfLabel };
        dfFrame.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.FilterByDFCommand)));
        dfFrame.SetBinding(StyleProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.DFFrameStyle));

        var searchIcon = new Image();
        searchIcon.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.FilterBySearchCommand)));
        searchIcon.SetBinding(StyleProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.SearchIconStyle));
        var searchIconWhite = new Image();
        searchIconWhite.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.FilterBySearchCommand)));
        searchIconWhite.SetBinding(StyleProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.SearchIconWhiteStyle));
        // Both images sit in the same Grid cell and overlap; their bound styles set how each one
        // looks.
        var searchFrame = new Frame { Content = new Grid { searchIcon, searchIconWhite } };
        searchFrame.SetBinding(StyleProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.SearchFrameStyle));
        searchFrame.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.FilterBySearchCommand)));

        var filterRow = new HorizontalStackLayout { pkFrame, dfFrame, searchFrame };

        var searchEntry = new Entry();
        // Entry.Text binds two-way by default, so PlayerSearchText follows each keystroke.
        searchEntry.SetBinding(Entry.TextProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.PlayerSearchText));
        // Pressing return runs SearchPlayersCommand, while the behavior below runs
        // SearchPlayersTextChangedCommand on every text change.
        searchEntry.SetBinding(Entry.ReturnCommandProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.SearchPlayersCommand));
        var textChangedBehavior = new EventToCommandBehavior { EventName = nameof(Entry.TextChanged) };
        textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.SearchPlayersTextChangedCommand));
        searchEntry.Behaviors.Add(textChangedBehavior);

        var teamLogo = new Image();
        // The dotted path reads a property of the selected team; while SelectedNFLTeamFilter is
        // null, the path cannot resolve and the image and label show their default values.
        teamLogo.SetBinding(Image.SourceProperty, $"{nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.SelectedNFLTeamFilter)}.{nameof(NFLTeam.TeamLogoImageUrl)}");
        var teamName = new Label();
        teamName.SetBinding(Label.TextProperty, $"{nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.SelectedNFLTeamFilter)}.{nameof(NFLTeam.TeamName)}");
        teamName.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.ShowNFLTeamsModalCommand)));
        teamLogo.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.ShowNFLTeamsModalCommand)));
        var teamFilter = new Frame { Content = new HorizontalStackLayout { teamLogo, teamName } };
        teamFilter.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.ShowNFLTeamsModalCommand)));

        var searchPanel = new VerticalStackLayout { searchEntry, teamFilter };
        searchPanel.SetBinding(IsVisibleProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.ShowSearchPanel));

        var sortHeader = new HorizontalStackLayout();
        // All four headers bind SortByColumnCommand and pass their column's sort code as the
        // CommandParameter, so the command can tell from the tap which column was chosen.
        var sortColumns = new[] { "ytdfp", "avgfp", "percentageowned", "availableinleagues" };
        // The loop runs to 4 to match the length of sortColumns.
        for (int i = 0; i < 4; i++)
        {
            var columnHeader = new Label();
            // Each header needs its own recognizer because a recognizer holds only one
            // CommandParameter.
            var columnTap = CreateTap(nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.SortByColumnCommand));
            columnTap.CommandParameter = sortColumns[i];
            columnHeader.GestureRecognizers.Add(columnTap);
            sortHeader.Add(columnHeader);
        }

        var playersList = new SfListView { ItemTemplate = CreateFreeAgentTemplate() };
        playersList.SetBinding(SfListView.ItemsSourceProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.FilteredFreeAgentPool));
        // The list's height is bound to PlayersListViewHeight, so the view model sets how tall the
        // list is inside the vertical stack.
        playersList.SetBinding(HeightRequestProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.PlayersListViewHeight));

        var stepLabel = new Label();
        // One block per league type group: its name over its teams.
        var leaguesList = new VerticalStackLayout();
        leaguesList.SetBinding(BindableLayout.ItemsSourceProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.UsersTeamsAndAvailabilityMap));
        // The factory runs once per group item, and bindings inside it resolve against that
        // CreateGlobalBidGroupVM_LeagueTypeGroup, not against the page view model.
        BindableLayout.SetItemTemplate(leaguesList, new DataTemplate(() =>
        {
            var groupName = new Label();
            groupName.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_LeagueTypeGroup.CALMEDORLeagueTypeGroupName));
            var teams = new CollectionView { ItemTemplate = CreateUsersTeamTemplate() };
            teams.SetBinding(ItemsView.ItemsSourceProperty, nameof(CreateGlobalBidGroupVM_LeagueTypeGroup.UsersTeams));
            return new VerticalStackLayout { groupName, teams };
        }));
        var leaguesSection = new VerticalStackLayout { stepLabel, leaguesList };
        // ShowYourLeagues shows or hides the step label and the leagues list together.
        leaguesSection.SetBinding(IsVisibleProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.ShowYourLeagues));
        // Binding after construction works because bindings are applied whenever a BindingContext
        // is present.
        stepLabel.SetBinding(Label.TextProperty, nameof(GlobalBidGroupAddRequestedPlayersPageViewModel.StepNumber));

        return new VerticalStackLayout { filterRow, searchPanel, sortHeader, playersList, leaguesSection };
    }

    /// <summary>
    /// The binding has no explicit source, so it resolves against the BindingContext that the
    /// recognizer inherits from the view it is attached to.
    /// </summary>
    private static TapGestureRecognizer CreateTap(string commandPath)
    {
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
        return tap;
    }
}
