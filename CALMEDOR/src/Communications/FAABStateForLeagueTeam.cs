/*
 * Bundles everything one team needs for free-agent bidding into a single object. It holds the
 * team's balance, the system-wide and team-specific bidding states, the pending bid groups and
 * their report, the available players, the team roster and bidding info for every team in the
 * league. These classes only hold properties and set no defaults, so each list stays null until it
 * is assigned.
 */
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class FAABStateForLeagueTeam
    {
        public int FAABBalance { get; set; }
        public SystemBiddingState BiddingStateForSystem { get; set; }
        public TeamBiddingState BiddingStateForTeam { get; set; }
        public List<BidGroup> PendingBidGroups { get; set; }
        public List<BidGroupReportItemForMobile> BidGroupReportInfo { get; set; }
        public FreeAgentSearchBidGroupsPagedResult AvailablePlayers { get; set; }
        public List<FAABRosteredPlayer> TeamRoster { get; set; }
        public List<TeamFAABInfo> FAABInfoForAllTeamsInLeague { get; set; }
    }

    public class SystemBiddingState
    {
        public int BiddingStatus { get; set; }
        public bool BiddingOpen { get; set; }
        public int DayOfWeek { get; set; }
        public string StatusMessage { get; set; }
    }

    public class TeamBiddingState
    {
        public int CALMEDORLeagueTypeID { get; set; }
        public bool BiddingDisabled { get; set; }
        public int DisabledReasonCode { get; set; }
        public bool LeagueAllowsIR { get; set; }
    }
}
