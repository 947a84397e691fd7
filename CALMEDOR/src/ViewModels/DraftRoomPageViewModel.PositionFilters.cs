/*
 * Applies the position, rookie and text-search filters for the draft room player list, and holds
 * the roster-limit checks used alongside them. Each position command toggles. Pressing the active
 * position again hands off to FilterByAllPositions. Otherwise it stores a position code in
 * PlayerPositionFilter, whose setter re-runs getFilteredPlayerPool, and then reassigns three sets
 * of styles so only the chosen button shows the active frame, label and border. The rookie toggle
 * and the search commands also end in getFilteredPlayerPool. Roster requirements from the web
 * service are cached in TeamRosterSettings, and the two helpers at the end read that cache.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.ApplicationModel;

namespace CALMEDOR.ViewModels;

public partial class DraftRoomPageViewModel : BaseViewModel
{
    /// <summary>
    /// The toolkit generates FilterByWRCommand from this method for the view to bind. The other
    /// position commands below follow the same shape; only the stored code and which of the seven
    /// buttons gets the Active resources differ.
    /// </summary>
    [RelayCommand]
    private void FilterByWR()
    {
        // A second press on the filter that is already active clears it. The early return skips
        // the WR styling below, so FilterByAllPositions alone sets the final state.
        if (PlayerPositionFilter == "wr")
        {
            FilterByAllPositions();
            return;
        }
        // This assignment goes through the property setter, so the pool is re-filtered before any
        // style below changes.
        PlayerPositionFilter = "wr";

        // Inactive frames each keep their own per-position resource while the chosen one takes
        // DraftRoomPosFilterActive. The resource lookup throws if a key is missing, and the cast
        // throws if the entry is not a Style.
        QBFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterQB"];
        RBFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterRB"];
        WRFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterActive"];
        TEFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterTE"];
        FlexFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterFlex"];
        KFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterPK"];
        DSTFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterDST"];

        // All inactive labels share one style, so only the selected button's label looks
        // different.
        QBLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        RBLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        WRLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPosActive"];
        TELabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        FlexLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        KLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        DSTLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];

        // Borders follow the same rule, with one shared inactive border and the Active border on
        // the chosen button.
        QBDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        RBDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        WRDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorderActive"];
        TEDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        FlexDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        KDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        DSTDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
    }

    [RelayCommand]
    private void FilterByTE()
    {
        // Same toggle as FilterByWR, keyed on the code "te".
        if (PlayerPositionFilter == "te")
        {
            FilterByAllPositions();
            return;
        }

        // The setter re-filters here too, before the TE styles are applied.
        PlayerPositionFilter = "te";

        QBFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterQB"];
        RBFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterRB"];
        WRFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterWR"];
        TEFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterActive"];
        FlexFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterFlex"];
        KFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterPK"];
        DSTFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterDST"];

        QBLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        RBLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        WRLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        TELabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPosActive"];
        FlexLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        KLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        DSTLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];

        QBDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        RBDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        WRDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        TEDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorderActive"];
        FlexDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        KDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        DSTDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
    }

    [RelayCommand]
    private void FilterByFlex()
    {
        // Flex toggles like the others. It is a single code "flex", not a combination of codes
        // built in this method.
        if (PlayerPositionFilter == "flex")
        {
            FilterByAllPositions();
            return;
        }
        PlayerPositionFilter = "flex";

        QBFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterQB"];
        RBFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterRB"];
        WRFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterWR"];
        TEFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterTE"];
        FlexFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterActive"];
        KFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterPK"];
        DSTFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterDST"];

        QBLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        RBLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        WRLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        TELabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        FlexLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPosActive"];
        KLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        DSTLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];

        QBDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        RBDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        WRDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        TEDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        FlexDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorderActive"];
        KDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        DSTDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
    }

    [RelayCommand]
    private void FilterByK()
    {
        // The kicker filter stores "pk", while its button properties are named K and its inactive
        // frame resource is DraftRoomPosFilterPK.
        if (PlayerPositionFilter == "pk")
        {
            FilterByAllPositions();
            return;
        }

        PlayerPositionFilter = "pk";

        QBFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterQB"];
        RBFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterRB"];
        WRFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterWR"];
        TEFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterTE"];
        FlexFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterFlex"];
        KFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterActive"];
        DSTFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterDST"];

        QBLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        RBLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        WRLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        TELabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        FlexLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        KLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPosActive"];
        DSTLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];

        QBDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        RBDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        WRDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        TEDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        FlexDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        KDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorderActive"];
        DSTDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
    }

    [RelayCommand]
    private void FilterByDST()
    {
        // The defense filter stores "df", while its button properties are named DST and its
        // inactive frame resource is DraftRoomPosFilterDST.
        if (PlayerPositionFilter == "df")
        {
            FilterByAllPositions();
            return;
        }

        PlayerPositionFilter = "df";

        QBFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterQB"];
        RBFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterRB"];
        WRFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterWR"];
        TEFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterTE"];
        FlexFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterFlex"];
        KFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterPK"];
        DSTFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterActive"];

        QBLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        RBLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        WRLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        TELabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        FlexLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        KLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
        DSTLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPosActive"];

        QBDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        RBDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        WRDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        TEDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        FlexDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        KDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
        DSTDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorderActive"];
    }

    /// <summary>
    /// A separate on/off filter that works independently of the position buttons and does not touch
    /// PlayerPositionFilter.
    /// </summary>
    [RelayCommand]
    private void FilterByRookies()
    {
            // Styles are chosen from the value before the flip. When RookiesOnly is true, the
            // button returns to the inactive look and the negation below turns the filter off.
            // When it is false, the reverse happens.
            if (RookiesOnly == true)
            {
                // Unlike the position frames, the inactive rookie frame uses the generic
                // DraftRoomPosFilter resource rather than a per-button one.
                RookiesOnlyFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilter"];
                RookiesOnlyLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPos"];
                RookiesOnlyDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorder"];
            }
            else
            {
                RookiesOnlyFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterActive"];
                RookiesOnlyLabelStyle = (Style)App.Current.Resources["DraftRoomPosFilterPosActive"];
                RookiesOnlyDraftPosBorderFrameStyle = (Style)App.Current.Resources["DraftRoomPosFilterBorderActive"];
            }
            // The flip must come before the re-filter so that getFilteredPlayerPool sees the new
            // flag value.
            RookiesOnly = !RookiesOnly;
            getFilteredPlayerPool();
    }

    [RelayCommand]
    private void SearchPlayers()
    {
        // Every recipient registered for string messages on the default WeakReferenceMessenger
        // receives this before the pool is re-filtered.
        WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");

        getFilteredPlayerPool();
    }

    [RelayCommand]
    private void SearchPlayersTextChanged()
    {
        // Only an empty or whitespace-only box triggers work. Typing does not re-filter on each
        // keystroke, but clearing the box re-filters without pressing search.
        if (PlayerSearchText.Trim() == string.Empty)
        {
            WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");

            getFilteredPlayerPool();
        }
    }

    /// <summary>
    /// Private wrapper over playerPositionFilter. The result of SetProperty is ignored, so the pool
    /// is re-filtered on every assignment, even when the code has not changed.
    /// </summary>
    private string PlayerPositionFilter
    {
        get => playerPositionFilter;
        set
        {
            SetProperty(ref playerPositionFilter, value);

            getFilteredPlayerPool();
        }
    }


    /// <summary>
    /// Builds the request from the draft room's league ID and the current team ID, awaits the web
    /// service, caches the per-position roster figures, records whether any position must be filled
    /// now, and re-filters the pool.
    /// </summary>
    private async Task getUpcomingDraftPickRosterRequirementsViewModel()
    {
        DraftRoomInputModel rosterRequirementsInput = new DraftRoomInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);

        UpcomingDraftPickRosterRequirementsViewModel requerimentsViewModel =
            await calmedorWebService.GetUpcomingDraftPickRosterRequirementsViewModel(rosterRequirementsInput);

        // TeamRosterSettings is assigned before getFilteredPlayerPool runs in either branch below.
        TeamRosterSettings = requerimentsViewModel.PositionsDrafted;

        // The pool is re-filtered whether or not some position must be filled immediately, so a
        // flag turning false also lifts the position limit.
        if (requerimentsViewModel.PositionsRequireImmediateFillingToMeetsMinimumRequirements == true)
        {
            PositionsRequireImmediateFillingToMeetMinimumRequirements = true;
            getFilteredPlayerPool();
        }
        else
        {
            PositionsRequireImmediateFillingToMeetMinimumRequirements = false;
            getFilteredPlayerPool();
        }
    }

    /// <summary>
    /// Returns false when no roster data has been loaded, and true when the code has no entry.
    /// Otherwise it returns true only if the entry's MinRequiredAtPosition is above zero; the
    /// drafted count is not compared. Example: with entries QB min 1 and K min 0, QB gives true, K
    /// gives false, and an unlisted code gives true.
    /// </summary>
    private bool doesPositionRequireDraftingToReachMin(string positionCode)
    {
        if (TeamRosterSettings == null)
        {
            return false;
        }
        // List.Find returns null when nothing matches. The comparison is exact, case-sensitive and
        // untrimmed.
        TeamRosterComposition trs = TeamRosterSettings.Find(p => p.Position == positionCode);

        if (trs == null)
        {
            return true;
        }

        if (trs.MinRequiredAtPosition > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the trimmed codes of positions whose drafted count has reached or passed the
    /// maximum. As a side effect, it sets the at-max banner flag and text.
    /// </summary>
    private List<string> getPositionsWhereTeamHasReachedRosterMax()
    {
        List<string> positionCodes = new List<string>();
        string actualPositionName = string.Empty;
        if (TeamRosterSettings != null)
        {
            // FindAll returns an empty list rather than null when nothing matches. A position with
            // a maximum of 0 and nothing drafted counts as full, because 0 >= 0.
            List<TeamRosterComposition> tcs = TeamRosterSettings.FindAll(p => p.PlayersDraftedAtPosition >= p.MaxAllowedAtPosition);

            if (tcs != null)
            {
                foreach (TeamRosterComposition tc in tcs)
                {
                    // The returned list keeps the raw codes such as DF and PK. Only the message
                    // text is translated into display names.
                    positionCodes.Add(tc.Position.Trim());

                    string positionName = tc.Position.Trim();
                    // Codes other than DF and PK appear in the message unchanged.
                    switch(tc.Position.Trim())
                    {
                        case "DF":
                            positionName = "DST";
                            break;
                         case "PK":
                            positionName = "K";
                            break;

                    }

                    // Names are joined with a space and leave a trailing space. Example: QB and DF
                    // at max give the codes [QB, DF] and message text ending in "QB DST ".
                    actualPositionName += positionName + " ";
                }
            }
        }
        // When no position is full, the banner is hidden and its text cleared, so a message from
        // an earlier call does not linger.
        if (positionCodes.Count > 0)
        {
            ShowPositionsAtMaxMessage = true;
            PositionsAtMaxMessage = "You have drafted the max players in these position(s) " + actualPositionName;
        }
        else
        {
            ShowPositionsAtMaxMessage = false;
            PositionsAtMaxMessage = string.Empty;
        }
        return positionCodes;
    }


}
