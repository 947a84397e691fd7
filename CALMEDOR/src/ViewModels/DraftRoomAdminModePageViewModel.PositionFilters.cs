/*
 * Position, rookie and search filter commands for the draft room admin view model, plus helpers
 * that read the team's roster limits. Each position command here toggles one lowercase code into
 * PlayerPositionFilter, whose setter refilters the player pool, then restyles the filter buttons
 * from application Style resources so only the chosen position's frame, label and border use the
 * Active variants. Pressing the already-active position hands off to FilterByAllPositions instead.
 * Roster requirements are fetched from the web service into TeamRosterSettings, which the two
 * helpers at the end read to decide minimum needs and to build the at-max message.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Plugin.Maui.Audio;
using CALMEDOR.Communications;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Syncfusion.Maui.ListView;


namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomAdminModePageViewModel : BaseViewModel
    {
        /// <summary>
        /// Selects the WR filter, or clears it if WR is already selected. The restyling repeats the
        /// same pattern as the other position commands here: the chosen button gets the Active
        /// frame, label and border styles, and every other frame goes back to its own
        /// position-specific style.
        /// </summary>
        [RelayCommand]
        private void FilterByWR()
        {
            // A second press on the active position works as a toggle: it delegates to
            // FilterByAllPositions and skips the restyling below.
            if (PlayerPositionFilter == "wr")
            {
                FilterByAllPositions();
                return;
            }
            // Assigning through the property runs getFilteredPlayerPool at once, so the pool is
            // refiltered before the button styles change.
            PlayerPositionFilter = "wr";
            // Each lookup indexes the app-level resource dictionary and casts to Style, so every
            // key used here must exist there and hold a Style.
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"]; ;
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];
            // Label styles: only the WR label gets the Active variant; all others share the plain
            // Pos style.
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            // Border styles: only the WR border gets the Active variant; all others use the plain
            // Border style.
            QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }
        /// <summary>
        /// Same toggle-and-restyle pattern as FilterByWR, using the code "te" and the TE frame,
        /// label and border as the active set.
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
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"]; ;
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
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
        /// Same toggle-and-restyle pattern, using the code "flex"; the Flex button gets the Active
        /// styles while the other buttons return to their position styles.
        /// </summary>
        [RelayCommand]
        private void FilterByFlex()
        {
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

        /// <summary>
        /// Kicker filter. The stored code is "pk", not "k", and the inactive frame key is
        /// DraftRoomPosFilterPK, even though the view model members are named K.
        /// </summary>
        [RelayCommand]
        private void FilterByK()
        {
            // The comparison is exact and case-sensitive, so only the lowercase "pk" set below
            // counts as already selected.
            if (PlayerPositionFilter == "pk")
            {
                FilterByAllPositions();
                return;
            }
            PlayerPositionFilter = "pk";
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }
        /// <summary>
        /// Defense filter. The stored code is "df", which matches the DF roster code that
        /// getPositionsWhereTeamHasReachedRosterMax later shows as DST.
        /// </summary>
        [RelayCommand]
        private void FilterByDST()
        {
            if (PlayerPositionFilter == "df")
            {
                FilterByAllPositions();
                return;
            }
            PlayerPositionFilter = "df";
            QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
        }

        /// <summary>
        /// Toggles the rookies-only flag independently of the position filter, which stays
        /// untouched. The styles are picked from the value before the flip. For example, if
        /// RookiesOnly is false, the Active styles are applied and the flag then becomes true.
        /// </summary>
        [RelayCommand]
        private void FilterByRookies()
        {
            if (RookiesOnly)
            {
                // Turning the filter off uses the generic DraftRoomPosFilter frame rather than a
                // position-colored one.
                RookiesOnlyFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                RookiesOnlyLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                RookiesOnlyDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            }
            else
            {
                RookiesOnlyFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                RookiesOnlyLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
                RookiesOnlyDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            }
            // The flip must happen before the refilter so that getFilteredPlayerPool reads the new
            // value.
            RookiesOnly = !RookiesOnly;
            getFilteredPlayerPool();
        }
        /// <summary>
        /// Runs an explicit search. It broadcasts the string "HideKeyboardForSearch" through the
        /// default WeakReferenceMessenger, where any recipient registered for string messages gets
        /// it, and then refilters the pool.
        /// </summary>
        [RelayCommand]
        private void SearchPlayers()
        {
            WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");
            getFilteredPlayerPool();
        }

        [RelayCommand]
        private void SearchPlayersTextChanged()
        {
            // Refilters on text change only when the box is empty or holds only whitespace, so
            // clearing the search restores the list. Typing non-empty text does not filter until
            // SearchPlayers runs. PlayerSearchText must be non-null here for Trim to work.
            if (PlayerSearchText.Trim() == string.Empty)
            {
                WeakReferenceMessenger.Default.Send("HideKeyboardForSearch");
                getFilteredPlayerPool();
            }
        }
        /// <summary>
        /// Holds the current position code: "wr", "te", "flex", "pk" or "df" among the commands
        /// shown. Setting it always calls getFilteredPlayerPool, even when the value did not
        /// change.
        /// </summary>
        private string PlayerPositionFilter
        {
            get
            {
                return playerPositionFilter;
            }
            set
            {
                // SetProperty updates the backing field and raises the change notification before
                // the refilter runs.
                SetProperty(ref playerPositionFilter, value);
                getFilteredPlayerPool();
            }
        }

        /// <summary>
        /// Fetches this team's roster requirements for the league and stores them in
        /// TeamRosterSettings, which the two helpers below read. The pool is refiltered after the
        /// flag is set or cleared, so the list matches whether some position must be filled right
        /// away.
        /// </summary>
        private async Task getUpcomingDraftPickRosterRequirementsViewModel()
        {
            // The request is keyed by the league of the current draft room and the team ID held in
            // SiteSettings.
            CALMEDOR.Communications.DraftRoomInputModel dti = new CALMEDOR.Communications.DraftRoomInputModel(DraftRoomVM.LeagueID, CALMEDOR.Communications.SiteSettings.TeamID);
            CALMEDOR.Communications.UpcomingDraftPickRosterRequirementsViewModel viewModel = await calmedorWebService.GetUpcomingDraftPickRosterRequirementsViewModel(dti);
            // Replaces the whole roster snapshot. Both helpers below read this list, so their
            // answers reflect only the latest fetch.
            TeamRosterSettings = viewModel.PositionsDrafted;
            // Both branches set the flag before refiltering, so getFilteredPlayerPool sees the
            // updated requirement state either way.
            if (viewModel.PositionsRequireImmediateFillingToMeetsMinimumRequirements)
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
        /// Reports whether a position still counts toward the team's minimums. If no roster data
        /// has been loaded, it returns false. If the position code is missing from the data, it
        /// returns true. Otherwise it is true only when MinRequiredAtPosition is above zero. For
        /// example, "TE" with a minimum of 1 gives true, and with 0 gives false.
        /// </summary>
        private bool doesPositionRequireDraftingToReachMin(string positionCode)
        {
            if (TeamRosterSettings == null)
            {
                return false;
            }
            // The match uses exact string equality on the raw Position value, with no trimming or
            // case change, so the caller must pass the code exactly as stored.
            CALMEDOR.Communications.TeamRosterComposition foundPositionData = TeamRosterSettings.Find(trs => trs.Position == positionCode);
            if (foundPositionData == null)
            {
                return true;
            }
            return foundPositionData.MinRequiredAtPosition > 0;
        }
        /// <summary>
        /// Returns the trimmed roster codes of positions where the drafted count has reached the
        /// maximum. As a side effect, it sets ShowPositionsAtMaxMessage and PositionsAtMaxMessage
        /// on every call, so calling it also updates what the page shows.
        /// </summary>
        private List<string> getPositionsWhereTeamHasReachedRosterMax()
        {
            List<string> positionCodesReached = new List<string>();
            // Collects the display form of each code, each followed by a space, for the message
            // text only.
            string positionChangedFrom = string.Empty;
            // With no roster data loaded, the list stays empty and the message is cleared below.
            if (TeamRosterSettings != null)
            {
                // Uses >= so a position drafted beyond its maximum also counts. For example, 2
                // drafted with a maximum of 2 matches.
                List<CALMEDOR.Communications.TeamRosterComposition> positionDataReachedRosterMax = TeamRosterSettings.FindAll(p => p.PlayersDraftedAtPosition >= p.MaxAllowedAtPosition);
                foreach (CALMEDOR.Communications.TeamRosterComposition positionData in positionDataReachedRosterMax)
                {
                    // The returned list keeps the roster's own trimmed codes, such as "PK" and
                    // "DF"; only the message uses friendlier names.
                    positionCodesReached.Add(positionData.Position.Trim());
                    string posCode = positionData.Position.Trim();
                    // Maps PK to K and DF to DST for display; every other code is shown unchanged.
                    switch (positionData.Position.Trim())
                    {
                        case "PK":
                            posCode = "K";
                            break;
                        case "DF":
                            posCode = "DST";
                            break;
                    }
                    positionChangedFrom = positionChangedFrom + posCode + " ";
                }
            }
            ShowPositionsAtMaxMessage = positionCodesReached.Count > 0;
            // For example, if QB and DF are at their maximum, the list is ["QB", "DF"] and the
            // message ends with "position(s) QB DST ", including the trailing space.
            PositionsAtMaxMessage = (positionCodesReached.Count == 0) ? string.Empty : $"You have drafted the max players in these position(s) {positionChangedFrom}";
            return positionCodesReached;
        }


    }
}
