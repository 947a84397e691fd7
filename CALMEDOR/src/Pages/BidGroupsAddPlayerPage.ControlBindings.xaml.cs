/*
 * Wires the add-player page's controls to its view model in code rather than markup, using binding
 * paths resolved against the page's binding context. Each position filter (TE, PK, DF, WL) gets a
 * tap command on several controls, with style bindings that let the view model restyle them. The
 * search and NFL-team sections bind visibility, text and commands, and the player list takes its
 * items from the view model's filtered collection. Each method only attaches bindings and
 * recognizers, so the view model must expose every named property and command for them to work.
 */
namespace CALMEDOR.Pages;

using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Converters;
using CALMEDOR.ViewModels;
using Syncfusion.Maui.ListView;

public partial class BidGroupsAddPlayerPage : ContentPage
{

    #region BINDINGS

    /// <summary>
    /// For each position, the filter button, frame and label all run the same filter command, so a
    /// tap anywhere on the chip works; only the frame and label get style bindings. TE has no
    /// filter button or frame style binding, only the frame and label taps and the label style.
    /// </summary>
    private void ApplyFilterBindings()
    {
        AddTapCommand(TEFrame, nameof(BidGroupsAddPlayerPageViewModel.FilterByTECommand));
        TELabel.SetBinding(VisualElement.StyleProperty, nameof(BidGroupsAddPlayerPageViewModel.TELabelStyle));
        AddTapCommand(TELabel, nameof(BidGroupsAddPlayerPageViewModel.FilterByTECommand));

        AddTapCommand(PKFilterButton, nameof(BidGroupsAddPlayerPageViewModel.FilterByPKCommand));
        PKFrame.SetBinding(VisualElement.StyleProperty, nameof(BidGroupsAddPlayerPageViewModel.PKFrameStyle));
        AddTapCommand(PKFrame, nameof(BidGroupsAddPlayerPageViewModel.FilterByPKCommand));
        PKLabel.SetBinding(VisualElement.StyleProperty, nameof(BidGroupsAddPlayerPageViewModel.PKLabelStyle));
        AddTapCommand(PKLabel, nameof(BidGroupsAddPlayerPageViewModel.FilterByPKCommand));

        AddTapCommand(DFFilterButton, nameof(BidGroupsAddPlayerPageViewModel.FilterByDFCommand));
        DFFrame.SetBinding(VisualElement.StyleProperty, nameof(BidGroupsAddPlayerPageViewModel.DFFrameStyle));
        AddTapCommand(DFFrame, nameof(BidGroupsAddPlayerPageViewModel.FilterByDFCommand));
        DFLabel.SetBinding(VisualElement.StyleProperty, nameof(BidGroupsAddPlayerPageViewModel.DFLabelStyle));
        AddTapCommand(DFLabel, nameof(BidGroupsAddPlayerPageViewModel.FilterByDFCommand));

        AddTapCommand(WLFilterButton, nameof(BidGroupsAddPlayerPageViewModel.FilterByWLCommand));
        WLFrame.SetBinding(VisualElement.StyleProperty, nameof(BidGroupsAddPlayerPageViewModel.WLFrameStyle));
        AddTapCommand(WLFrame, nameof(BidGroupsAddPlayerPageViewModel.FilterByWLCommand));
        WLLabel.SetBinding(VisualElement.StyleProperty, nameof(BidGroupsAddPlayerPageViewModel.WLLabelStyle));
        AddTapCommand(WLLabel, nameof(BidGroupsAddPlayerPageViewModel.FilterByWLCommand));
    }

    private void ApplySearchBindings()
    {
        // The search grid and both search icons run the same command, and each icon has its own
        // style binding so the view model can choose which icon variant is visible.
        SearchGrid.SetBinding(VisualElement.StyleProperty, nameof(BidGroupsAddPlayerPageViewModel.SearchFrameStyle));
        AddTapCommand(SearchGrid, nameof(BidGroupsAddPlayerPageViewModel.FilterBySearchCommand));
        AddTapCommand(SearchIcon, nameof(BidGroupsAddPlayerPageViewModel.FilterBySearchCommand));
        SearchIcon.SetBinding(VisualElement.StyleProperty, nameof(BidGroupsAddPlayerPageViewModel.SearchIconStyle));
        AddTapCommand(SearchIconWhite, nameof(BidGroupsAddPlayerPageViewModel.FilterBySearchCommand));
        SearchIconWhite.SetBinding(VisualElement.StyleProperty, nameof(BidGroupsAddPlayerPageViewModel.SearchIconWhiteStyle));

        SearchPanel.SetBinding(VisualElement.IsVisibleProperty, nameof(BidGroupsAddPlayerPageViewModel.ShowSearchPanel));
        // TwoWay sends typed text back to PlayerSearchText, so the search commands can read the
        // current query from the view model.
        PlayerSearchEntry.SetBinding(Entry.TextProperty, nameof(BidGroupsAddPlayerPageViewModel.PlayerSearchText), BindingMode.TwoWay);
        PlayerSearchEntry.SetBinding(Entry.ReturnCommandProperty, nameof(BidGroupsAddPlayerPageViewModel.SearchPlayersCommand));

        // Fires the text-changed command on every edit, while the return command above fires only
        // when the user submits, so the view model gets both live and confirmed searches.
        var textChangedBehavior = new EventToCommandBehavior { EventName = nameof(Entry.TextChanged) };
        textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(BidGroupsAddPlayerPageViewModel.SearchPlayersTextChangedCommand));
        PlayerSearchEntry.Behaviors.Add(textChangedBehavior);
    }

    private void ApplyNFLTeamBindings()
    {
        AddTapCommand(NFLTeamFilterButton, nameof(BidGroupsAddPlayerPageViewModel.ShowNFLTeamsModalCommand));

        // TargetNullValue supplies the bundled image when a team is selected but its logo URL is
        // null.
        SelectedNFLTeamIcon.SetBinding(Image.SourceProperty, new Binding("SelectedNFLTeamFilter.TeamLogoImageUrl")
        {
            TargetNullValue = "imvmnu_08.PNG"
        });
        // IsNotNullConverter hides the icon and label while no team is selected, so the nested
        // paths above show nothing when SelectedNFLTeamFilter is null.
        SelectedNFLTeamIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(BidGroupsAddPlayerPageViewModel.SelectedNFLTeamFilter))
        {
            Converter = new IsNotNullConverter()
        });

        SelectedNFLTeamLabel.SetBinding(Label.TextProperty, "SelectedNFLTeamFilter.TeamName");
        SelectedNFLTeamLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(BidGroupsAddPlayerPageViewModel.SelectedNFLTeamFilter))
        {
            Converter = new IsNotNullConverter()
        });

        // Tapping the current team's icon or name reopens the team picker, just as the filter
        // button does.
        AddTapCommand(SelectedNFLTeamIcon, nameof(BidGroupsAddPlayerPageViewModel.ShowNFLTeamsModalCommand));
        AddTapCommand(SelectedNFLTeamLabel, nameof(BidGroupsAddPlayerPageViewModel.ShowNFLTeamsModalCommand));
    }

    private void ApplyPlayerListBindings()
    {
        PlayerListView.SetBinding(SfListView.ItemsSourceProperty, nameof(BidGroupsAddPlayerPageViewModel.FilteredPlayerPoolCollection));
    }

    /// <summary>
    /// Each call adds a new recognizer to the view rather than replacing one, so calling it twice
    /// on the same view makes a single tap run the command twice.
    /// </summary>
    private static void AddTapCommand(View view, string commandPath)
    {
        var tapGesture = new TapGestureRecognizer();
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
        view.GestureRecognizers.Add(tapGesture);
    }

    #endregion BINDINGS

}
