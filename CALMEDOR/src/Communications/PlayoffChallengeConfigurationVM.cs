/*
 * Holds a playoff challenge league's configuration together with a team roster and a page of the
 * player pool, and places rostered players into starting lineup slots.
 * FillRosteredPlayersInStartingSlots first gives every slot an empty placeholder player, then
 * offers each roster player to InsertPlayerIntoEmptyStartingLineupSlot in roster order, so earlier
 * players claim slots first. A starting-lineup player goes to a flex or position slot according to
 * StartingSlot. Failing that, a player goes to the first open slot for their position, then to the
 * first open flex slot that allows it. A player who fits nowhere is left out with no error.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALMEDOR.Communications
{
    public class PlayoffChallengeConfigurationVM
    {
        public PlayoffChallengeConfigurationVM()
        {
            // The constructor creates every collection and the paged result, so none of them
            // starts null.
            this.PositionList = new List<Position>();
            this.StartingLineupSlots = new List<StartingLineupSlot>();
            this.PlayerPoolPaged = new PlayerSearchPagedResult();
            this.TeamRoster = new List<CALMEDORChallengeRosteredPlayerVM>();
        }

        public int LeagueID { get; set; }
        public string DbID { get; set; }
        public string LeagueName { get; set; }
        public bool DivisionalRoundContest { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public int RosterCompositionTemplateID { get; set; }
        public List<Position> PositionList { get; set; }
        public int StartingLineupAllocationTemplateID { get; set; }
        public List<StartingLineupSlot> StartingLineupSlots { get; set; }
        public int PlayerPoolTeamsSourceID { get; set; }
        public int StartWeek { get; set; }
        public int NumTeamsInPlayerPool { get; set; }
        public PlayerSearchPagedResult PlayerPoolPaged { get; set; }
        public List<CALMEDORChallengeRosteredPlayerVM> TeamRoster { get; set; }
        public bool RostersLocked { get; set; }
        public bool OtherTeamsForRosterImportExport { get; set; }

        public void FillRosteredPlayersInStartingSlots()
        {
            // create a container empty player to insert into each starting slot 
            foreach (var sls in StartingLineupSlots)
            {
                // Flex placement reads Player.PlayerID, so every slot needs a non-null Player
                // before any insertion. This step also clears players placed by an earlier call.
                sls.Player = new CALMEDORChallengeRosteredPlayerVM();
            }

            // insert each player into their starting slot, when possible

            foreach (var player in TeamRoster)
            {
                // Roster order decides conflicts: the first player that matches an open slot takes
                // it.
                InsertPlayerIntoEmptyStartingLineupSlot(player);
            }
        }

        /// <summary>
        /// Relies on slots prepared by FillRosteredPlayersInStartingSlots. The flex checks read
        /// slot.Player.PlayerID and would throw if a slot's Player were null.
        /// </summary>
        public void InsertPlayerIntoEmptyStartingLineupSlot(CALMEDORChallengeRosteredPlayerVM player)
        {
            bool isPlayerInserted = false;

            // Only starting-lineup players with a non-blank StartingSlot take this path. A null
            // StartingSlot would throw on Trim.
            if (player.RosterStatus == (int)RosterStatus.STARTING_LINEUP && player.StartingSlot.Trim() != "")
            {
                // StartingSlot "RBWRTE", in any letter case, targets a flex slot. The player takes
                // the first flex slot with no PlayerID whose allowed positions include their code;
                // for example, a WR goes to the first empty flex slot allowing "WR".
                if (player.StartingSlot.ToUpper() == "RBWRTE")
                {
                    foreach(var startingLineupSlot in StartingLineupSlots)
                    {
                        if(startingLineupSlot.FlexPosition)
                        {
                            if(string.IsNullOrEmpty(startingLineupSlot.Player.PlayerID))
                            {
                                if (startingLineupSlot.PositionsAllowedAtSlot.Exists(p => p == player.Position.PositionCode))
                                {
                                    isPlayerInserted = true;
                                    startingLineupSlot.Player = player;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any other StartingSlot value is not compared with the slots. The player
                    // takes the first unfilled non-flex slot whose PositionCategoryCode equals
                    // their position code.
                    if (StartingLineupSlots.Exists(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false))
                    {
                        // Exists has just confirmed a match for the same predicate, so First does
                        // not throw here.
                        var startingLineupSlot = StartingLineupSlots.First(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false);
                        if(startingLineupSlot != null)
                        {
                            isPlayerInserted = true;
                            startingLineupSlot.Player = player;
                        }
                    }
                }
            }

            // if they are on the roster with RosterStatus = 1 but do not have a slot designated,
            // or could not insert player into an open starting lineup slot, insert player into an open slot
            // for their position, or else into an open flex slot that allows their position.
            if (!isPlayerInserted)
            {
                // If an open position slot exists, the player is placed there and the method
                // returns. The flex search runs only when no such slot exists.
                if (StartingLineupSlots.Exists(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false))
                {
                    var startingLineupSlot = StartingLineupSlots.First(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false);
                    if (startingLineupSlot != null)
                    {
                        startingLineupSlot.Player = player;
                        return;
                    }
                }
                else
                {
                    // If no flex slot qualifies, the loop ends and the player stays unplaced.
                    foreach (var startingLineupSlot in StartingLineupSlots)
                    {
                        if (startingLineupSlot.FlexPosition)
                        {
                            if (string.IsNullOrEmpty(startingLineupSlot.Player.PlayerID))
                            {
                                if (startingLineupSlot.PositionsAllowedAtSlot.Exists(p => p == player.Position.PositionCode))
                                {
                                    startingLineupSlot.Player = player;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
