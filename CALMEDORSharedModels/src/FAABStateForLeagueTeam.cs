/*
 * Holds one league team's free-agent bidding snapshot and the bid groups edited within it, and
 * converts each bid group to and from delimited strings. A BidGroup owns a requested-player list
 * (one flagged primary, the rest contingencies) and a drop-player list. SortPlayersByPriority
 * renumbers both lists, Validate checks bids against a balance, and DeepCopy gives an independent
 * copy to edit. BidGroupSerialized and the string constructor share the "ID:requested|…:drop|…"
 * format, while the two ForSaving properties use a separate ';'-joined format. Names and positions
 * are carried in none of these strings, and FillPlayerDetails restores them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CALMEDOR.Shared.Models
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

    public class BidGroup
    {
        public int BidGroupID { get; set; }
        public List<BidGroupRequestedPlayer> BidGroupRequestedPlayers { get; set; }
        public List<BidGroupDropPlayer> BidGroupDropPlayers { get; set; }
        public bool CreatedFromGlobalBidGroup { get; set; }
        /// <summary>
        /// Computed inverse with no setter, so it always mirrors CreatedFromGlobalBidGroup.
        /// </summary>
        public bool NotCreatedFromGlobalBidGroup { get { return !CreatedFromGlobalBidGroup; } }
        public int GlobalBidGroupID { get; set; }
        public string GlobalBidGroupRef { get; set; }
        public BidGroupRequestedPlayer PrimaryPlayer
        {
            get
            {
                // Find returns the first requested player with PrimaryPlayer set, or null when
                // none is flagged; if several are flagged, only the first in list order is
                // returned.
                return BidGroupRequestedPlayers.Find(rp => rp.PrimaryPlayer);
            }
        }
        public List<BidGroupRequestedPlayer> ContingencyPlayers
        {
            get
            {
                // FindAll builds a new list in current order, so adding to or removing from the
                // result does not change the group.
                return BidGroupRequestedPlayers.FindAll(rp => !rp.PrimaryPlayer);
            }
        }
        /// <summary>
        /// Builds "ID:requested:drop", with each section's entries joined by '|'. The counter i is
        /// compared to Count so that no separator follows the last entry. Example: ID 7, requested
        /// (primary, priority 1, "P1", bid 10) and (priority 2, "P2", bid 5), and drop (priority 1,
        /// "D1") give "7:1_1_P1_10|0_2_P2_5:1_D1".
        /// </summary>
        public string BidGroupSerialized
        {
            get
            {
                int i = 1;
                string serializedStr = String.Empty;
                serializedStr = BidGroupID.ToString() + ":";
                foreach (BidGroupRequestedPlayer rp in BidGroupRequestedPlayers)
                {
                    serializedStr += rp.Serialized;

                    if (i != BidGroupRequestedPlayers.Count)
                        serializedStr += "|";
                    i++;
                }
                serializedStr += ":";
                i = 1;
                foreach (BidGroupDropPlayer dp in BidGroupDropPlayers)
                {
                    serializedStr += dp.Serialized;

                    if (i != BidGroupDropPlayers.Count)
                        serializedStr += "|";
                    i++;
                }
                return serializedStr;
            }
        }

        /// <summary>
        /// Entries are "priority_bid_playerID" joined by ';'. This differs from Serialized in field
        /// order and has no primary flag, so the string constructor cannot read it. With the
        /// players above it gives "1_10_P1;2_5_P2".
        /// </summary>
        public string RequestedPlayersSerializedForSaving
        {
            get
            {
                int i = 1;
                string serializedStr = String.Empty;
                foreach (BidGroupRequestedPlayer rp in BidGroupRequestedPlayers)
                {
                    serializedStr += rp.Priority.ToString() + "_" + rp.BidAmount.ToString() + "_" + rp.PlayerID;

                    if (i != BidGroupRequestedPlayers.Count)
                        serializedStr += ";";
                    i++;
                }
                return serializedStr;
            }
        }

        /// <summary>
        /// Entries are "priority_playerID" joined by ';'. The drop player above gives "1_D1", and
        /// an empty list gives an empty string.
        /// </summary>
        public string DropPlayersSerializedForSaving
        {
            get
            {
                int i = 1;
                string serializedStr = String.Empty;
                foreach (BidGroupDropPlayer dp in BidGroupDropPlayers)
                {
                    serializedStr += dp.Priority.ToString() + "_" + dp.PlayerID;

                    if (i != BidGroupDropPlayers.Count)
                        serializedStr += ";";
                    i++;
                }
                return serializedStr;
            }
        }


        /// <summary>
        /// MemberwiseClone copies the scalar fields; both lists are then replaced by new lists of
        /// per-player copies, so reordering or editing the copy leaves this group unchanged. A
        /// player's Copy is memberwise too, which suffices because its fields are strings, ints and
        /// bools.
        /// </summary>
        public BidGroup DeepCopy()
        {
            BidGroup copy = (BidGroup)this.MemberwiseClone();

            List<BidGroupRequestedPlayer> reqPlayersCopy = new List<BidGroupRequestedPlayer>();
            List<BidGroupDropPlayer> dropPlayersCopy = new List<BidGroupDropPlayer>();

            foreach (BidGroupRequestedPlayer rp in BidGroupRequestedPlayers)
            {
                BidGroupRequestedPlayer rpCopy = rp.Copy();
                reqPlayersCopy.Add(rpCopy);
            }
            foreach (BidGroupDropPlayer dp in BidGroupDropPlayers)
            {
                BidGroupDropPlayer dpCopy = dp.Copy();
                dropPlayersCopy.Add(dpCopy);
            }

            copy.BidGroupRequestedPlayers = reqPlayersCopy;
            copy.BidGroupDropPlayers = dropPlayersCopy;

            return copy;
        }
        /// <summary>
        /// Sorts each list by its current Priority and renumbers it 1..n, which closes gaps and
        /// separates duplicates. Example: 3, 7, 7 become 1, 2, 3. List.Sort is not stable, so which
        /// 7 becomes 2 is not fixed.
        /// </summary>
        public void SortPlayersByPriority()
        {
            BidGroupRequestedPlayers.Sort((x, y) => x.Priority.CompareTo(y.Priority));
            int i = 1;

            foreach (BidGroupRequestedPlayer rp in BidGroupRequestedPlayers)
            {
                rp.Priority = i;
                i++;
            }
            BidGroupDropPlayers.Sort((x, y) => x.Priority.CompareTo(y.Priority));

            i = 1;

            foreach (BidGroupDropPlayer dp in BidGroupDropPlayers)
            {
                dp.Priority = i;
                i++;
            }
            // Runs after renumbering, so position matches Priority: the first entry hides its up
            // button, the last hides its down button, and a single entry shows neither.
            i = 1;

            foreach (BidGroupRequestedPlayer rp in BidGroupRequestedPlayers)
            {
                rp.ShowUpButton = (i > 1);
                rp.ShowDownButton = (i < BidGroupRequestedPlayers.Count);
                i++;
            }
            i = 1;
            foreach (BidGroupDropPlayer dp in BidGroupDropPlayers)
            {
                dp.ShowUpButton = (i > 1);
                dp.ShowDownButton = (i < BidGroupDropPlayers.Count);
                i++;
            }
        }

        /// <summary>
        /// Returns 1 when valid, 2 when no players are requested, 3 when any bid is below 1 or
        /// above faabBalance, and 4 when a later bid exceeds the first player's. The first player
        /// is taken by list position, so sort by priority before calling. With balance 20, bids 10
        /// and 12 return 4; bids 10 and 25 return 3, because the range check runs first for each
        /// player.
        /// </summary>
        public int Validate(int faabBalance)
        {
            if (BidGroupRequestedPlayers.Count <= 0)
            {
                return 2;
            }
            int i = 1;
            int maxAllowed = BidGroupRequestedPlayers[0].BidAmount;
            foreach (BidGroupRequestedPlayer rp in BidGroupRequestedPlayers)
            {
                if (rp.BidAmount < 1 || rp.BidAmount > faabBalance)
                {
                    return 3;
                }
                if (i > 1 && rp.BidAmount > maxAllowed)
                {
                    return 4;
                }
                i++;
            }
            return 1;
        }

        /// <summary>
        /// Leaves both lists null; they must be set before the serializing, sorting, copying or
        /// validating members run.
        /// </summary>
        public BidGroup()
        { }

        /// <summary>
        /// Parses the BidGroupSerialized format. Names and positions stay null until
        /// FillPlayerDetails is called, and null or empty input leaves ID 0 and both lists empty.
        /// </summary>
        public BidGroup(string serializedBidGroup)
        {
            BidGroupID = 0;
            BidGroupRequestedPlayers = new List<BidGroupRequestedPlayer>();
            BidGroupDropPlayers = new List<BidGroupDropPlayer>();

            if (String.IsNullOrEmpty(serializedBidGroup))
            {
                return;
            }
            // Gates each later section: a non-numeric ID reads no players, and a malformed
            // requested entry keeps the drop section from being read.
            bool successfullyDeserialized = false;
            string[] parts = serializedBidGroup.Split(':');

            if (parts.Length > 0)
            {
                int bidGroupID = 0;

                if (Int32.TryParse(parts[0], out bidGroupID))
                {
                    successfullyDeserialized = true;
                    BidGroupID = bidGroupID;
                }
            }
            if (successfullyDeserialized && parts.Length > 1)
            {
                string[] bidGroupSerialized = parts[1].Split('|');

                foreach (string serializedRP in bidGroupSerialized)
                {
                    string[] reqPlayerParts = serializedRP.Split('_');

                    // Exactly four '_' fields are required, so player IDs must not contain '_',
                    // '|' or ':'. Entries parsed before a malformed one stay in the list.
                    // Non-numeric priority or bid text makes Convert.ToInt32 throw
                    // FormatException.
                    if (reqPlayerParts.Length == 4)
                    {
                        BidGroupRequestedPlayer rp = new BidGroupRequestedPlayer();
                        // Only the exact text "1" marks the primary player; any other value counts
                        // as a contingency.
                        rp.PrimaryPlayer = (reqPlayerParts[0] == "1" ? true : false);
                        rp.Priority = Convert.ToInt32(reqPlayerParts[1]);
                        rp.PlayerID = reqPlayerParts[2];
                        rp.BidAmount = Convert.ToInt32(reqPlayerParts[3]);

                        BidGroupRequestedPlayers.Add(rp);
                    }
                    else
                    {
                        successfullyDeserialized = false;
                        break;
                    }
                }
            }
            if (successfullyDeserialized && parts.Length > 2)
            {
                string[] bidGroupSerialized = parts[2].Split('|');

                foreach (string serializedDP in bidGroupSerialized)
                {
                    string[] dropPlayerParts = serializedDP.Split('_');
                    // A malformed drop entry clears the flag, but the loop continues, so later
                    // well-formed drop entries are still added.
                    if (dropPlayerParts.Length == 2)
                    {
                        BidGroupDropPlayer dp = new BidGroupDropPlayer();
                        dp.Priority = Convert.ToInt32(dropPlayerParts[0]);
                        dp.PlayerID = dropPlayerParts[1];

                        BidGroupDropPlayers.Add(dp);
                    }
                    else
                    {
                        successfullyDeserialized = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the primary flag, priority, ID and bid travel in Serialized; the name, position and
    /// team fields are for display.
    /// </summary>
    public class BidGroupRequestedPlayer
    {
        public int BidGroupID { get; set; }
        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PositionCode { get; set; }
        public string NFLTeam { get; set; }
        public int BidAmount { get; set; }
        public bool PrimaryPlayer { get; set; }
        public int Priority { get; set; }

        public string BidAmountFormattedString
        {
            get
            {
                // "N0" formats with group separators and no decimals in the current culture, so
                // 1500 becomes "1,500 " in English cultures.
                return BidAmount.ToString("N0") + " ";
            }
        }
        public string PlayerNameFormattedString
        {
            get
            {
                if (String.IsNullOrEmpty(PlayerID))
                {
                    return String.Empty;
                }
                return FirstName + " " + LastName + " ";
            }
        }
        public string PositionFormattedString
        {
            get
            {
                if (String.IsNullOrEmpty(PlayerID))
                {
                    return String.Empty;
                }
                return "(" + PositionCode + ") ";
            }
        }
        public string NFLTeamFormattedString
        {
            get
            {
                return NFLTeam;
            }
        }

        public bool ShowUpButton { get; set; }
        public bool ShowDownButton { get; set; }

        public string Serialized
        {
            get
            {
                // Field order is flag, priority, ID, bid, as the BidGroup string constructor
                // expects: a primary player with priority 1, ID "P1" and bid 10 gives "1_1_P1_10".
                string serializedStr = (PrimaryPlayer ? "1" : "0");
                serializedStr += "_" + Priority.ToString() + "_" + PlayerID + "_" + BidAmount.ToString();

                return serializedStr;
            }
        }

        public BidGroupRequestedPlayer Copy()
        {
            return (BidGroupRequestedPlayer)this.MemberwiseClone();
        }

        /// <summary>
        /// Copies display fields only; ID, priority and bid are untouched, which fits a player
        /// rebuilt by the string constructor.
        /// </summary>
        public void FillPlayerDetails(FAABFreeAgent fa)
        {
            FirstName = fa.FirstName;
            LastName = fa.LastName;
            PositionCode = fa.Position;
            NFLTeam = fa.NFLTeam;
        }

        public void FillPlayerDetails(BidGroupPlayer bgp)
        {
            FirstName = bgp.FirstName;
            LastName = bgp.LastName;
            PositionCode = bgp.PositionLabel;
            NFLTeam = bgp.NFLTeamLabel;
        }

        public BidGroupRequestedPlayer()
        { }

        public BidGroupRequestedPlayer(FAABFreeAgent fa, bool primaryPlayer, int priority)
        {
            PlayerID = fa.PlayerID;
            FirstName = fa.FirstName;
            LastName = fa.LastName;
            PositionCode = fa.Position;
            NFLTeam = fa.NFLTeam;
            PrimaryPlayer = primaryPlayer;
            Priority = priority;
            // New requests start at 1, the lowest bid Validate accepts.
            BidAmount = 1;
        }
    }

    public class BidGroupDropPlayer
    {
        public int BidGroupID { get; set; }
        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PositionCode { get; set; }
        public string NFLTeam { get; set; }
        public int Priority { get; set; }

        public string PlayerNameFormattedString
        {
            get
            {
                if (String.IsNullOrEmpty(PlayerID))
                {
                    return String.Empty;
                }
                return FirstName + " " + LastName + " ";
            }
        }
        public string PositionFormattedString
        {
            get
            {
                if (String.IsNullOrEmpty(PlayerID))
                {
                    return String.Empty;
                }
                return "(" + PositionCode + ") ";
            }
        }
        public string NFLTeamFormattedString
        {
            get
            {
                return NFLTeam;
            }
        }

        public bool ShowUpButton { get; set; }
        public bool ShowDownButton { get; set; }

        public string Serialized
        {
            get
            {
                // Gives the two-field "priority_playerID" form, such as "2_D4", that the BidGroup
                // string constructor checks for.
                string serializedStr = "" + Priority.ToString() + "_" + PlayerID;
                return serializedStr;
            }
        }

        public BidGroupDropPlayer Copy()
        {
            return (BidGroupDropPlayer)this.MemberwiseClone();
        }

        public void FillPlayerDetails(FAABRosteredPlayer rp)
        {
            FirstName = rp.FirstName;
            LastName = rp.LastName;
            PositionCode = rp.Position;
            NFLTeam = rp.NFLTeam;
        }

        public void FillPlayerDetails(BidGroupPlayer bgp)
        {
            FirstName = bgp.FirstName;
            LastName = bgp.LastName;
            PositionCode = bgp.PositionLabel;
            NFLTeam = bgp.NFLTeamLabel;
        }

        public BidGroupDropPlayer()
        { }

        public BidGroupDropPlayer(FAABRosteredPlayer rp, int priority)
        {
            PlayerID = rp.PlayerID;
            FirstName = rp.FirstName;
            LastName = rp.LastName;
            PositionCode = rp.Position;
            NFLTeam = rp.NFLTeam;
            Priority = priority;
        }
    }

    public class BidGroupReportItemForMobile
    {
        public string BidDate { get; set; }
        public string PlayerWon { get; set; }
        public string PlayerDropped { get; set; }
        public string WinningTeam { get; set; }
        public int WinningBidAmount { get; set; }
    }

    public class FreeAgentSearchBidGroupsPagedResult
    {
        public List<FAABFreeAgent> Players { get; set; }
        public int ResultSetRecordCount { get; set; }
        public int PageNumber { get; set; }
    }
}
