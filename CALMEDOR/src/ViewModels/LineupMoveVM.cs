/*
 * Sorts a lineup move, by its LineupAction code, into the starting-lineup, bench or IR group, and
 * derives the labels and panel flags the move screen binds to. The grouping follows the same rules
 * as LineupActionForMobile but reads the codes through the LineupAction enum.
 */
using System;
using Microsoft.Maui.Controls;
using System.Runtime;


namespace CALMEDOR.ViewModels
{
    public partial class LineupMoveVM
    {
        public int LineupActionTypeID { get; set; }
        public bool StartingLineupAction
        {
            get
            {
                if (LineupActionTypeID == (int)LineupAction.ADD_TO_STARTING_LINEUP) { return true; }
                if (LineupActionTypeID == (int)LineupAction.DROP_FROM_STARTING_LINEUP) { return true; }
                // A swap counts here only when TargetPlayer is in the starting lineup.
                // TargetPlayer must be non-null for a swap, because its RosterStatus is read
                // without a check.
                if (LineupActionTypeID == (int)LineupAction.SWAP_ROSTER_STATUS)
                {
                    if (this.TargetPlayer.RosterStatus == (int)RosterStatus.STARTING_LINEUP)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public bool BenchAction
        {
            get
            {
                if (LineupActionTypeID == (int)LineupAction.ADD_TO_BENCH) { return true; }
                if (LineupActionTypeID == (int)LineupAction.DROP_FROM_BENCH) { return true; }
                // Dropping a player from IR is grouped with the bench moves.
                if (LineupActionTypeID == (int)LineupAction.DROP_FROM_IR) { return true; }
                if (LineupActionTypeID == (int)LineupAction.SWAP_ROSTER_STATUS)
                {
                    if (this.TargetPlayer.RosterStatus == (int)RosterStatus.BENCH)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public bool IRAction
        {
            get
            {
                if (LineupActionTypeID == (int)LineupAction.ADD_TO_IR) { return true; }
                if (LineupActionTypeID == (int)LineupAction.DROP_FROM_STARTING_LINEUP_TO_IR) { return true; }
                return false;
            }
        }
        public bool ShowPlayerDetails
        {
            get
            {
                // A TargetPlayer with a null or empty PlayerID counts the same as no player.
                if (this.TargetPlayer == null) { return false; }
                if (string.IsNullOrEmpty(this.TargetPlayer.PlayerID) == true) { return false; }
                return true;
            }
        }
        public bool ShowOpenSlotDetails
        {
            get
            {
                return !this.ShowPlayerDetails;
            }
        }
        public string ActionButtonLabel
        {
            get
            {
                if (this.TargetPlayer == null) { return "HERE"; }
                if (string.IsNullOrEmpty(this.TargetPlayer.PlayerID) == true) { return "HERE"; }
                return "SWAP";
            }
        }
        /// <summary>
        /// There is no IR or empty branch here. Every action that is not a starting-lineup one, IR
        /// moves included, gets the bench text. The starting-lineup text needs TargetStartingSlot
        /// set.
        /// </summary>
        public string MoveToOpenSlotLabel
        {
            get
            {
                if (this.StartingLineupAction == true)
                {
                    return string.Format("Move to Open {0} slot", this.TargetStartingSlot.SlotLabel.Trim());
                }
                else //BenchAction
                {
                    return "Move to Open Bench slot";
                }
            }
        }
    }
}
