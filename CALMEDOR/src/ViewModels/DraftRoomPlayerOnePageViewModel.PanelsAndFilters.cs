/*
 * Drives the draft room's panel switching and player-list filter controls by writing the
 * view-model properties the page binds to: grid visibility flags, menu icons, and resource styles
 * for menu labels, search controls and position filter chips. The panel methods make one grid
 * visible and hide the other four, then mark at most one menu entry active. FilterBySearch opens
 * and closes the search bar, driven by ShowSearchPanel. Each position command sets
 * PlayerPositionFilter to a lowercase key or resets it to "all". It then restyles all seven chips
 * so that at most one looks selected.
 */
using System.Linq.Expressions;
using System.Text.Json.Nodes;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace CALMEDOR.ViewModels;

public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
{
    /// <summary>
    /// Shows the busy grid while every menu entry is drawn inactive, so no tab looks selected
    /// during the wait; it has no RelayCommand attribute, so it is called from code rather than
    /// bound to a button.
    /// </summary>
    private void ShowBusyPanel()
    {
        // The five visibility flags are set together so that exactly one grid is shown; leaving
        // any flag out would let a grid from the previous panel stay on screen.
        BusyGridIsVisible = true;
        PlayersGridIsVisible = false;
        QueueGridIsVisible = false;
        PicksGridIsVisible = false;
        BoardGridIsVisible = false;

        // All four icons switch to their inactive image files, unlike ShowAvailablePlayersPanel,
        // which marks the players icon active.
        PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
        QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
        PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
        BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");

        // Each lookup is cast to Style, so a resource under this key that is not a Style throws
        // InvalidCastException instead of keeping the old style.
        PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
        QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
        PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
        BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

        // Both panel methods set the same value, so PlayerViewMode reads 1 after either one runs.
        PlayerViewMode = 1;
    }

    /// <summary>
    /// The CommunityToolkit source generator turns this method into a
    /// ShowAvailablePlayersPanelCommand property that the page can bind to.
    /// </summary>
    [RelayCommand]
    private void ShowAvailablePlayersPanel()
    {
        // Same five-flag pattern as ShowBusyPanel, with the players grid as the one visible grid.
        BusyGridIsVisible = false;
        PlayersGridIsVisible = true;
        QueueGridIsVisible = false;
        PicksGridIsVisible = false;
        BoardGridIsVisible = false;

        // Only the players entry gets the active icon and, below, the active label style; the
        // other three are reset so a tab selected earlier is cleared.
        PlayersMenuImageSource = ImageSource.FromFile("navicon_players_active.png");
        QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
        PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
        BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");

        PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
        QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
        PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
        BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

        // Kept equal to the value ShowBusyPanel sets, so switching between the busy and players
        // grids does not change PlayerViewMode.
        PlayerViewMode = 1;
    }

    /// <summary>
    /// Toggles the search bar. Starting with ShowSearchPanel false, one call sets height 50,
    /// applies the active frame and white icon, and leaves the flag true. A second call sets height
    /// 0, clears the text, hides the keyboard, refilters and leaves the flag false.
    /// </summary>
    [RelayCommand]
    private void FilterBySearch()
    {
        // The branch tests the state from before the toggle at the end of the method, so the true
        // branch is the closing path.
        if (ShowSearchPanel)
        {
            // A height of 0 collapses the search bar instead of toggling a visibility flag.
            SearchPanelHeight = 0;

            // The frame returns to the plain filter style, and only one of the two search icons
            // keeps VisibleButton, so the normal and white icons swap.
            SearchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            SearchIconStyle = (Style)Application.Current.Resources["VisibleButton"];
            SearchIconWhiteStyle = (Style)Application.Current.Resources["InvisibleButton"];

            // The text is cleared before getFilteredPlayerPool runs, so that refilter sees no
            // search text.
            PlayerSearchText = string.Empty;

            // The string is sent on the default weak-reference messenger, so any recipient
            // registered for string messages gets it.
            WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");

            // Refiltering happens only when the bar closes; opening it leaves the current player
            // list unchanged.
            getFilteredPlayerPool();

        }
        else
        {
            // The bar opens at a fixed height of 50. The frame gets the active style, and the
            // white icon replaces the normal one.
            SearchPanelHeight = 50;

            SearchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            SearchIconStyle = (Style)Application.Current.Resources["InvisibleButton"];
            SearchIconWhiteStyle = (Style)Application.Current.Resources["VisibleButton"];

        }

        // The flip comes after both branches, so each branch must act on the old value; moving it
        // above the if would invert open and close.
        ShowSearchPanel = !ShowSearchPanel;
    }

    /// <summary>
    /// Clears the position filter. In this file it is reached from the toggle-off branch of each
    /// position command, where tapping the chip that is already selected returns to the unfiltered
    /// state.
    /// </summary>
    private void FilterByAllPositions()
    {
        // The position commands compare this property with lowercase literals such as "qb", so
        // "all" is the value that matches none of them.
        PlayerPositionFilter = "all";

        // Each frame gets its own position-specific resource key, and no frame gets
        // DraftRoomPosFilterActive, so no chip looks selected.
        QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
        RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
        WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
        TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
        FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
        KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
        DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

        // All seven labels share one inactive style; only a selected chip's label uses
        // DraftRoomPosFilterPosActive.
        QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

        // The borders are reset the same way, so frame, label and border stay consistent for all
        // seven chips.
        QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];

    }

    /// <summary>
    /// Every position command follows the same pattern: toggle off if this position is already
    /// chosen, otherwise set the filter key and restyle all seven chips with only this one active.
    /// </summary>
    [RelayCommand]
    private void FilterByQB()
    {

        // The comparison is ordinal and case-sensitive; tapping QB while the filter is "qb" resets
        // it to "all" and returns before any QB styling.
        if (PlayerPositionFilter == "qb")
        {
            FilterByAllPositions();
            return;
        }


        // The key is stored in lowercase to match the check above, so a second tap is recognized
        // as a toggle.
        PlayerPositionFilter = "qb";

        // The selected chip uses the shared DraftRoomPosFilterActive frame, while the other six go
        // back to their own position keys, so a chip selected earlier loses its highlight.
        QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
        RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
        WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
        TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
        FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
        KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
        DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

        QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
        RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

        QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
        RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];

    }

    /// <summary>
    /// Same toggle and restyle pattern as FilterByQB, with RB as the active chip.
    /// </summary>
    [RelayCommand]
    private void FilterByRB()
    {

        // A second RB tap while "rb" is set clears the filter through FilterByAllPositions.
        if (PlayerPositionFilter == "rb")
        {
            FilterByAllPositions();
            return;
        }


        PlayerPositionFilter = "rb";

        QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
        // Only the RB frame, label and border get active styles; the six QB, WR, TE, Flex, K and
        // DST chips are rewritten with their inactive styles.
        RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
        WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
        TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
        FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
        KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
        DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

        QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
        WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

        QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
        WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];

    }

    /// <summary>
    /// Same pattern for WR: set "wr" and highlight only that chip, or reset to "all" if "wr" is
    /// already set.
    /// </summary>
    [RelayCommand]
    private void FilterByWR()
    {

        if (PlayerPositionFilter == "wr")
        {
            FilterByAllPositions();
            return;
        }


        PlayerPositionFilter = "wr";

        QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
        RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
        WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
        TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
        FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
        KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
        DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

        QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
        TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

        QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
        TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];

    }

    /// <summary>
    /// Same pattern for TE, with the lowercase key "te" used for both the toggle check and the
    /// stored filter.
    /// </summary>
    [RelayCommand]
    private void FilterByTE()
    {

        if (PlayerPositionFilter == "te")
        {
            FilterByAllPositions();
            return;
        }


        PlayerPositionFilter = "te";

        QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
        RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
        WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
        // The TE frame takes the shared active style; every other frame, including Flex, K and
        // DST, keeps its own position key.
        TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
        FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
        KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
        DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

        QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
        FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

        QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
        FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];

    }

    /// <summary>
    /// Same pattern for the Flex chip, keyed by "flex".
    /// </summary>
    [RelayCommand]
    private void FilterByFlex()
    {

        // Tapping Flex again while "flex" is set returns to "all" and skips the styling below.
        if (PlayerPositionFilter == "flex")
        {
            FilterByAllPositions();
            return;
        }


        PlayerPositionFilter = "flex";

        QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
        RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
        WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
        TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
        // Only the Flex chip's frame, label and border get active styles; the other six are
        // written back to inactive styles, so just one chip is highlighted.
        FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
        KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
        DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

        QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
        KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
        DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

        QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
        KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];

    }

}
