/*
 * Holds a weekly contest's league settings, including the slim roster flag, along with its
 * starting lineup slots, paged player pool and team roster, and places roster players into the
 * slots. The fill method first gives every slot a blank player and then inserts roster players one
 * at a time in list order. The insert method honours the slot a starter asked for and otherwise
 * falls back to any open slot matching the position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALMEDOR.Shared.Models
{
    public class WeeklyContestConfigurationVM
    {
        public int LeagueID { get; set; }
        public string DbID { get; set; }
        public string LeagueName { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }

        public bool SlimRosterFormat { get; set; }
        public int RosterCompositionTemplateID { get; set; }
        public int StartingLineupAllocationTemplateID { get; set; }
        public int StartWeek { get; set; } 
        public bool OtherTeamsForRosterImportExport { get; set; }

        public List<StartingLineupSlot> StartingLineupSlots { get; set; }
        public PlayerSearchPagedResult PlayerPoolPaged { get; set; }
        public List<CALMEDORChallengeRosteredPlayerVM> TeamRoster { get; set; }

        /// <summary>
        /// The three collections start empty rather than null.
        /// </summary>
        public WeeklyContestConfigurationVM()
        {
            this.StartingLineupSlots = new List<StartingLineupSlot>();
            this.PlayerPoolPaged = new PlayerSearchPagedResult();
            this.TeamRoster = new List<CALMEDORChallengeRosteredPlayerVM>();
        }

        public void FillRosteredPlayersInStartingSlots()
        {
            // Blanking first is required: the flex branches read slot.Player.PlayerID without a
            // null check, and a blank player reads as unfilled to SlotFilled.
            foreach (StartingLineupSlot slot in this.StartingLineupSlots)
            {
                slot.Player = new CALMEDORChallengeRosteredPlayerVM();
            }

            // Each player is matched against slots already taken by earlier players, so list order
            // decides who gets a contested slot.
            foreach (CALMEDORChallengeRosteredPlayerVM player in this.TeamRoster)
            {
                InsertPlayerIntoEmptyStartingLineupSlot(player);
            }
        }

        /// <summary>
        /// Places at most one player per call. A starter with StartingSlot "rbwrte" in any case
        /// goes to the first empty flex slot listing its position; a starter with any other slot
        /// goes to the first open non-flex slot whose category equals its position code. For
        /// example, a TE starter asking for "TE" with every TE slot filled falls back to a flex
        /// slot allowing "TE", or stays unplaced if none is empty.
        /// </summary>
        public void InsertPlayerIntoEmptyStartingLineupSlot(CALMEDORChallengeRosteredPlayerVM player)
        {
            bool posPlayerSlottedOK = false;
            // StartingSlot is read only for starters, and for them it must be non-null because
            // Trim is called on it.
            if (player.RosterStatus == (int)CALMEDORChallengePlayerRosterStatus.IsStarter && player.StartingSlot.Trim() != "")
            {
                if (player.StartingSlot.ToUpper() == "RBWRTE") // RBWRTE is the flag for a FLEX position.
                {
                    foreach (StartingLineupSlot slot in this.StartingLineupSlots)
                    {
                        if (slot.FlexPosition && String.IsNullOrEmpty(slot.Player.PlayerID))
                        {
                            if(slot.PositionsAllowedAtSlot.Exists(p => p == player.Position.PositionCode))
                            {
                                posPlayerSlottedOK = true;
                                slot.Player = player;
                                break;
                            }
                        }
                    }
                }
                else if (this.StartingLineupSlots.Exists(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false))
                {
                    // Guarded by Exists, so First finds a slot; list order picks the earliest.
                    StartingLineupSlot firstOpenSlot = this.StartingLineupSlots.Where(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false).First();
                    if (firstOpenSlot != null)
                    {
                        posPlayerSlottedOK = true;
                        firstOpenSlot.Player = player;
                    }
                }
            }

            // Non-starters always reach this fallback, so bench players are placed too whenever a
            // matching slot is open; here the dedicated slot is tried before flex, the reverse of
            // the order used for a flex request.
            if (!posPlayerSlottedOK)
            {
                if (this.StartingLineupSlots.Exists(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false))
                {
                    StartingLineupSlot firstOpenSlot = this.StartingLineupSlots.Where(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false).First();
                    if (firstOpenSlot != null)
                    {
                        firstOpenSlot.Player = player;
                        return;
                    }
                }
                else
                {
                    foreach (StartingLineupSlot slot in this.StartingLineupSlots)
                    {
                        if (slot.FlexPosition && String.IsNullOrEmpty(slot.Player.PlayerID))
                        {
                            if (slot.PositionsAllowedAtSlot.Exists(p => p == player.Position.PositionCode))
                            {
                                slot.Player = player;
                                return;
                            }
                        }
                    }
                }
            }



        }

    }
}
