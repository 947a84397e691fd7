/*
 * Holds the typed bindings that connect the draft room page's controls to its view model, one
 * field per bound property or command. The fields are grouped by the part of the page they feed:
 * the filter bar, search panel, player pool list and headers, the message about positions at their
 * maximum, queue, picks, and rosters. Each static binding names only a path, so it resolves
 * against whatever binding context the target element has when applied. The single instance
 * property differs: every read builds a new binding whose source is this page. Item templates can
 * use it to reach the page's binding context.
 */
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Communications;
using CALMEDOR.Controls;
using CALMEDOR.Services;
using CALMEDOR.Services.Interfaces;
using CALMEDOR.ViewModels;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.ListView;
using System.Linq;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    // Player filter bar
    private static readonly BindingBase FilterByRookiesCommandBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.FilterByRookiesCommand);
    /// <summary>
    /// Created once per type and shared by every page instance, like the other static fields, since
    /// a path-only binding carries no page-specific state.
    /// </summary>
    private static readonly BindingBase RookiesOnlyFrameStyleBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.RookiesOnlyFrameStyle);
    private static readonly BindingBase RookiesOnlyLabelStyleBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.RookiesOnlyLabelStyle);

    // Player search panel
    private static readonly BindingBase ShowSearchPanelBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.ShowSearchPanel);
    /// <summary>
    /// Two-way use depends on the target property's default mode, as the binding sets no mode of
    /// its own.
    /// </summary>
    private static readonly BindingBase PlayerSearchTextBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.PlayerSearchText);
    private static readonly BindingBase SearchPlayersCommandBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.SearchPlayersCommand);
    /// <summary>
    /// Separate from the search command so typing and explicit submission can route to different
    /// commands.
    /// </summary>
    private static readonly BindingBase SearchPlayersTextChangedCommandBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.SearchPlayersTextChangedCommand);

    // Page binding context, referenced from item templates
    private BindingBase PageBindingContextBinding =>
        BindingBase.Create(static (ContentPage page) => page.BindingContext, source: this);

    // Player pool list and column headers
    private static readonly BindingBase FilteredPlayerPoolCollectionBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.FilteredPlayerPoolCollection);
    /// <summary>
    /// Numbered because the same view model command is bound from several header controls; each
    /// gets its own field with an identical path.
    /// </summary>
    private static readonly BindingBase SortByColumnCommandBinding1 =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.SortByColumnCommand);
    private static readonly BindingBase SwitchBetweenRankAndADPButtonLabelBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.SwitchBetweenRankAndADPButtonLabel);
    /// <summary>
    /// Same path as the next field; the two are distinct binding objects for two different targets.
    /// </summary>
    private static readonly BindingBase SwitchBetweenRankAndADPColumnCommandBinding1 =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.SwitchBetweenRankAndADPColumnCommand);
    private static readonly BindingBase SwitchBetweenRankAndADPColumnCommandBinding2 =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.SwitchBetweenRankAndADPColumnCommand);
    /// <summary>
    /// Header text comes from the view model so it can follow the rank versus ADP switch driven by
    /// the commands above.
    /// </summary>
    private static readonly BindingBase RankADPColumnHeaderBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.RankADPColumnHeader);
    /// <summary>
    /// Another copy of the sort-command binding for a further column header.
    /// </summary>
    private static readonly BindingBase SortByColumnCommandBinding2 =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.SortByColumnCommand);
    /// <summary>
    /// Third sort-command copy; all three resolve to the same command on the same view model.
    /// </summary>
    private static readonly BindingBase SortByColumnCommandBinding3 =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.SortByColumnCommand);

    // Positions at max message
    private static readonly BindingBase ShowPositionsAtMaxMessageBinding1 =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.ShowPositionsAtMaxMessage);
    /// <summary>
    /// Duplicate of the previous visibility binding, kept as a separate object for a second
    /// element.
    /// </summary>
    private static readonly BindingBase ShowPositionsAtMaxMessageBinding2 =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.ShowPositionsAtMaxMessage);
    /// <summary>
    /// Text shown only when the visibility flag above is true.
    /// </summary>
    private static readonly BindingBase PositionsAtMaxMessageBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.PositionsAtMaxMessage);

    // Draft queue
    private static readonly BindingBase QueueGridIsVisibleBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.QueueGridIsVisible);
    /// <summary>
    /// The view model's collection instance supplies the queue list's items.
    /// </summary>
    private static readonly BindingBase DraftQueueCollectionBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.DraftQueueCollection);
    /// <summary>
    /// Command invoked during drag operations in the queue.
    /// </summary>
    private static readonly BindingBase QueueDraggingCommandBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.QueueDraggingCommand);

    // Picks panel
    private static readonly BindingBase PicksGridIsVisibleBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.PicksGridIsVisible);
    /// <summary>
    /// Colour value read from the view model rather than fixed in the page.
    /// </summary>
    private static readonly BindingBase ThemeColor1Binding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.ThemeColor1);

    /// <summary>
    /// Rosters and draft-history tabs each pair a command with a style binding, so the view model
    /// decides which tab looks selected.
    /// </summary>
    private static readonly BindingBase ShowTeamRostersCommandBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.ShowTeamRostersCommand);
    private static readonly BindingBase RostersButtonStyleBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.RostersButtonStyle);
    private static readonly BindingBase ShowDraftHistoryCommandBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.ShowDraftHistoryCommand);
    private static readonly BindingBase DraftHistoryButtonStyleBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.DraftHistoryButtonStyle);

    /// <summary>
    /// Underline visibility is bound per tab, separate from the button styles.
    /// </summary>
    private static readonly BindingBase RostersUnderlineVisibleBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.RostersUnderlineVisible);
    private static readonly BindingBase DraftHistoryUnderlineVisibleBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.DraftHistoryUnderlineVisible);

    // Rosters panel
    private static readonly BindingBase ShowRostersPanelBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.ShowRostersPanel);
    /// <summary>
    /// Items source for the rosters panel.
    /// </summary>
    private static readonly BindingBase LeagueTeamsCollectionBinding =
        BindingBase.Create(static (DraftRoomPlayerOnePageViewModel vm) => vm.LeagueTeamsCollection);
    /// <summary>
    /// Its source type is Team, not the page view model, so it resolves only on elements whose
    /// binding context is a Team.
    /// </summary>
    private static readonly BindingBase TeamNameBinding =
        BindingBase.Create(static (Team team) => team.TeamName);
}
