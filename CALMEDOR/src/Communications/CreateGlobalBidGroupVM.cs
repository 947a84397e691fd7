/*
 * Supplies the view-model data for building a global bid group across a user's leagues: free
 * agents that can be added, rostered players that can be dropped, and one proposed bid group per
 * league team. ProposedLeagueBidGroupsForGlobalBidGroup holds the proposed bid groups.
 * GetUsersTeamsByLeagueTypeGroup sorts them into league-type-group containers, calling
 * ValidateForCreation on each one to decide whether it is listed. The containers then work out
 * list-view heights from their player counts. Player styles come from
 * Application.Current.Resources and headshot paths from SiteSettings.PlayerHeadshotsFolder, so
 * both must be ready before these getters run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Communications
{
    public partial class CreateGlobalBidGroupVM_FreeAgent : ObservableObject
    {
        //Managed Ppties//
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowAddButton))]
        public bool addedToGlobalBidGroup;

        //Other Ppties//
        public int NumLeaguesAvailableIn { get; set; }
        /// <summary>
        /// Number of the user's leagues, used as the denominator of the detailed text below.
        /// </summary>
        public int NumUsersLeagues { get; set; }
        /// <summary>
        /// Joins the two counts with a slash, for example 3 available out of 5 leagues gives "3/5";
        /// nothing checks that the first count is at most the second.
        /// </summary>
        public string NumLeaguesAvailableInDetailed { get { return (NumLeaguesAvailableIn.ToString() + "/" + NumUsersLeagues.ToString()); } }
        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NFLTeam { get; set; }
        public string Position { get; set; }
        /// <summary>
        /// Trims Position before matching, so "QB " still picks PosColorQB; a null Position throws
        /// on Trim. DF maps to the PosColorDST key.
        /// </summary>
        public Style PositionColorStyle
        {
            get
            {
                switch(this.Position.Trim())
                {
                    case "QB": return (Style)Application.Current.Resources["PosColorQB"];
                    case "RB": return (Style)Application.Current.Resources["PosColorRB"];
                    case "WR": return (Style)Application.Current.Resources["PosColorWR"];
                    case "TE": return (Style)Application.Current.Resources["PosColorTE"];
                    case "PK": return (Style)Application.Current.Resources["PosColorPK"];
                    case "DF": return (Style)Application.Current.Resources["PosColorDST"];
                    case "FLEX": return (Style)Application.Current.Resources["PosColorFLEX"];
                    case "SUPERFLEX": return (Style)Application.Current.Resources["PosColorFLEX"];
                    // FLEX, SUPERFLEX and any unrecognised position share the PosColorFLEX style,
                    // so a new position gets that colour until it has its own case.
                    default: return (Style)Application.Current.Resources["PosColorFLEX"];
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
        public int OpponentPositionRank { get; set; }
        public decimal PercentageOwned { get; set; }
        public decimal PercentageStarted { get; set; }
        public int YearsPro { get; set; }
        public int PositionRank { get; set; }
        public int CALMEDORLockReasonCode { get; set; }
        public string CALMEDORLockGameDay { get; set; }
        /// <summary>
        /// Uses an exact, untrimmed comparison with "DF". A defense is shown by FirstName alone;
        /// any other position gives "First Last", with a single space even when LastName is empty.
        /// </summary>
        public string FullName
        {
            get
            {
                if (this.Position == "DF") { return this.FirstName; }
                else { return this.FirstName + " " + this.LastName; }
            }
        }
        /// <summary>
        /// Builds the image path from the shared headshots folder. A defense uses the trimmed team
        /// code plus ".png", so NFLTeam " KC" gives folder + "KC.png". Other players use the
        /// trimmed SportsDataForeignKey plus ".jpg". A defense with a null NFLTeam throws.
        /// </summary>
        public string HeadshotImageUrl
        {
          get
          {
            var imageUrl = SiteSettings.PlayerHeadshotsFolder;
            if (this.Position == "DF") { imageUrl = imageUrl + this.NFLTeam.Trim() + ".png"; }
            else
            {
              // With no foreign key the whole path is replaced by a bare file name, with no folder
              // prefix, so the image is resolved as a local resource.
              if (String.IsNullOrEmpty(SportsDataForeignKey)) { imageUrl = "anonymous_player.png"; }
              else { imageUrl = imageUrl + SportsDataForeignKey.Trim() + ".jpg"; }
            }
            return imageUrl;
          }
        }
        public int GlobalBidGroupID { get; set; }
        public int LeagueID { get; set; }
        public int BidAmount { get; set; }
        public string PlayerName { get; set; }
        /// <summary>
        /// Always the inverse of AddedToGlobalBidGroup. The NotifyPropertyChangedFor attribute on
        /// that field raises a change for this property whenever the flag is set, so a bound Add
        /// button hides as soon as the player is added.
        /// </summary>
        public bool ShowAddButton { get { return !this.AddedToGlobalBidGroup; } }

        //--Local Ppties--//
        [ObservableProperty]
        public string addButtonLabel = string.Empty;

        /// <summary>
        /// Read from the application resources once, when each instance is constructed, so
        /// Application.Current must exist by then. The 'as' cast leaves null if that resource is
        /// not a Style.
        /// </summary>
        [ObservableProperty]
        public Style addButtonStyle = Application.Current.Resources["SetLineupMoveButton"] as Style;
        //--Local Ppties--//
    }

    public partial class CreateGlobalBidGroupVM_RosteredPlayer : ObservableObject
    {
        //Managed Ppties//
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowDropButton))]
        public bool addedToGlobalBidGroup;

        //Other Ppties//
        public int NumLeaguesOnUsersTeamRoster { get; set; }
        public int NumUsersLeagues { get; set; }
        /// <summary>
        /// Same "n/m" format as for free agents, but counts the leagues where this player is on the
        /// user's roster.
        /// </summary>
        public string NumLeaguesOnUsersTeamRosterDetailed { get { return (NumLeaguesOnUsersTeamRoster.ToString() + "/" + NumUsersLeagues.ToString()); } }
        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NFLTeam { get; set; }
        public string Position { get; set; }
        /// <summary>
        /// Same position-to-style mapping as the free-agent class, including the trim and the FLEX
        /// fallback; a change to one should be mirrored in the other.
        /// </summary>
        public Style PositionColorStyle
        {
            get
            {
                switch (this.Position.Trim())
                {
                    case "QB": return (Style)Application.Current.Resources["PosColorQB"];
                    case "RB": return (Style)Application.Current.Resources["PosColorRB"];
                    case "WR": return (Style)Application.Current.Resources["PosColorWR"];
                    case "TE": return (Style)Application.Current.Resources["PosColorTE"];
                    case "PK": return (Style)Application.Current.Resources["PosColorPK"];
                    case "DF": return (Style)Application.Current.Resources["PosColorDST"];
                    case "FLEX": return (Style)Application.Current.Resources["PosColorFLEX"];
                    case "SUPERFLEX": return (Style)Application.Current.Resources["PosColorFLEX"];
                    default: return (Style)Application.Current.Resources["PosColorFLEX"];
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
        public int OpponentPositionRank { get; set; }
        public decimal PercentageOwned { get; set; }
        public decimal PercentageStarted { get; set; }
        public int YearsPro { get; set; }
        public int PositionRank { get; set; }
        public string FullName
        {
            get
            {
                if (this.Position == "DF") { return this.FirstName; }
                else { return this.FirstName + " " + this.LastName; }
            }
        }
        /// <summary>
        /// Same path rules as the free-agent headshot: a team .png for DF, a foreign-key .jpg
        /// otherwise, or the bare anonymous image when the key is null or empty.
        /// </summary>
        public string HeadshotImageUrl
        {
          get
          {
            var imageUrl = SiteSettings.PlayerHeadshotsFolder;
            if (this.Position == "DF") { imageUrl = imageUrl + this.NFLTeam.Trim() + ".png"; }
            else
            {
              if (String.IsNullOrEmpty(SportsDataForeignKey)) { imageUrl = "anonymous_player.png"; }
              else { imageUrl = imageUrl + SportsDataForeignKey.Trim() + ".jpg"; }
            }
            return imageUrl;
          }
        }
        public int GlobalBidGroupID { get; set; }
        public int LeagueID { get; set; }
        public string PlayerName { get; set; }
        /// <summary>
        /// Inverse of AddedToGlobalBidGroup, refreshed through the attribute on that field, so the
        /// Drop button disappears once the player is in the group.
        /// </summary>
        public bool ShowDropButton { get { return !this.AddedToGlobalBidGroup; } }

        //Other Methods//
        public CreateGlobalBidGroupVM_RosteredPlayer Copy()
        {
            // MemberwiseClone makes a shallow copy: every field is copied, including the
            // observable backing field and the base class's PropertyChanged delegate. Handlers
            // attached before the copy are therefore also attached to the clone.
            var copy = (CreateGlobalBidGroupVM_RosteredPlayer)this.MemberwiseClone();
            return copy;
        }
        //Other Methods//
    }

    public partial class CreateGlobalBidGroupVM_LeagueTypeGroup : ObservableObject
    {
        //Managed Ppties//
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(UsersTeamsBidGroups))]
        [NotifyPropertyChangedFor(nameof(ReviewProposedBidGroupsListViewHeight))]
        public int updateCounter;

        //Other Ppties//
        public int CALMEDORLeagueTypeGroupID { get; set; }
        public string CALMEDORLeagueTypeGroupName { get; set; }
        /// <summary>
        /// False only for group ID 0, which is the single "ALL" group
        /// GetUsersTeamsByLeagueTypeGroup builds when ordering by the user's sort order; headers
        /// show only for real league type groups.
        /// </summary>
        public bool ShowLeagueTypeHeaders {  get { return (this.CALMEDORLeagueTypeGroupID != 0); } }

        public List<CreateGlobalBidGroupVM_UsersTeam> UsersTeams { get; set; }
        /// <summary>
        /// Plain List mutations raise no change notifications. Bumping UpdateCounter makes the view
        /// re-read this list and the review height, so the counter should be changed after items
        /// are added or removed.
        /// </summary>
        public List<ProposedLeagueBidGroup> UsersTeamsBidGroups { get; set; }
        /// <summary>
        /// Header of 40 plus 47 per team row, so 3 teams give 40 + 141 = 181. This counts
        /// UsersTeams, which GetUsersTeamsByLeagueTypeGroup never fills; it fills only
        /// UsersTeamsBidGroups.
        /// </summary>
        public int ListViewHeight { get { return (40 + (this.UsersTeams.Count * 47)); } } //40px for ListViewHeader, 47px for ListViewRow - From xaml file

        /// <summary>
        /// Adds up an estimated pixel height for every proposed bid group and then adds the header
        /// once. An empty list returns just 32.
        /// </summary>
        public int ReviewProposedBidGroupsListViewHeight
        {
            get
            {
                var boundByHeaderRowHeight = 32; //32px for ListViewHeader - From xaml file
                var totalListViewHeight = 0;
                foreach (var proposedLeagueBidGroup in UsersTeamsBidGroups)
                {
                    // Each bid group starts at 174 and grows per row. For example, 2 primary, 1
                    // contingency and 1 drop player give 174 + 48 + 22 + 28 = 272, so one such
                    // group yields 32 + 272 = 304.
                    var testListViewHeight = 174;
                    testListViewHeight += (24 * proposedLeagueBidGroup.PrimaryPlayers.Count);
                    testListViewHeight += (22 * proposedLeagueBidGroup.ContingencyPlayers.Count);
                    testListViewHeight += (28 * proposedLeagueBidGroup.DropPlayers.Count);
                    totalListViewHeight += testListViewHeight;
                }
                return boundByHeaderRowHeight + totalListViewHeight;
            }
        }

        //Constructors//
        public CreateGlobalBidGroupVM_LeagueTypeGroup()
        {
            // Both lists start empty rather than null, so the height getters and the grouping code
            // can add to them and count them without null checks.
            UsersTeams = new List<CreateGlobalBidGroupVM_UsersTeam>();
            UsersTeamsBidGroups = new List<ProposedLeagueBidGroup>();
        }
        public CreateGlobalBidGroupVM_LeagueTypeGroup(int calmedorLeagueTypeGroupID, string calmedorLeagueTypeGroupName)
        {
            this.CALMEDORLeagueTypeGroupID = calmedorLeagueTypeGroupID;
            this.CALMEDORLeagueTypeGroupName = calmedorLeagueTypeGroupName;
            UsersTeams = new List<CreateGlobalBidGroupVM_UsersTeam>();
            UsersTeamsBidGroups = new List<ProposedLeagueBidGroup>();
        }
        /// <summary>
        /// Copies only the ID and name. The new instance gets fresh empty lists and does not share
        /// the source's teams or bid groups.
        /// </summary>
        public CreateGlobalBidGroupVM_LeagueTypeGroup(CreateGlobalBidGroupVM_LeagueTypeGroup group)
        {
            this.CALMEDORLeagueTypeGroupID = group.CALMEDORLeagueTypeGroupID;
            this.CALMEDORLeagueTypeGroupName = group.CALMEDORLeagueTypeGroupName;
            UsersTeams = new List<CreateGlobalBidGroupVM_UsersTeam>();
            UsersTeamsBidGroups = new List<ProposedLeagueBidGroup>();
        }
        //Constructors//
    }

    /// <summary>
    /// Carries the sets of teams used to assemble proposed bid groups, plus amendment records. All
    /// four lists are created empty so callers can add to them right away.
    /// </summary>
    public class ProposedLeagueBidGroupsForGlobalBidGroupData
    {
        //Ppties//
        public List<CreateGlobalBidGroupVM_UsersTeam> UsersTeams { get; set; }
        public List<CreateGlobalBidGroupVM_UsersTeam> LeaguesRequestedPlayersIn { get; set; }
        public List<CreateGlobalBidGroupVM_UsersTeam> LeaguesDropPlayersIn { get; set; }
        public List<ProposedLeagueBidGroup_Ammendment> Ammendments { get; set; }

        //Ctors//
        public ProposedLeagueBidGroupsForGlobalBidGroupData()
        {
            UsersTeams = new List<CreateGlobalBidGroupVM_UsersTeam>();
            LeaguesRequestedPlayersIn = new List<CreateGlobalBidGroupVM_UsersTeam>();
            LeaguesDropPlayersIn = new List<CreateGlobalBidGroupVM_UsersTeam>();
            Ammendments = new List<ProposedLeagueBidGroup_Ammendment>();
        }
    }

    /// <summary>
    /// The parameterless constructor leaves SystemBiddingState and Summary null; only the
    /// state-taking constructor also builds the Summary from that state.
    /// </summary>
    public class ProposedLeagueBidGroupsForGlobalBidGroup
    {
        //Ppties//
        public SystemBiddingState SystemBiddingState { get; set; }
        public CreateLeagueBidGroupsVM Summary { get; set; }
        public List<ProposedLeagueBidGroup> BidGroups { get; set; }

        //Ctors//
        public ProposedLeagueBidGroupsForGlobalBidGroup()
        {
            BidGroups = new List<ProposedLeagueBidGroup>();
        }
        public ProposedLeagueBidGroupsForGlobalBidGroup(SystemBiddingState systemBiddingState)
        {
            this.SystemBiddingState = systemBiddingState;
            this.Summary = new CreateLeagueBidGroupsVM(systemBiddingState);
            BidGroups = new List<ProposedLeagueBidGroup>();
        }

        //Other Methods//
        public List<CreateGlobalBidGroupVM_LeagueTypeGroup> GetUsersTeamsByLeagueTypeGroup(bool orderByUsersSortOrder, bool hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers)
        {
            // The result is either one "ALL" group or one group per league type group ID,
            // depending on orderByUsersSortOrder.
            var usersTeamsByLeagueTypeGroup = new List<CreateGlobalBidGroupVM_LeagueTypeGroup>();
            if (orderByUsersSortOrder)
            {
                var usersTeamsByLeagueTypeGroup_allLeagues = new CreateGlobalBidGroupVM_LeagueTypeGroup(0, "ALL");
                // Sorts by the team's UsersSortOrder, breaking ties by LeagueID; Team must be
                // non-null on every bid group here.
                var orderedProposedLeagueBidGroups = BidGroups.OrderBy(x => x.Team.UsersSortOrder).ThenBy(y => y.Team.LeagueID);
                foreach (var l in orderedProposedLeagueBidGroups)
                {
                    // Validation runs for every bid group, even when the hide flag is false and
                    // the result is not needed.
                    var validationResult = l.ValidateForCreation();
                    // With the hide flag off, every bid group is kept. With it on, a group is kept
                    // only when it has a primary player with reason code 1 or 6.
                    var addToUsersTeamsBidGroupsList = (!hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers || validationResult.AvailableRequestedPlayer);
                    if (addToUsersTeamsBidGroupsList) { usersTeamsByLeagueTypeGroup_allLeagues.UsersTeamsBidGroups.Add(l); }
                }
                // The "ALL" container is returned only if something passed the filter, so the
                // method can return an empty list.
                if (usersTeamsByLeagueTypeGroup_allLeagues.UsersTeamsBidGroups.Count > 0) { usersTeamsByLeagueTypeGroup.Add(usersTeamsByLeagueTypeGroup_allLeagues); }
            }
            else
            {
                // Containers are created in the order each league type group ID first appears in
                // BidGroups, and each takes its name from the first bid group seen with that ID.
                foreach (var bidGroupForLeagueTeam in BidGroups)
                {
                    // A linear search of the containers built so far; this is fine for the few
                    // league type groups a user has.
                    var usersTeamsByLeagueTypeGroup_forLeagueType = usersTeamsByLeagueTypeGroup.Find(x => x.CALMEDORLeagueTypeGroupID == bidGroupForLeagueTeam.Team.CALMEDORLeagueTypeGroupID);
                    if (usersTeamsByLeagueTypeGroup_forLeagueType == null)
                    {
                        usersTeamsByLeagueTypeGroup_forLeagueType = new CreateGlobalBidGroupVM_LeagueTypeGroup(bidGroupForLeagueTeam.Team.CALMEDORLeagueTypeGroupID, bidGroupForLeagueTeam.Team.CALMEDORLeagueTypeGroupName);
                        // The container is added before the filter runs, so in this branch a
                        // league type group can be returned with an empty UsersTeamsBidGroups
                        // list, unlike the "ALL" branch.
                        usersTeamsByLeagueTypeGroup.Add(usersTeamsByLeagueTypeGroup_forLeagueType);
                    }
                    var validationResult = bidGroupForLeagueTeam.ValidateForCreation();
                    var addToUsersTeamsBidGroupsList = (!hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers || validationResult.AvailableRequestedPlayer);
                    if (addToUsersTeamsBidGroupsList) { usersTeamsByLeagueTypeGroup_forLeagueType.UsersTeamsBidGroups.Add(bidGroupForLeagueTeam); }
                }
            }
            // The bid group objects are shared with BidGroups, not copied, so changes made through
            // the grouped view show up in BidGroups too.
            return usersTeamsByLeagueTypeGroup;
        }
        //Other Methods//
    }

    public partial class ProposedLeagueBidGroup : ObservableObject
    {
        //Managed Ppties//
        [ObservableProperty]
        public bool excludeFromBidGroupCreation;

        //Other Ppties//
        public CreateGlobalBidGroupVM_UsersTeam Team { get; set; }
        public List<ProposedLeagueBidGroup_RequestedPlayer> PrimaryPlayers { get; set; }
        public List<ProposedLeagueBidGroup_RequestedPlayer> ContingencyPlayers { get; set; }
        public List<ProposedLeagueBidGroup_DropPlayer> DropPlayers { get; set; }
        /// <summary>
        /// The section IDs depend only on LeagueID, for example league 12 gives
        /// "proposedLeagueBidGroup_12_PrimaryPlayers", so they are unique only while each league
        /// has one proposed bid group.
        /// </summary>
        public string PrimaryPlayersSectionID { get { return "proposedLeagueBidGroup_" + this.Team.LeagueID.ToString() + "_PrimaryPlayers"; } }
        public string ContingencyPlayersSectionID { get { return "proposedLeagueBidGroup_" + this.Team.LeagueID.ToString() + "_ContingencyPlayers"; } }
        public string DropPlayersSectionID { get { return "proposedLeagueBidGroup_" + this.Team.LeagueID.ToString() + "_DropPlayers"; } }

        //Ctors//
        public ProposedLeagueBidGroup()
        {
            PrimaryPlayers = new List<ProposedLeagueBidGroup_RequestedPlayer>();
            ContingencyPlayers = new List<ProposedLeagueBidGroup_RequestedPlayer>();
            DropPlayers = new List<ProposedLeagueBidGroup_DropPlayer>();
        }

        //Other Methods//
        public ProposedLeagueBidGroup_ValidationResult ValidateForCreation()
        {
            // Flags that are not set below keep their default values.
            var validationResult = new ProposedLeagueBidGroup_ValidationResult();

            //Calculate Combatants//
            var numValidRequestedPlayers = 0;
            var validPrimaryRequestedPlayers = this.PrimaryPlayers.FindAll(pp => pp.Valid == true);
            // Only valid primary players count, so ValidForCreation is true exactly when at least
            // one primary player has Valid set.
            numValidRequestedPlayers += validPrimaryRequestedPlayers.Count;
            var validContingencyRequestedPlayers = this.ContingencyPlayers.FindAll(pp => pp.Valid == true);

            var numValidDropPlayers = 0;
            var validDropPlayers = this.DropPlayers.FindAll(pp => pp.Valid == true);
            // A group with no valid drop players and no open roster spot is flagged
            // NoDropPlayersWithoutOpenRosterSpot; that flag on its own does not change
            // ValidForCreation.
            numValidDropPlayers += validDropPlayers.Count;

            //Calculate Validation Results//
            //We should never pass in a proposed Bid Group that has no dropplayers without ORS//
            if (numValidDropPlayers == 0 && this.Team.OpenRosterSpot == false) { validationResult.NoDropPlayersWithoutOpenRosterSpot = true; }

            //We should never pass in a proposed Bid Group that has no valid requested players - these are removed before passing in//
            if (numValidRequestedPlayers == 0) { validationResult.NoValidRequestedPlayer = true; validationResult.ValidForCreation = false; }
            else { validationResult.ValidForCreation = true; }

            //Determine if we should show this propsed bid group in re-review non-skill based code list - in that case, no valid requested players is irrelevant//
            var availableRequestedPlayers = this.PrimaryPlayers.FindAll(pp => (pp.InvalidReasonCode == 1 || pp.InvalidReasonCode == 6)); //1 - Clear to move //6 - Requested player became available when the system timer stopped//
            // Counts primary players by reason code alone, whatever their Valid flag, so a group
            // can be invalid for creation but still report an available requested player.
            var numAvailable = availableRequestedPlayers.Count;
            validationResult.AvailableRequestedPlayer = (numAvailable > 0);

            // GetUsersTeamsByLeagueTypeGroup reads only AvailableRequestedPlayer from this result;
            // the other flags are for other callers.
            return validationResult;
        }
        //Other Methods//
    }
}
