/*
 * Collects, for one user, the players across their leagues and teams that are flagged as
 * non-eligible while on IR. Each entry carries league, team and player identity, a deactivation
 * date, a grace-period flag and two display strings.
 */
using System;

namespace CALMEDOR.Communications
{
    public class NonEligiblePlayersOnIRForUserVM
    {
        public List<NonEligiblePlayerOnIR> Players { get; set; }

        public NonEligiblePlayersOnIRForUserVM()
        {
            // Starts with an empty list, so callers can add players without a null check.
            Players = new List<NonEligiblePlayerOnIR>();
        }
    }
    public class NonEligiblePlayerOnIR
    {
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }

        public int TeamID { get; set; }
        public string TeamName { get; set; }

        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PositionCode { get; set; }
        public string NFLTeamCode { get; set; }
        
        public DateTime LastIRPUPDeactivationDate { get; set; }

        public bool PlayerCameOffIRWithinGraceWithPeriod { get; set; }

        public string PlayerDetails { get; set; }

        public string IRRemovalDateLabel { get; set; }

    }
}
