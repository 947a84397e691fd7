/*
 * Holds what comes out of turning proposals into league bid groups: a view model with the bidding
 * state, league counts and a warning list, the warning row itself, warning code constants, and a
 * validation result for each proposal. A warning copies league and team IDs and names from a
 * CreateGlobalBidGroupVM_UsersTeam, so it can be shown without that object.
 */
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class CreateLeagueBidGroupsVM
    {
        public SystemBiddingState SystemBiddingState { get; set; }
        public int NumberOfFAABLeagues { get; set; }
        public int NumberOfLeaguesWithValidBidGroups { get; set; }
        public int NumberOfLeaguesWithInvalidBidGroups { get; set; }
        public int NumberOfDisabledLeagues { get; set; }
        public List<CreateLeagueBidGroupWarning> Warnings { get; set; }
        /// <summary>
        /// Both constructors create an empty Warnings list, so callers can add to it without a null
        /// check, while the league counts start at 0.
        /// </summary>
        public CreateLeagueBidGroupsVM()
        {
            Warnings = new List<CreateLeagueBidGroupWarning>();
        }
        public CreateLeagueBidGroupsVM(SystemBiddingState systemBiddingState)
        {
            SystemBiddingState = systemBiddingState;
            Warnings = new List<CreateLeagueBidGroupWarning>();
        }
    }
    public class CreateLeagueBidGroupWarning
    {
        public int WarningTypeCode { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public string LeagueName { get; set; }
        public string TeamName { get; set; }
        public string WarningMessage { get; set; }

        public CreateLeagueBidGroupWarning()
        {
        }
        /// <summary>
        /// team must be non-null, because its league and team fields are read directly.
        /// </summary>
        public CreateLeagueBidGroupWarning(int warningTypeCode, string warningMessage, CreateGlobalBidGroupVM_UsersTeam team)
        {
            WarningTypeCode = warningTypeCode;
            LeagueID = team.LeagueID;
            TeamID = team.TeamID;
            LeagueName = team.LeagueName;
            TeamName = team.TeamName;
            WarningMessage = warningMessage;
        }
    }
    public class WarningTypeCode
    {
        public const int NoValidRequestedPlayer = 1;
        public const int NoDropPlayersWithoutOpenRosterSpot = 1;
    }

    public class ProposedLeagueBidGroup_ValidationResult
    {
        public bool ValidForCreation { get; set; }
        public bool NoValidRequestedPlayer { get; set; }
        public bool NoDropPlayersWithoutOpenRosterSpot { get; set; }
        public bool AvailableRequestedPlayer { get; set; }
        /// <summary>
        /// All flags start false, so a result reports not valid for creation until validation sets
        /// ValidForCreation.
        /// </summary>
        public ProposedLeagueBidGroup_ValidationResult()
        {
            ValidForCreation = false;
            NoValidRequestedPlayer = false;
            NoDropPlayersWithoutOpenRosterSpot = false;
            AvailableRequestedPlayer = false;
        }
    }
}
