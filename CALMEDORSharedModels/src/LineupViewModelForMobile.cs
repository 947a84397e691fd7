/*
 * Holds a team's mobile lineup: starting slots, bench, injured reserve, bidding-related flags and
 * draft-pick summaries. Each starting slot holds an optional player and derives its display label,
 * API code, button and text styles, and move-button visibility from its slot code, player and
 * league type. The locked state of the slot's player picks between locked and unlocked style
 * resources.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Models
{
    public class LineupViewModelForMobile
    {
        public bool TerminatorLeague { get; set; }
        public bool TerminatorDropPlayerRequired { get; set; }
        public RosteredPlayerViewModel PlayerTerminatedThisWeek { get; set; }
        public bool StartingLineupHasByeWeekPlayers { get; set; }
        public int TeamHasNonEligiblePlayersOnIRStatus { get; set; }
        public bool TeamHasTooManyPlayersOnIR { get; set; }
        public int MaxAllowedOnIR { get; set; }
        public List<StartingLineupSlotViewModel> Starters { get; set; }
        public List<RosteredPlayerViewModel> BenchPlayers { get; set; }
        public List<RosteredPlayerViewModel> InjuredReserves { get; set; }
        public List<string> DynastyDraftPicksSummary { get; set; }

        /// <summary>
        /// Every list and PlayerTerminatedThisWeek start non-null, so iterating or binding them
        /// before data is loaded never hits null. The flags start false and the counts start at 0.
        /// </summary>
        public LineupViewModelForMobile()
        {
            TerminatorLeague = false;
            TerminatorDropPlayerRequired = false;
            PlayerTerminatedThisWeek = new RosteredPlayerViewModel();
            Starters = new List<StartingLineupSlotViewModel>();
            BenchPlayers = new List<RosteredPlayerViewModel>();
            InjuredReserves = new List<RosteredPlayerViewModel>();
            DynastyDraftPicksSummary = new List<string>();
        }
    }

    public class StartingLineupSlotViewModel
    {
        public string SlotLabel { get; set; }
        /// <summary>
        /// Converts display codes back to stored ones, DST to DF and FLEX to RBWRTE, the reverse of
        /// StartingSlotLabelFormatted in the swap view model. The match is exact and untrimmed, so
        /// a padded label passes through unchanged, as do PK and SUPERFLEX.
        /// </summary>
        public string SlotLabelForAPI
        {
            get {
                switch (SlotLabel)
                {
                    case "DST": return "DF";
                    case "FLEX": return "RBWRTE";
                    default: return SlotLabel;
                }
            }
        }
        public bool FlexPosition { get; set; }
        public bool BestBallLeague { get; set; }
        public RosteredPlayerViewModel Player { get; set; }
        /// <summary>
        /// A locked player gets the Locked variant of the same per-position style. Unlisted codes
        /// fall back to the FLEX button style in both branches. Each key is read from
        /// Application.Current.Resources and cast to Style.
        /// </summary>
        public Style StartingSlotButtonStyle
        {
            get
            {
                if (ShowLockedImage)
                {
                    switch (SlotLabel.Trim())
                    {
                        case "QB": return (Style)Application.Current.Resources["LineupMoveQBButtonLocked"];
                        case "RB": return (Style)Application.Current.Resources["LineupMoveRBButtonLocked"];
                        case "WR": return (Style)Application.Current.Resources["LineupMoveWRButtonLocked"];
                        case "TE": return (Style)Application.Current.Resources["LineupMoveTEButtonLocked"];
                        case "PK": return (Style)Application.Current.Resources["LineupMovePKButtonLocked"];
                        case "DST": return (Style)Application.Current.Resources["LineupMoveDSTButtonLocked"];
                        case "FLEX": return (Style)Application.Current.Resources["LineupMoveFLEXButtonLocked"];
                        case "SUPERFLEX": return (Style)Application.Current.Resources["LineupMoveFLEXButtonLocked"];
                        default: return (Style)Application.Current.Resources["LineupMoveFLEXButtonLocked"];
                    }
                }
                else
                {
                    switch (SlotLabel.Trim())
                    {
                        case "QB": return (Style)Application.Current.Resources["LineupMoveQBButton"];
                        case "RB": return (Style)Application.Current.Resources["LineupMoveRBButton"];
                        case "WR": return (Style)Application.Current.Resources["LineupMoveWRButton"];
                        case "TE": return (Style)Application.Current.Resources["LineupMoveTEButton"];
                        case "PK": return (Style)Application.Current.Resources["LineupMovePKButton"];
                        case "DST": return (Style)Application.Current.Resources["LineupMoveDSTButton"];
                        case "FLEX": return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
                        case "SUPERFLEX": return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
                        default: return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
                    }
                }
            }
        }
        /// <summary>
        /// Makes the same choice for the button text, except that unlisted codes fall back to the
        /// QB text style rather than FLEX.
        /// </summary>
        public Style LineupMoveButtonTextStyle
        {
            get
            {
                if (ShowLockedImage)
                {
                    switch (SlotLabel.Trim())
                    {
                        case "QB": return (Style)Application.Current.Resources["LineupMoveQBButtonTextLocked"];
                        case "RB": return (Style)Application.Current.Resources["LineupMoveRBButtonTextLocked"];
                        case "WR": return (Style)Application.Current.Resources["LineupMoveWRButtonTextLocked"];
                        case "TE": return (Style)Application.Current.Resources["LineupMoveTEButtonTextLocked"];
                        case "PK": return (Style)Application.Current.Resources["LineupMovePKButtonTextLocked"];
                        case "DST": return (Style)Application.Current.Resources["LineupMoveDSTButtonTextLocked"];
                        case "FLEX": return (Style)Application.Current.Resources["LineupMoveFLEXButtonTextLocked"];
                        case "SUPERFLEX": return (Style)Application.Current.Resources["LineupMoveFLEXButtonTextLocked"];
                        default: return (Style)Application.Current.Resources["LineupMoveQBButtonTextLocked"];
                    }
                }
                else
                {
                    switch (SlotLabel.Trim())
                    {
                        case "QB": return (Style)Application.Current.Resources["LineupMoveQBButtonText"];
                        case "RB": return (Style)Application.Current.Resources["LineupMoveRBButtonText"];
                        case "WR": return (Style)Application.Current.Resources["LineupMoveWRButtonText"];
                        case "TE": return (Style)Application.Current.Resources["LineupMoveTEButtonText"];
                        case "PK": return (Style)Application.Current.Resources["LineupMovePKButtonText"];
                        case "DST": return (Style)Application.Current.Resources["LineupMoveDSTButtonText"];
                        case "FLEX": return (Style)Application.Current.Resources["LineupMoveFLEXButtonText"];
                        case "SUPERFLEX": return (Style)Application.Current.Resources["LineupMoveFLEXButtonText"];
                        default: return (Style)Application.Current.Resources["LineupMoveQBButtonText"];
                    }
                }
            }
        }
        public string SlotLabelFormatted
        {
            get
            {
                // Only PK and SUPERFLEX are shortened. Unlike the swap view model's formatter, DF
                // and RBWRTE are shown as stored.
                switch (SlotLabel.Trim())
                {
                    case "PK": return "K";
                    case "SUPERFLEX": return "SFLX";
                    default: return SlotLabel.Trim();
                }
            }
        }
        public bool ShowMoveButton
        {
            get
            {
                // Best-ball leagues never show the button. Otherwise it needs a player with a
                // non-empty ID who is not locked, so empty and locked slots hide it.
                if (BestBallLeague)
                {
                    return false;
                }
                else
                {
                    return Player != null && !String.IsNullOrEmpty(Player.PlayerID) && !Player.Locked;
                }
            }
        }
        public bool ShowLockedImage
        {
            get
            {
                // An empty slot with no player counts as unlocked, which also sends both style
                // properties to their unlocked branch.
                return Player != null && Player.Locked;
            }
        }
    }
}
