/*
 * Models one waiver bid group: an ordered list of requested players, each with a bid amount and a
 * primary flag, plus an ordered list of players to drop. The group round-trips through a compact
 * string. BidGroupSerialized writes "ID:requested|requested:drop|drop" from each player's
 * Serialized text, and the string constructor parses that same layout back. Separate getters
 * flatten each list into semicolon-joined strings for saving. Validate compares every bid against
 * the first list entry, so the list order set by SortPlayersByPriority decides which bid caps the
 * others.
 */
namespace CALMEDOR.Communications;

public class BidGroup
{
    public int BidGroupID { get; set; } // how it's identified in the Bid Group table
    public List<BidGroupRequestedPlayer> BidGroupRequestedPlayers { get; set; }
    public List<BidGroupDropPlayer> BidGroupDropPlayers { get; set; }

    public bool CreatedFromGlobalBidGroup { get; set; }
    /// <summary>
    /// Negated view of CreatedFromGlobalBidGroup; it has no setter and changes only with that flag.
    /// </summary>
    public bool NotCreatedFromGlobalBidGroup
    { 
        get
        {
            return !CreatedFromGlobalBidGroup;
        }
    }

    public int GlobalBidGroupID { get; set; } // ID of the bid group it was pulled from

    public string GlobalBidGroupRef { get; set; } // for pages to remember the bid group in global #

    /// <summary>
    /// Returns the first requested player flagged primary, or null when none is flagged; any
    /// further primary flags are ignored.
    /// </summary>
    public BidGroupRequestedPlayer PrimaryPlayer
    {
        get
        {
            return BidGroupRequestedPlayers.Find(rp => rp.PrimaryPlayer);
        }
    }

    /// <summary>
    /// Every requested player not flagged primary, in current list order, as a new list, so adding
    /// to it does not change the group.
    /// </summary>
    public List<BidGroupRequestedPlayer> ContingencyPlayers
    {
        get
        {
            return BidGroupRequestedPlayers.FindAll(rp => !rp.PrimaryPlayer);
        }
    }

    /// <summary>
    /// Builds "ID:requested:drops" with players joined by pipes and no trailing pipe; e.g. ID 7
    /// with one requested player serialized as "1_1_ABC_20" and no drops gives "7:1_1_ABC_20:".
    /// </summary>
    public string BidGroupSerialized
    {
        get
        {
            // Counting from 1 makes the counter equal Count on the last player, which is how the
            // final separator is suppressed.
            int playerCount = 1;
            string serializedString = string.Empty;

            // BidGroupID
            serializedString = BidGroupID.ToString() + ":";

            // Requested Players
            foreach (BidGroupRequestedPlayer rp in BidGroupRequestedPlayers)
            {
                // serialized string looks like "Primary_Priority_PlayerID_BidAmount"
                serializedString = serializedString + rp.Serialized;

                // add a pipe if it's not the last one
                if (playerCount != BidGroupRequestedPlayers.Count)
                {
                    serializedString = serializedString + "|";
                }
                playerCount++;
            }

            // separate by colon
            serializedString = serializedString + ":";

            // Drop Players
            playerCount = 1;
            foreach (BidGroupDropPlayer dp in BidGroupDropPlayers)
            {
                // serialized string looks like "Priority_PlayerID"
                serializedString = serializedString + dp.Serialized;
                
                // add a pipe if it's not the last one
                if (playerCount != BidGroupDropPlayers.Count)
                {
                    serializedString = serializedString + "|";
                }
                playerCount++;
            }

            return serializedString;
        }
    }

    /// <summary>
    /// The saving layout differs from Serialized: fields are Priority_BidAmount_PlayerID, players
    /// are joined by semicolons, and the primary flag is left out; e.g. two players give
    /// "1_20_A;2_15_B", and an empty list yields an empty string.
    /// </summary>
    public string RequestedPlayersSerializedForSaving
    {
        get
        {
            int rpCount = 1;
            string requestedSerializedString = string.Empty;

            // Requested Players
            foreach (BidGroupRequestedPlayer rp in BidGroupRequestedPlayers)
            {
                // serialized string looks like "Priority_BidAmount_PlayerID"
                requestedSerializedString = requestedSerializedString + rp.Priority.ToString() + "_" + rp.BidAmount.ToString() + "_" + rp.PlayerID;

                // add a semicolon if it's not the last one
                if (rpCount != BidGroupRequestedPlayers.Count)
                {
                    requestedSerializedString = requestedSerializedString + ";";
                }
                rpCount++;
            }

            return requestedSerializedString;
        }
    }

    /// <summary>
    /// Joins drops as Priority_PlayerID with semicolons, the same fields as each drop's Serialized;
    /// no drops yields an empty string.
    /// </summary>
    public string DropPlayersSerializedForSaving
    {
        get
        {
            int drpCount = 1;
            string dropSerializedString = string.Empty;

            // Drop Players
            foreach (BidGroupDropPlayer dp in BidGroupDropPlayers)
            {
                // serialized string looks like "Priority_PlayerID"
                dropSerializedString = dropSerializedString + dp.Priority.ToString() + "_" + dp.PlayerID;

                // add a semicolon if it's not the last one
                if (drpCount != BidGroupDropPlayers.Count)
                {
                    dropSerializedString = dropSerializedString + ";";
                }
                drpCount++;
            }

            return dropSerializedString;
        }
    }

    /// <summary>
    /// MemberwiseClone copies the scalar fields but would share the two lists, so both are replaced
    /// with new lists of per-player copies; editing players or their order on the copy leaves this
    /// group untouched. Both lists must be non-null.
    /// </summary>
    public BidGroup DeepCopy()
    {
        BidGroup bgCopy = (BidGroup)this.MemberwiseClone();
        List<BidGroupRequestedPlayer> rpCopy = new List<BidGroupRequestedPlayer>();
        List<BidGroupDropPlayer> dpCopy = new List<BidGroupDropPlayer>();

        foreach( BidGroupRequestedPlayer rp in this.BidGroupRequestedPlayers )
        {
            BidGroupRequestedPlayer r = rp.Copy();
            rpCopy.Add(r);
        }

        foreach (BidGroupDropPlayer dp in this.BidGroupDropPlayers)
        {
            BidGroupDropPlayer d = dp.Copy();
            dpCopy.Add(d);
        }

        bgCopy.BidGroupRequestedPlayers = rpCopy;
        bgCopy.BidGroupDropPlayers = dpCopy;

        return bgCopy;
    }

    /// <summary>
    /// Sorts each list by its current Priority, then renumbers from 1 so gaps close: priorities 2,
    /// 5, 9 become 1, 2, 3. List.Sort is not stable, so entries with equal priorities may swap
    /// places.
    /// </summary>
    public void SortPlayersByPriority()
    {
        BidGroupRequestedPlayers.Sort((x,y) => x.Priority.CompareTo(y.Priority));

        int priority = 1;
        foreach ( BidGroupRequestedPlayer rp in BidGroupRequestedPlayers )
        {
            rp.Priority = priority;
            priority++;
        }

        BidGroupDropPlayers.Sort((x, y) => x.Priority.CompareTo(y.Priority));

        priority = 1;
        foreach (BidGroupDropPlayer dp in BidGroupDropPlayers)
        {
            dp.Priority = priority;
            priority++;
        }

        // Button flags follow the new order: the first entry cannot move up and the last cannot
        // move down, so a single entry gets both flags false.
        int priorityReq = 1;
        foreach (BidGroupRequestedPlayer rp in BidGroupRequestedPlayers)
        {
            if (priorityReq == 1)
            {
                rp.ShowUpButton = false;
            }
            else
            {
                rp.ShowUpButton = true;
            }

            if (priorityReq == BidGroupRequestedPlayers.Count)
            {
                rp.ShowDownButton = false;
            }
            else
            {
                rp.ShowDownButton = true;
            }
            priorityReq++;
        }

        int priorityDrop = 1;
        foreach (BidGroupDropPlayer dp in BidGroupDropPlayers)
        {
            if (priorityDrop == 1)
            {
                dp.ShowUpButton = false;
            }
            else
            {
                dp.ShowUpButton = true;
            }

            if (priorityDrop == BidGroupDropPlayers.Count)
            {
                dp.ShowDownButton = false;
            }
            else
            {
                dp.ShowDownButton = true;
            }
            priorityDrop++;
        }
    }

    /// <summary>
    /// Returns a status code: 2 when there are no requested players, 3 when any bid is below 1 or
    /// above faabBalance, 4 when a later entry bids more than the first entry, otherwise 1. Checks
    /// run per player in list order, so with balance 50 and bids 20, 60 the second player returns 3
    /// before the cap check is reached.
    /// </summary>
    public int Validate(int faabBalance)
    {
        if (BidGroupRequestedPlayers.Count <= 0)
        {
            return 2;
        }

        int priority = 1;
        // The first entry's bid caps every later bid; the first entry is only range-checked, never
        // compared with itself.
        int primaryBidAmount = BidGroupRequestedPlayers[0].BidAmount;
        foreach (BidGroupRequestedPlayer rp in BidGroupRequestedPlayers)
        {
            if (rp.BidAmount < 1 || rp.BidAmount > faabBalance)
            {
                return 3;
            }
            if ((priority > 1) && (rp.BidAmount > primaryBidAmount))
            {
                return 4;
            }
            priority++;
        }

        return 1; // success
    }

    /// <summary>
    /// Leaves both lists null; assign them before calling any member that enumerates them.
    /// </summary>
    public BidGroup() 
    {  
    }

    /// <summary>
    /// Parses the BidGroupSerialized layout. The lists start empty and the ID starts at 0, so null
    /// or empty input yields an empty group. Each segment is read only while every earlier segment
    /// was valid.
    /// </summary>
    public BidGroup(string serializedBidGroup) // when initializing with a serialized string input
    {
        BidGroupID = 0;
        BidGroupRequestedPlayers = new List<BidGroupRequestedPlayer>();
        BidGroupDropPlayers = new List<BidGroupDropPlayer>();

        if (String.IsNullOrEmpty(serializedBidGroup))
            return;

        bool valid = false;
        string[] splitString = serializedBidGroup.Split(':');

        if (splitString.Length > 0)
        {
            int bgID = 0;
            // A non-numeric ID leaves valid false, so neither player segment is read.
            if (int.TryParse(splitString[0], out bgID))
            {
                valid = true;
                BidGroupID = bgID;
            }
        }

        if (valid && splitString.Length > 1)
        {
            string[] keys = splitString[1].Split('|');

            foreach (string key in keys)
            {
                string[] pieces = key.Split('_');
                // Requested keys need exactly four pieces (primary flag, priority, player ID,
                // bid); any other count stops the loop and skips the drop segment. Convert.ToInt32
                // throws on a non-numeric priority or bid.
                if (pieces.Length == 4)
                {
                    BidGroupRequestedPlayer rp = new BidGroupRequestedPlayer();
                    // Only "1" marks a primary player; any other text means contingency.
                    rp.PrimaryPlayer = pieces[0] == "1" ? true : false;
                    rp.Priority = Convert.ToInt32(pieces[1]);
                    rp.PlayerID = pieces[2];
                    rp.BidAmount = Convert.ToInt32(pieces[3]);
                    BidGroupRequestedPlayers.Add(rp);
                }
                else
                {
                    valid = false;
                    break;
                }
            }
        }

        if (valid && splitString.Length > 2)
        {
            string[] keys = splitString[2].Split('|');

            foreach (string key in keys)
            {
                string[] pieces = key.Split('_');

                // A malformed drop key is skipped without ending the loop, so later well-formed
                // keys are still added; an empty drop segment splits into one empty key and adds
                // nothing.
                if (pieces.Length == 2)
                {
                    BidGroupDropPlayer dp = new BidGroupDropPlayer();
                    dp.Priority = Convert.ToInt32(pieces[0]);
                    dp.PlayerID = pieces[1];
                    BidGroupDropPlayers.Add(dp);
                }
                else
                {
                    valid = false;
                }
            }
        }
    }

}
