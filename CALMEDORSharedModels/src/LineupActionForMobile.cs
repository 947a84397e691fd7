/*
 * Describes one possible lineup move shown on mobile and derives its grouping and labels from an
 * integer action code. The Starting, Bench and IR properties sort codes into groups, and
 * MoveToOpenSlotLabel builds its text from them.
 */
using System;
using System.Linq;

namespace CALMEDOR.Shared.Models
{
    public class LineupActionForMobile
    {
        public int ActionType { get; set; }
        public RosteredPlayerViewModel TargetPlayer { get; set; }
        public StartingLineupSlotViewModel TargetStartingSlot { get; set; }
        /// <summary>
        /// Codes 2 and 3, or 8 with target RosterStatus 1, are starting actions. For code 8,
        /// TargetPlayer must be non-null.
        /// </summary>
        public bool StartingLineupAction
        {
            get
            {
                if ((new int[] { 2, 3 }).Contains(ActionType))
                {
                    return true;
                }
                if (ActionType == 8 && TargetPlayer.RosterStatus == 1)
                {
                    return true;
                }
                return false;
            }
        }

        public bool BenchAction
        {
            get
            {
                // Codes 1, 4 and 6, or 8 with RosterStatus 2, count as bench actions. Code 8 with
                // any other status falls in no group.
                if ((new int[] { 1, 4, 6 }).Contains(ActionType))
                {
                    return true;
                }
                if (ActionType == 8 && TargetPlayer.RosterStatus == 2)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IRAction
        {
            get
            {
                if ((new int[] { 5, 7 }).Contains(ActionType))
                {
                    return true;
                }
                return false;
            }
        }

        public bool ShowPlayerDetails
        {
            get
            {
                return (TargetPlayer != null && !String.IsNullOrEmpty(TargetPlayer.PlayerID));
            }
        }
        public bool ShowOpenSlotDetails
        {
            get
            {
                // Exact complement of ShowPlayerDetails, so exactly one of the two is true.
                return (TargetPlayer == null || String.IsNullOrEmpty(TargetPlayer.PlayerID));
            }
        }

        public string ActionButtonLabel
        {
            get
            {
                if (TargetPlayer != null && !String.IsNullOrEmpty(TargetPlayer.PlayerID))
                {
                    return "SWAP";
                }
                return "HERE";
            }
        }
        public string MoveToOpenSlotLabel
        {
            get
            {
                // Checked in starting, bench, IR order. A starting action needs a non-null
                // TargetStartingSlot, and a code in no group gives an empty label.
                if (StartingLineupAction)
                {
                    return "Move to Open " + TargetStartingSlot.SlotLabel.Trim() + " slot";
                }
                if (BenchAction)
                {
                    return "Move to Open Bench slot";
                }
                if (IRAction)
                {
                    return "Move to Open IR slot";
                }
                return String.Empty;
            }
        }
    }
}
