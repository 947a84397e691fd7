using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Models
{
    public class CreateGlobalBidGroupVM_FreeAgent : INotifyPropertyChanged
    {
        public int NumLeaguesAvailableIn { get; set; }
        public int NumUsersLeagues { get; set; }

        /// <summary>
        /// Shown as "available/total", for example 3 of 5 leagues gives "3/5".
        /// </summary>
        public string NumLeaguesAvailableInDetailed { get { return this.NumLeaguesAvailableIn.ToString() + "/" + this.NumUsersLeagues.ToString(); } }

        // Player Stats - Begin

        /// <summary>
        /// The SportsData.io PlayerID
        /// </summary>
        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NFLTeam { get; set; }
        public string Position { get; set; }
        public Style PositionColorStyle
        {
            get
            {

                // Position must be non-null because Trim throws on null. Unlisted values, FLEX and
                // SUPERFLEX all share the FLEX style.
                string pos = this.Position.Trim();
                switch (pos)
                {
                    case "QB":
                        return Application.Current.Resources["PosColorQB"] as Style;
                    case "RB":
                        return Application.Current.Resources["PosColorRB"] as Style;
                    case "WR":
                        return Application.Current.Resources["PosColorWR"] as Style;
                    case "TE":
                        return Application.Current.Resources["PosColorTE"] as Style;
                    case "PK":
                        return Application.Current.Resources["PosColorPK"] as Style;
                    case "DF":
                        return Application.Current.Resources["PosColorDST"] as Style;
                    case "FLEX":
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                    case "SUPERFLEX":
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                    default:
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                }
            }
        }
        public string NextOpponent { get; set; }
        public string NextGameStartTime { get; set; }
        public string SportsDataForeignKey { get; set; }
        public bool Locked { get; set; }
        public int ByeWeek { get; set; }
        public string InjuryStatus { get; set; }
        public string InjuryDescription { get; set; }

        public decimal LastWeekLeagueFantasyPoints { get; set; }
        public decimal ProjectedLeagueFantasyPoints { get; set; }
        public decimal YTDLeagueFantasyPoints { get; set; }
        public decimal AverageLeagueFantasyPoints { get; set; }

        /// <summary>
        /// Opponent Position Points Allowed - Begin
        /// NumOpponentPositionFantasyPointRankingSpots - The number of Fantasy Point Ranking spots based on total number of Fantasy Point Rankings retrieved for the FantasyPositionRosterSpotReference in the SportsDataLookupRefresh
        /// OpponentFantasyPointRanking - The FantasyPositionRosterSpotReference Fantasy Point Rank for the PlayersNextGame.Opponent team
        /// </summary>
        public int OpponentPositionRank { get; set; }
        // Opponent Position Points Allowed - End

        /// <summary>
        /// % of Sportsdata.io CreateGlobalBidGroupVM_UsersTeamPlayer's accross all users
        /// </summary>
        public decimal PercentageOwned { get; set; }
        // Sportsdata.io Listed % of Lineups (All Leagues) = The number of SportsData.io Lineups the player is on / Total count of SportsData.io Lineups 
        // The % listed on players/ comes from the number of teams that carry that player on their team / the number of people playing in all the leagues on SportsData.io.  
        // So if 50 people are in a league and 25 have player X, that number would be 50%.
        // Only Leagues profiles that are enrolled in SportsData.io are included (ie the 24 CALMEDOR leagues). 
        // This is important to know because it actually is a reflection of added/dropped, rookie, waiver, and trade data.  
        // It is a good indicator of whether a pro league user has a particular player.

        /// <summary>
        /// FreeAgent's of Users Leagues who have the player in their Starting Lineup / FreeAgency's of Users Leagues
        /// </summary>
        public decimal PercentageStarted { get; set; }

        /// <summary>
        /// Currently not used
        /// </summary>
        public int YearsPro { get; set; }
        // Sportsdata.io Listed YearsPro = This is akin to “years of experience” in the business world and is the number of seasons they have played in the NFL.

        /// <summary>
        /// Currently not used
        /// </summary>
        public int PositionRank { get; set; }
        // Sportsdata.io PositionRankings = Lists their expected production over the course of the season, standard scoring versus other players at the same position.  
        // That is they will score 0.5 points per reception.  The position rankings come from Fantasy Football Nerd.  This is the FantasyPositionRankingType value. 

        public int CALMEDORLockReasonCode { get; set; }
        public string CALMEDORLockGameDay { get; set; }

        /// <summary>
        /// Defenses ("DF") show only FirstName. The match is exact and untrimmed, unlike
        /// PositionColorStyle, so "DF " with a trailing space takes the person-name branch.
        /// </summary>
        public string FullName { get { return this.Position != "DF" ? this.FirstName + " " + this.LastName : this.FirstName; } }
        public string HeadshotImageUrl
        {
            get
            {
                string webUrl = SiteSettings.PlayerHeadshotsFolder;
                // A defense image is named by team with a .png extension. A player image is named
                // by SportsDataForeignKey with a .jpg extension. NFLTeam must be non-null for DF.
                // The comparison is untrimmed.
                if (this.Position == "DF")
                {
                    webUrl += this.NFLTeam.Trim() + ".png";
                }
                else
                {
                    // When there is no foreign key, the whole value is replaced with
                    // "anonymous.png" instead of being appended to the folder path.
                    if (string.IsNullOrEmpty(SportsDataForeignKey))
                    {
                        webUrl = "anonymous.png";
                    }
                    else
                    {
                        webUrl += SportsDataForeignKey.Trim() + ".jpg";
                    }
                }
                return webUrl;
            }
        }
        // Player Stats - End

        public int GlobalBidGroupID { get; set; }
        public int LeagueID { get; set; }
        public int BidAmount { get; set; }
        public string PlayerName { get; set; }

        private String addButtonLabel = String.Empty;
        public String AddButtonLabel { get { return this.addButtonLabel; } set { if (value != this.addButtonLabel) { this.addButtonLabel = value; NotifyPropertyChanged(); } } }

        /// <summary>
        /// The style is read from application resources when the instance is created, so
        /// Application.Current must already be set up before this view model is constructed.
        /// </summary>
        private Style addButtonStyle = (Application.Current.Resources["SetLineupMoveButton"] as Style);
        public Style AddButtonStyle { get { return this.addButtonStyle; } set { if (value != this.addButtonStyle) { this.addButtonStyle = value; NotifyPropertyChanged(); } } }

        private bool addedToGlobalBidGroup = false;
        /// <summary>
        /// ShowAddButton is computed from this flag, so its change is raised here by name. Nothing
        /// else notifies it.
        /// </summary>
        public bool AddedToGlobalBidGroup { get { return this.addedToGlobalBidGroup; } set { if (value != this.addedToGlobalBidGroup) { this.addedToGlobalBidGroup = value; NotifyPropertyChanged(); NotifyPropertyChanged("ShowAddButton"); } } }
        public bool ShowAddButton { get { return !this.AddedToGlobalBidGroup; } }

        public CreateGlobalBidGroupVM_FreeAgent()
        {
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class CreateGlobalBidGroupVM_RosteredPlayer : INotifyPropertyChanged
    {
        public int NumLeaguesOnUsersTeamRoster { get; set; }
        public int NumUsersLeagues { get; set; }

        /// <summary>
        /// Shown as "rostered/total", for example 2 of 4 leagues gives "2/4".
        /// </summary>
        public string NumLeaguesOnUsersTeamRosterDetailed { get { return this.NumLeaguesOnUsersTeamRoster.ToString() + "/" + this.NumUsersLeagues.ToString(); } }

        // Player Stats - Begin

        /// <summary>
        /// The SportsData.io PlayerID
        /// </summary>
        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NFLTeam { get; set; }
        public string Position { get; set; }
        public Style PositionColorStyle
        {
            get
            {

                // Position must be non-null because Trim throws on null. Unlisted positions use
                // the FLEX style.
                string pos = this.Position.Trim();
                switch (pos)
                {
                    case "QB":
                        return Application.Current.Resources["PosColorQB"] as Style;
                    case "RB":
                        return Application.Current.Resources["PosColorRB"] as Style;
                    case "WR":
                        return Application.Current.Resources["PosColorWR"] as Style;
                    case "TE":
                        return Application.Current.Resources["PosColorTE"] as Style;
                    case "PK":
                        return Application.Current.Resources["PosColorPK"] as Style;
                    case "DF":
                        return Application.Current.Resources["PosColorDST"] as Style;
                    case "FLEX":
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                    case "SUPERFLEX":
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                    default:
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                }
            }
        }
        public string NextOpponent { get; set; }
        public string NextGameStartTime { get; set; }
        public string SportsDataForeignKey { get; set; }
        public bool Locked { get; set; }
        public int ByeWeek { get; set; }
        public string InjuryStatus { get; set; }
        public string InjuryDescription { get; set; }

        public decimal LastWeekLeagueFantasyPoints { get; set; }
        public decimal ProjectedLeagueFantasyPoints { get; set; }
        public decimal YTDLeagueFantasyPoints { get; set; }
        public decimal AverageLeagueFantasyPoints { get; set; }

        /// <summary>
        /// Opponent Position Points Allowed - Begin
        /// NumOpponentPositionFantasyPointRankingSpots - The number of Fantasy Point Ranking spots based on total number of Fantasy Point Rankings retrieved for the FantasyPositionRosterSpotReference in the SportsDataLookupRefresh
        /// OpponentFantasyPointRanking - The FantasyPositionRosterSpotReference Fantasy Point Rank for the PlayersNextGame.Opponent team
        /// </summary>
        public int OpponentPositionRank { get; set; }
        // Opponent Position Points Allowed - End

        /// <summary>
        /// % of Sportsdata.io CreateGlobalBidGroupVM_UsersTeamPlayer's accross all users
        /// </summary>
        public decimal PercentageOwned { get; set; }
        // Sportsdata.io Listed % of Lineups (All Leagues) = The number of SportsData.io Lineups the player is on / Total count of SportsData.io Lineups 
        // The % listed on players/ comes from the number of teams that carry that player on their team / the number of people playing in all the leagues on SportsData.io.  
        // So if 50 people are in a league and 25 have player X, that number would be 50%.
        // Only Leagues profiles that are enrolled in SportsData.io are included (ie the 24 CALMEDOR leagues). 
        // This is important to know because it actually is a reflection of added/dropped, rookie, waiver, and trade data.  
        // It is a good indicator of whether a pro league user has a particular player.

        /// <summary>
        /// FreeAgent's of Users Leagues who have the player in their Starting Lineup / FreeAgency's of Users Leagues
        /// </summary>
        public decimal PercentageStarted { get; set; }

        /// <summary>
        /// Currently not used
        /// </summary>
        public int YearsPro { get; set; }
        // Sportsdata.io Listed YearsPro = This is akin to “years of experience” in the business world and is the number of seasons they have played in the NFL.

        /// <summary>
        /// Currently not used
        /// </summary>
        public int PositionRank { get; set; }
        // Sportsdata.io PositionRankings = Lists their expected production over the course of the season, standard scoring versus other players at the same position.  
        // That is they will score 0.5 points per reception.  The position rankings come from Fantasy Football Nerd.  This is the FantasyPositionRankingType value. 

        public string FullName { get { return this.Position != "DF" ? this.FirstName + " " + this.LastName : this.FirstName; } }
        public string HeadshotImageUrl
        {
            get
            {
                string webUrl = SiteSettings.PlayerHeadshotsFolder;
                // A defense image is named by team with a .png extension, and other players by
                // foreign key with a .jpg extension. The "DF" comparison is untrimmed.
                if (this.Position == "DF")
                {
                    webUrl += this.NFLTeam.Trim() + ".png";
                }
                else
                {
                    // An empty or null key returns the bare "anonymous.png" rather than a path in
                    // the headshot folder.
                    if (string.IsNullOrEmpty(SportsDataForeignKey))
                    {
                        webUrl = "anonymous.png";
                    }
                    else
                    {
                        webUrl += SportsDataForeignKey.Trim() + ".jpg";
                    }
                }
                return webUrl;
            }
        }
        // Player Stats - End

        public int GlobalBidGroupID { get; set; }
        public int LeagueID { get; set; }
        public string PlayerName { get; set; }

        private bool addedToGlobalBidGroup = false;
        /// <summary>
        /// ShowDropButton is computed from this flag and is notified by name alongside it.
        /// </summary>
        public bool AddedToGlobalBidGroup { get { return this.addedToGlobalBidGroup; } set { if (value != this.addedToGlobalBidGroup) { this.addedToGlobalBidGroup = value; NotifyPropertyChanged(); NotifyPropertyChanged("ShowDropButton"); } } }
        public bool ShowDropButton { get { return !this.AddedToGlobalBidGroup; } }

        public CreateGlobalBidGroupVM_RosteredPlayer Copy()
        {
            // This is a shallow copy. Reference fields are shared, and PropertyChanged subscribers
            // are copied with the delegate field, so the clone notifies the same handlers.
            return (CreateGlobalBidGroupVM_RosteredPlayer)this.MemberwiseClone();
        }

        //Constructors
        public CreateGlobalBidGroupVM_RosteredPlayer()
        {
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class CreateGlobalBidGroupVM_LeagueTypeGroup : INotifyPropertyChanged
    {
        private int updateCounter;
        /// <summary>
        /// This counter carries no data of its own. Changing it to any different value raises
        /// change events for UsersTeamsBidGroups and the derived height, so the list can be
        /// refreshed after in-place edits. Setting the same value raises nothing.
        /// </summary>
        public int UpdateCounter
        {
            get
            {
                return this.updateCounter;
            }
            set
            {
                if (this.updateCounter != value)
                {
                    this.updateCounter = value;
                    NotifyPropertyChanged("UsersTeamsBidGroups");
                    NotifyPropertyChanged("ReviewProposedBidGroupsListViewHeight");
                }
            }
        }

        public int CALMEDORLeagueTypeGroupID { get; set; }
        public string CALMEDORLeagueTypeGroupName { get; set; }
        public bool ShowLeagueTypeHeaders { get { return this.CALMEDORLeagueTypeGroupID != 0; } }
        public List<CreateGlobalBidGroupVM_UsersTeam> UsersTeams { get; set; }
        public List<ProposedLeagueBidGroup> UsersTeamsBidGroups { get; set; }

        /// <summary>
        /// A 40 header plus 47 per team, so 3 teams give 40 + 141 = 181. UsersTeams must be
        /// non-null.
        /// </summary>
        public int ListViewHeight { get { return 40 + this.UsersTeams.Count * 47; } }
        /// <summary>
        /// This is a pixel estimate for a list that does not size itself. It uses 32 for the
        /// header, 174 per bid group, and 24, 22 and 28 per primary, contingency and drop row. For
        /// example, one group with 2 primary, 1 contingency and 1 drop player gives 32 + 174 + 48 +
        /// 22 + 28 = 304.
        /// </summary>
        public int ReviewProposedBidGroupsListViewHeight
        {
            get
            {
                int sectionHeight = 32;
                foreach (ProposedLeagueBidGroup bidGroup in this.UsersTeamsBidGroups)
                {
                    int bidGroupHeight = 174;
                    bidGroupHeight += 24 * bidGroup.PrimaryPlayers.Count;
                    bidGroupHeight += 22 * bidGroup.ContingencyPlayers.Count;
                    bidGroupHeight += 28 * bidGroup.DropPlayers.Count;
                    sectionHeight += bidGroupHeight;
                }
                return sectionHeight;
            }
        }

        //Constructors
        public CreateGlobalBidGroupVM_LeagueTypeGroup()
        {
            this.UsersTeams = new List<CreateGlobalBidGroupVM_UsersTeam>();
            this.UsersTeamsBidGroups = new List<ProposedLeagueBidGroup>();
        }
        public CreateGlobalBidGroupVM_LeagueTypeGroup(int calmedorLeagueTypeGroupID, string calmedorLeagueTypeGroupName)
        {
            this.CALMEDORLeagueTypeGroupID = calmedorLeagueTypeGroupID;
            this.CALMEDORLeagueTypeGroupName = calmedorLeagueTypeGroupName;
            this.UsersTeams = new List<CreateGlobalBidGroupVM_UsersTeam>();
            this.UsersTeamsBidGroups = new List<ProposedLeagueBidGroup>();
        }
        /// <summary>
        /// Only the league type ID and name are copied. Both lists start empty rather than sharing
        /// or copying the source group's teams and bid groups.
        /// </summary>
        public CreateGlobalBidGroupVM_LeagueTypeGroup(CreateGlobalBidGroupVM_LeagueTypeGroup group)
        {
            this.CALMEDORLeagueTypeGroupID = group.CALMEDORLeagueTypeGroupID;
            this.CALMEDORLeagueTypeGroupName = group.CALMEDORLeagueTypeGroupName;
            this.UsersTeams = new List<CreateGlobalBidGroupVM_UsersTeam>();
            this.UsersTeamsBidGroups = new List<ProposedLeagueBidGroup>();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    // Review Proposed Create Global Bid Group - Begin

    public class ProposedLeagueBidGroupsForGlobalBidGroupData
    {
        public List<CreateGlobalBidGroupVM_UsersTeam> UsersTeams { get; set; }
        public List<CreateGlobalBidGroupVM_UsersTeam> LeaguesRequestedPlayersIn { get; set; }
        public List<CreateGlobalBidGroupVM_UsersTeam> LeaguesDropPlayersIn { get; set; }
        public List<ProposedLeagueBidGroup_Ammendment> Ammendments { get; set; }
        /// <summary>
        /// All lists start empty so callers can add to them without null checks.
        /// </summary>
        public ProposedLeagueBidGroupsForGlobalBidGroupData()
        {
            this.UsersTeams = new List<CreateGlobalBidGroupVM_UsersTeam>();
            this.LeaguesRequestedPlayersIn = new List<CreateGlobalBidGroupVM_UsersTeam>();
            this.LeaguesDropPlayersIn = new List<CreateGlobalBidGroupVM_UsersTeam>();
            this.Ammendments = new List<ProposedLeagueBidGroup_Ammendment>();
        }
    }

    /// <summary>
    /// Used when creating an updating the GlobalBidGroup
    /// </summary>
    public class ProposedLeagueBidGroupsForGlobalBidGroup
    {

        // Shared - Begin
        public SystemBiddingState SystemBiddingState { get; set; }
        public CreateLeagueBidGroupsVM Summary { get; set; }
        public List<ProposedLeagueBidGroup> BidGroups { get; set; }

        /// <summary>
        /// When the flag is false every bid group is kept. When it is true, only bid groups with at
        /// least one primary player coded 1 or 6 are kept. ValidateForCreation runs for every bid
        /// group either way. Team must be non-null on every bid group.
        /// </summary>
        public List<CreateGlobalBidGroupVM_LeagueTypeGroup> GetUsersTeamsByLeagueTypeGroup(bool orderByUsersSortOrder, bool hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers)
        {
            List<CreateGlobalBidGroupVM_LeagueTypeGroup> groups = new List<CreateGlobalBidGroupVM_LeagueTypeGroup>();
            if (orderByUsersSortOrder)
            {
                // Sort by users league type preference

                CreateGlobalBidGroupVM_LeagueTypeGroup group = new CreateGlobalBidGroupVM_LeagueTypeGroup(0, "ALL");
                // The single "ALL" group orders teams by the user's sort order, with LeagueID
                // breaking ties, so the order stays stable when sort orders are equal. ID 0 turns
                // off ShowLeagueTypeHeaders for this group.
                foreach (ProposedLeagueBidGroup proposedLeagueBidGroup in this.BidGroups.OrderBy(x => x.Team.UsersSortOrder).ThenBy(y => y.Team.LeagueID))
                {
                    ProposedLeagueBidGroup_ValidationResult validationResult = proposedLeagueBidGroup.ValidateForCreation();

                    bool availableRequestedPlayer = validationResult.AvailableRequestedPlayer;
                    if (!hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers || availableRequestedPlayer)
                    {
                        group.UsersTeamsBidGroups.Add(proposedLeagueBidGroup);
                    }
                }
                // The "ALL" group is returned only if at least one bid group passed the filter, so
                // the result may be an empty list.
                if (group.UsersTeamsBidGroups.Count > 0)
                {
                    groups.Add(group);
                }
            }
            else
            {
                // Group by League Type
                foreach (ProposedLeagueBidGroup bidGroupForLeagueTeam in this.BidGroups)
                {
                    // Groups are created in the order their league type first appears in
                    // BidGroups. Unlike the sorted branch, a group is added before filtering, so
                    // it can be returned with an empty UsersTeamsBidGroups when every bid group in
                    // it is hidden.
                    CreateGlobalBidGroupVM_LeagueTypeGroup group = groups.Find(x => x.CALMEDORLeagueTypeGroupID == bidGroupForLeagueTeam.Team.CALMEDORLeagueTypeGroupID);
                    if (group == null)
                    {
                        group = new CreateGlobalBidGroupVM_LeagueTypeGroup(bidGroupForLeagueTeam.Team.CALMEDORLeagueTypeGroupID, bidGroupForLeagueTeam.Team.CALMEDORLeagueTypeGroupName);
                        groups.Add(group);
                    }

                    ProposedLeagueBidGroup_ValidationResult validationResult = bidGroupForLeagueTeam.ValidateForCreation();

                    bool availableRequestedPlayer = validationResult.AvailableRequestedPlayer;
                    if (!hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers || availableRequestedPlayer)
                    {
                        group.UsersTeamsBidGroups.Add(bidGroupForLeagueTeam);
                    }
                }
            }

            return groups;
        }

        // Shared - End

        //Constructors
        public ProposedLeagueBidGroupsForGlobalBidGroup()
        {
            this.BidGroups = new List<ProposedLeagueBidGroup>();
        }
        public ProposedLeagueBidGroupsForGlobalBidGroup(SystemBiddingState systemBiddingState)
        {
            this.SystemBiddingState = systemBiddingState;
            // Summary is created only by this constructor. The parameterless one leaves both
            // Summary and SystemBiddingState null.
            this.Summary = new CreateLeagueBidGroupsVM(systemBiddingState);
            this.BidGroups = new List<ProposedLeagueBidGroup>();
        }
    }
    /// <summary>
    /// Used when creating a league bidgroup to be added to a create global bid list
    /// </summary>
    public class ProposedLeagueBidGroup : INotifyPropertyChanged
    {

        // Shared - Begin
        private bool excludeFromBidGroupCreation = false;
        public bool ExcludeFromBidGroupCreation
        {
            get
            {
                return this.excludeFromBidGroupCreation;
            }
            set
            {
                // The backing field is updated without raising PropertyChanged, so bound views do
                // not see changes to this flag.
                if (this.excludeFromBidGroupCreation != value)
                {
                    this.excludeFromBidGroupCreation = value;
                }
            }
        }
        public CreateGlobalBidGroupVM_UsersTeam Team { get; set; }
        public List<ProposedLeagueBidGroup_RequestedPlayer> PrimaryPlayers { get; set; }
        public List<ProposedLeagueBidGroup_RequestedPlayer> ContingencyPlayers { get; set; }
        public List<ProposedLeagueBidGroup_DropPlayer> DropPlayers { get; set; }
        /// <summary>
        /// These section IDs are unique only per league. Team must be set, because LeagueID is read
        /// from it.
        /// </summary>
        public string PrimaryPlayersSectionID { get { return "proposedLeagueBidGroup_" + this.Team.LeagueID.ToString() + "_PrimaryPlayers"; } }
        public string ContingencyPlayersSectionID { get { return "proposedLeagueBidGroup_" + this.Team.LeagueID.ToString() + "_ContingencyPlayers"; } }
        public string DropPlayersSectionID { get { return "proposedLeagueBidGroup_" + this.Team.LeagueID.ToString() + "_DropPlayers"; } }

        public ProposedLeagueBidGroup_ValidationResult ValidateForCreation()
        {
            ProposedLeagueBidGroup_ValidationResult validationResult = new ProposedLeagueBidGroup_ValidationResult();

            // FindAll(...).Count builds a new list per call. Each list must be non-null; the
            // constructor sets all three to empty lists.
            int validPrimaryPlayers = this.PrimaryPlayers.FindAll(pp => pp.Valid).Count;
            int validContingencyPlayers = this.ContingencyPlayers.FindAll(pp => pp.Valid).Count;
            int validDropPlayers = this.DropPlayers.FindAll(pp => pp.Valid).Count;

            // Note that false is completely unnacceptable
            // Undetermined validity is acceptable, because it doesn't end up preventing this team from making a global bid group.
            // It will just turn it's listed priority primary player to unavailable.

            if (validDropPlayers == 0)
            {
                if (Team.OpenRosterSpot == false)
                {
                    validationResult.NoDropPlayersWithoutOpenRosterSpot = true;
                }
            }
            // Creation depends only on having at least one valid primary player. Contingency and
            // drop counts do not affect ValidForCreation, and the drop check below only sets a
            // flag.
            if (validPrimaryPlayers == 0)
            {
                validationResult.NoValidRequestedPlayer = true;
                validationResult.ValidForCreation = false;
            }
            else
            {
                validationResult.ValidForCreation = true;
            }

            // Codes 1 and 6 count as available here, matching AllowEditBidAmount. A group whose
            // only primary players are over the FAAB balance is still available, because the user
            // can lower the bid. This is separate from ValidForCreation, which counts only players
            // with Valid set.
            int primaryPlayers0 = this.PrimaryPlayers.FindAll(pp => pp.InvalidReasonCode == 1 || pp.InvalidReasonCode == 6).Count;
            validationResult.AvailableRequestedPlayer = primaryPlayers0 > 0;

            return validationResult;
        }

        // Shared - End

        //Constructors
        public ProposedLeagueBidGroup()
        {
            this.PrimaryPlayers = new List<ProposedLeagueBidGroup_RequestedPlayer>();
            this.ContingencyPlayers = new List<ProposedLeagueBidGroup_RequestedPlayer>();
            this.DropPlayers = new List<ProposedLeagueBidGroup_DropPlayer>();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class ProposedLeagueBidGroup_RequestedPlayer : INotifyPropertyChanged
    {

        // Shared - Begin
        public int LeagueID { get; set; }
        public String PlayerID { get; set; }
        public String PlayerName { get; set; }
        public String Position { get; set; }
        public Style PositionColorStyle
        {
            get
            {

                // Position must be non-null because Trim throws on null. Unlisted positions fall
                // back to the FLEX style.
                string pos = this.Position.Trim();
                switch (pos)
                {
                    case "QB":
                        return Application.Current.Resources["PosColorQB"] as Style;
                    case "RB":
                        return Application.Current.Resources["PosColorRB"] as Style;
                    case "WR":
                        return Application.Current.Resources["PosColorWR"] as Style;
                    case "TE":
                        return Application.Current.Resources["PosColorTE"] as Style;
                    case "PK":
                        return Application.Current.Resources["PosColorPK"] as Style;
                    case "DF":
                        return Application.Current.Resources["PosColorDST"] as Style;
                    case "FLEX":
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                    case "SUPERFLEX":
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                    default:
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                }
            }
        }
        private int bidAmount;
        public int BidAmount
        {
            get
            {
                return this.bidAmount;
            }
            set
            {
                // The new amount is stored without raising PropertyChanged, so a bound label does
                // not refresh on its own.
                if (this.bidAmount != value)
                {
                    this.bidAmount = value;
                }
            }
        }
        public bool PrimaryPlayer { get; set; }
        public int Priority { get; set; }
        public bool Valid { get; set; }
        public bool AllowEditBidAmount
        {
            get
            {
                // Only codes 1 and 6 allow editing the bid, since a code 6 bid becomes valid once
                // the amount is lowered. Every other code is a state the user cannot change by
                // editing.
                switch (this.InvalidReasonCode)
                {
                    // 1 = Valid
                    // 6 = Bid exceeds FAAB balance, e.g. user will need Edit the FAAB bid amount to make a valid proposal
                    case 1:
                    case 6:
                        return true;
                    default:
                        return false;
                }
            }
        }
        public int InvalidReasonCode { get; set; }
        public string LeaguePlayerAvailabilityImageSourceFilename
        {
            get
            {
                string filename = string.Empty;
                // Code 0 or any unlisted code falls into the unavailable icon, the same as codes 2
                // to 5.
                switch (this.InvalidReasonCode)
                {
                    case 1:
                        filename = "icon_global_available_green.png";
                        break;
                    case 6:
                        filename = "icon_global_available_red.png";
                        break;
                    default:
                        filename = "icon_global_unavailable.png";
                        break;
                }

                return filename;
            }
        }
        public Style LeaguePlayerAvailabilityLabelStyle
        {
            get
            {
                switch (this.InvalidReasonCode)
                {
                    case 1:
                        return Application.Current.Resources["GlobalBidLabelAvailableGreen"] as Style;
                    case 6:
                        return Application.Current.Resources["GlobalBidLabelAvailableRed"] as Style;
                    default:
                        return Application.Current.Resources["GlobalBidLabelUnavailable"] as Style;
                }
            }
        }
        public string InvalidReason
        {
            get
            {
                string invalidReason = string.Empty;
                // Code 1 and any unknown code give an empty string. Code 6 has text here but
                // DisplayInvalidReason hides it, because the red icon and style mark it instead.
                switch (this.InvalidReasonCode)
                {
                    case 2:
                        invalidReason = "Not a free agent";
                        break;
                    case 3:
                        invalidReason = "Dropped this week";
                        break;
                    case 4:
                        invalidReason = "Plays before FAAB locks";
                        break;
                    case 5:
                        invalidReason = "Dropped after week 10";
                        break;
                    case 6:
                        invalidReason = "Bid exceed FAAB balance";
                        break;
                    default:
                        break;
                }
                return invalidReason;
            }
        }
        public bool DisplayInvalidReason
        {
            get
            {
                bool displayInvalidReason = false;
                // Only codes 2 to 5 show a reason. Codes 1 and 6 and any others stay hidden.
                switch (this.InvalidReasonCode)
                {
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        displayInvalidReason = true;
                        break;
                    default:
                        break;
                }
                return displayInvalidReason;
            }
        }
        // Shared - End

        //Constructors
        public ProposedLeagueBidGroup_RequestedPlayer()
        {
        }
        public ProposedLeagueBidGroup_RequestedPlayer(int leagueID, GlobalBidGroupRequestedPlayer requestedPlayer, int bidAmount, bool primaryPlayer, int priority, ProposedLeagueBidGroupValidationResult validationResult)
        {
            this.LeagueID = leagueID;
            this.PlayerID = requestedPlayer.PlayerID;
            this.PlayerName = requestedPlayer.PlayerName;
            this.BidAmount = bidAmount;
            this.PrimaryPlayer = primaryPlayer;
            this.Priority = priority;
            // Valid and InvalidReasonCode come from the same result but are stored separately.
            // Validation counts Valid, while availability, icons and styles use the code.
            this.Valid = validationResult.IsValid;
            this.InvalidReasonCode = validationResult.ValidationReasonCode;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class ProposedLeagueBidGroup_DropPlayer
    {

        // Shared - Begin
        public int LeagueID { get; set; }
        public String PlayerID { get; set; }
        public String PlayerName { get; set; }
        public String Position { get; set; }
        public Style PositionColorStyle
        {
            get
            {

                // Position must be non-null because Trim throws on null. Unlisted positions fall
                // back to the FLEX style.
                string pos = this.Position.Trim();
                switch (pos)
                {
                    case "QB":
                        return Application.Current.Resources["PosColorQB"] as Style;
                    case "RB":
                        return Application.Current.Resources["PosColorRB"] as Style;
                    case "WR":
                        return Application.Current.Resources["PosColorWR"] as Style;
                    case "TE":
                        return Application.Current.Resources["PosColorTE"] as Style;
                    case "PK":
                        return Application.Current.Resources["PosColorPK"] as Style;
                    case "DF":
                        return Application.Current.Resources["PosColorDST"] as Style;
                    case "FLEX":
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                    case "SUPERFLEX":
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                    default:
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                }
            }
        }
        public int Priority { get; set; }
        public bool Valid { get; set; }
        public int InvalidReasonCode { get; set; }
        public Style LeaguePlayerAvailabilityLabelStyle
        {
            get
            {
                // For drop players, code 1 maps to GlobalBidLabelUnavailable, and every other code
                // maps to a different key, GlobalBidPlayerLabelUnavailable.
                switch (this.InvalidReasonCode)
                {
                    case 1:
                        return Application.Current.Resources["GlobalBidLabelUnavailable"] as Style;
                    default:
                        return Application.Current.Resources["GlobalBidPlayerLabelUnavailable"] as Style;
                }
            }
        }
        public string PriorityLabel
        {
            get
            {
                // Priority 0 shows as a blank label rather than "0".
                if (this.Priority == 0)
                {
                    return string.Empty;
                }
                else
                {
                    return this.Priority.ToString();
                }
            }
        }
        public bool ShowUpButton { get; set; }
        public bool ShowDownButton { get; set; }
        // Shared - End

        public ProposedLeagueBidGroup_DropPlayer Copy()
        {
            // MemberwiseClone makes a shallow copy. Field values are copied and reference members
            // are shared with the source.
            return (ProposedLeagueBidGroup_DropPlayer)this.MemberwiseClone();
        }

        //Constructors
        public ProposedLeagueBidGroup_DropPlayer()
        {
        }
        public ProposedLeagueBidGroup_DropPlayer(int leagueID, GlobalBidGroupDropPlayer dropPlayer, int priority, ProposedLeagueBidGroupValidationResult validationResult)
        {
            this.LeagueID = leagueID;
            this.PlayerID = dropPlayer.PlayerID;
            this.PlayerName = dropPlayer.PlayerName;
            this.Priority = priority;
            this.Valid = validationResult.IsValid;
            this.InvalidReasonCode = validationResult.ValidationReasonCode;
        }
        public ProposedLeagueBidGroup_DropPlayer(int leagueID, CreateGlobalBidGroupVM_RosteredPlayer rosteredPlayer, int priority)
        {
            this.LeagueID = leagueID;
            this.PlayerID = rosteredPlayer.PlayerID;
            this.PlayerName = rosteredPlayer.PlayerName;
            this.Priority = priority;
            // A player taken straight from the user's roster is treated as a valid drop with code
            // 1, without running any validation.
            this.Valid = true;
            this.InvalidReasonCode = 1;
        }
    }
    /// <summary>
    /// Tracks the valid / invalid state of a proposed requested or drop player.  Message is not used in place of a reasoncode because it makes things harder when not just displaying it and we need to do comparisons against it to figure out what to display on the users screen.
    /// </summary>
    public class ProposedLeagueBidGroupValidationResult
    {
        public bool IsValid { get; set; }
        public int ValidationReasonCode { get; set; }
        /// <summary>
        /// By default the result is invalid with code 0. Code 0 falls into the "unavailable"
        /// default branches of the display properties.
        /// </summary>
        public ProposedLeagueBidGroupValidationResult()
        {
            this.IsValid = false;
            this.ValidationReasonCode = 0;
        }
        /// <summary>
        /// A result built from a code alone is always invalid, whatever the code is.
        /// </summary>
        public ProposedLeagueBidGroupValidationResult(int validationReasonCode)
        {
            this.IsValid = false;
            this.ValidationReasonCode = validationReasonCode;
        }
        public ProposedLeagueBidGroupValidationResult(bool isValid, int validationReasonCode)
        {
            this.IsValid = isValid;
            this.ValidationReasonCode = validationReasonCode;
        }
    }

    // Review Proposed Create Global Bid Group - End
}
