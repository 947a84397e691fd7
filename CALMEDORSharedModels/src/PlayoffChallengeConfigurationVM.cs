/*
 * Holds a playoff contest's league settings, position list, paged player pool and team roster, and
 * lays the roster out into starting lineup slots. FillRosteredPlayersInStartingSlots blanks every
 * slot and then passes each roster player, in list order, to
 * InsertPlayerIntoEmptyStartingLineupSlot. That method picks a slot from the starter status, the
 * requested slot and the position code. Each assignment to a StartingLineupSlot raises that slot's
 * property change events.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALMEDOR.Shared.Models
{
    public class PlayoffChallengeConfigurationVM
    {
        public int LeagueID { get; set; }
        public string DbID { get; set; }
        public string LeagueName { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public bool DivisionalRoundContest { get; set; }
        public int RosterCompositionTemplateID { get; set; }
        public int StartingLineupAllocationTemplateID { get; set; }
        public int PlayerPoolTeamsSourceID { get; set; }
        public int StartWeek { get; set; }
        public int NumTeamsInPlayerPool { get; set; }
        public bool RostersLocked { get; set; }

        public bool OtherTeamsForRosterImportExport { get; set; }

        public List<Position> PositionList { get; set; }
        public List<StartingLineupSlot> StartingLineupSlots { get; set; }
        public PlayerSearchPagedResult PlayerPoolPaged { get; set; }
        public List<CALMEDORChallengeRosteredPlayerVM> TeamRoster { get; set; }

        /// <summary>
        /// Collections start empty rather than null, so they can be enumerated or filled straight
        /// away.
        /// </summary>
        public PlayoffChallengeConfigurationVM()
        {
            this.PositionList = new List<Position>();
            this.StartingLineupSlots = new List<StartingLineupSlot>();
            this.PlayerPoolPaged = new PlayerSearchPagedResult();
            this.TeamRoster = new List<CALMEDORChallengeRosteredPlayerVM>();
        }

        public void FillRosteredPlayersInStartingSlots()
        {
            // The reset must come first: the flex checks read slot.Player.PlayerID directly and
            // would throw on a null Player, and a blank player keeps SlotFilled false.
            foreach(StartingLineupSlot slot in this.StartingLineupSlots)
            {
                slot.Player = new CALMEDORChallengeRosteredPlayerVM();
            }

            // Roster order decides contention: an earlier bench player can take the last open slot
            // of a position, pushing a later starter to flex or out of the lineup.
            foreach (CALMEDORChallengeRosteredPlayerVM player in this.TeamRoster)
            {
                InsertPlayerIntoEmptyStartingLineupSlot(player);
            }
        }

        /// <summary>
        /// Example with slots QB, RB, RB, FLEX (RB, WR, TE): a starter RB asking for "RBWRTE" takes
        /// FLEX; a starter RB asking for "RB" takes the first RB slot; a bench RB reaches the
        /// fallback and takes the second RB slot; a fourth RB finds nothing open and stays
        /// unplaced. Player.Position must be non-null.
        /// </summary>
        public void InsertPlayerIntoEmptyStartingLineupSlot(CALMEDORChallengeRosteredPlayerVM player)
        {
            bool posPlayerSlottedOK = false;

            // Preference applies only to starters. StartingSlot is read only for them and must
            // then be non-null, because Trim is called on it; ToUpper below makes the flex marker
            // case-insensitive.
            if (player.RosterStatus == (int)CALMEDORChallengePlayerRosterStatus.IsStarter && player.StartingSlot.Trim() != "")
            {
                if (player.StartingSlot.ToUpper() == "RBWRTE") // RBWRTE is the flag for a FLEX position.
                {
                    foreach (StartingLineupSlot slot in this.StartingLineupSlots)
                    {
                        if (slot.FlexPosition && String.IsNullOrEmpty(slot.Player.PlayerID))
                        {
                            if (slot.PositionsAllowedAtSlot.Exists(p => p == player.Position.PositionCode))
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
                    // Exists above guarantees a match, so First does not throw; the earliest
                    // matching slot in list order wins.
                    StartingLineupSlot firstOpenSlot = this.StartingLineupSlots.Where(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false).First();
                    if (firstOpenSlot != null)
                    {
                        posPlayerSlottedOK = true;
                        firstOpenSlot.Player = player;
                    }
                }
            }

            // Reached by non-starters and by starters whose preferred slot was taken. A dedicated
            // slot of the same position is tried first, then the first empty flex slot allowing
            // the position; if neither is open, the player is left out without any signal.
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
