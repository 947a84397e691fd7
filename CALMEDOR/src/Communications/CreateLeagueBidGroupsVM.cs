namespace CALMEDOR.Communications
{
    /// <summary>
    /// Carries the outcome of creating league bid groups from one global bid group, with the league
    /// counts and per-league warnings.
    /// </summary>
    public class CreateLeagueBidGroupsVM
    {
        public SystemBiddingState SystemBiddingState { get; set; }

        public int NumberOfFAABLeagues { get; set; }

        public int NumberOfLeaguesWithValidBidGroups { get; set; }

        public int NumberOfLeaguesWithInvalidBidGroups { get;  set; }

        public int NumberOfDisabledLeagues { get; set; }

        public List<CreateLeagueBidGroupWarning> Warnings { get; set; }

        /// <summary>
        /// Warnings is always created here so callers can add to it without a null check.
        /// </summary>
        public CreateLeagueBidGroupsVM()
        {
            Warnings = new List<CreateLeagueBidGroupWarning>();
        }

        /// <summary>
        /// Keeps the supplied bidding state; Warnings starts empty, as with the parameterless
        /// constructor.
        /// </summary>
        public CreateLeagueBidGroupsVM(SystemBiddingState systemBiddingState)
        {
            this.SystemBiddingState = systemBiddingState;

            Warnings = new List<CreateLeagueBidGroupWarning>();

        }
    }

    /// <summary>
    /// Warnings are generated for leagues where not bid groups could be created
    /// If a user has a warning for a given league BUT a bid group was able to be iunserted, the associated warning should be removed in the warning collection.
    /// </summary>
    public class CreateLeagueBidGroupWarning
    {
        public int WarningTypeCode { get; set; }

        public int LeagueID { get; set; }

        public int TeamID { get; set; }

        public String LeagueName { get; set; }

        public String TeamName { get; set; }

        public string WarningMessage { get; set; }

        public CreateLeagueBidGroupWarning()
        {

        }

        /// <summary>
        /// Copies the league and team identity and names from the team, so team must not be null.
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

    /// <summary>
    /// A warning will be issued for leagues where:
    ///     1)  No validated player exists for the proposed league bid group
    ///     2)  No DropPlayers were selected and there isn't roster space to add a player
    /// </summary>
    public class WarningTypeCode
    {
        /// <summary>
        /// Both codes share the value 1, so WarningTypeCode alone cannot tell the two warning kinds
        /// apart.
        /// </summary>
        public const int NoValidRequestedPlayer = 1;

        public const int NoDropPlayersWithoutOpenRosterSpot = 1;
    }


    /// <summary>
    /// Every flag starts false, so a result that is never filled in reads as not valid for
    /// creation.
    /// </summary>
    public class ProposedLeagueBidGroup_ValidationResult
    {
        // Is the overall bid group valid for creation?
        public bool ValidForCreation { get; set; }  

        public bool NoValidRequestedPlayer { get; set; }

        public bool NoDropPlayersWithoutOpenRosterSpot { get; set; }


        // Is there a valid player that is available?
        public bool AvailableRequestedPlayer { get; set; }

        public ProposedLeagueBidGroup_ValidationResult()
        {
            ValidForCreation = false;
            NoValidRequestedPlayer = false;
            NoDropPlayersWithoutOpenRosterSpot = false;
            AvailableRequestedPlayer = false;
        }
    }

}
