using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Wrapper so the IR popup grid binds to a list that is never null.
    /// </summary>
    public class NonEligiblePlayersOnIRForUserVM
    {
        public List<NonEligiblePlayerOnIR> Players { get; set; }

        public NonEligiblePlayersOnIRForUserVM()
        {
            this.Players = new List<NonEligiblePlayerOnIR>();
        }
    }

    /// <summary>
    /// One IR player row; PlayerID is a string while the league and team IDs are ints.
    /// </summary>
    public class NonEligiblePlayerOnIR
    {
        /// <summary>
        /// the ID of the league the team & player belong to
        /// </summary>
        public int LeagueID { get; set; }

        /// <summary>
        /// the name of the league the team & player belong to
        /// </summary>
        public string LeagueName { get; set; }

        /// <summary>
        /// the ID of the team the player belongs to
        /// </summary>
        public int TeamID { get; set; }

        /// <summary>
        /// the name of the team the player belongs to
        /// </summary>
        public string TeamName { get; set; }

        /// <summary>
        /// the ID of the player themself
        /// </summary>
        public string PlayerID { get; set; }

        /// <summary>
        /// the first name of the player
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// the last name of the player
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// the positionCode of the player
        /// </summary>
        public string PositionCode { get; set; }

        /// <summary>
        /// the NFLTeamCode of the player
        /// </summary>
        public string NFLTeamCode { get; set; }

        /// <summary>
        /// the last date the player was deactivated from IR because of a PUP issue
        /// </summary>
        public DateTime LastIRPUPDeactivationDate { get; set; }

        /// <summary>
        /// indicates whether the player is still within the grace period of being able to come
        /// off IR because of a PUP issue
        /// </summary>
        public bool PlayerCameOffIRWithinGraceWithPeriod { get; set; }

        /// <summary>
        /// customized human-readable details around the player
        /// </summary>
        public string PlayerDetails { get; set; }

        /// <summary>
        /// text displayed to the user regarding when he must remove the player from his 
        /// IR spot
        /// </summary>
        public string IRRemovalDateLabel { get; set; }

        /// <summary>
        /// LastIRPUPDeactivationDate defaults to DateTime.MinValue when it is absent.
        /// </summary>
        public NonEligiblePlayerOnIR()
        {
            
        }
    }
}
