/*
 * Represents one free agent bid on within a bid group, carrying display fields, the bid amount, a
 * primary-or-contingency flag and a priority. Its Serialized text is what BidGroup's string
 * constructor parses back. The constructor from a free agent starts the bid at 1, the lowest
 * amount BidGroup.Validate accepts.
 */
namespace CALMEDOR.Communications;

public class BidGroupRequestedPlayer
{
    public int BidGroupID { get; set; } // bid group this request player pertains to
    public string PlayerID { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string PositionCode { get; set; }
    public string NFLTeam { get; set; } 

    public int BidAmount { get; set; }
    public bool PrimaryPlayer { get; set; } // else contingency
    public int Priority { get; set; } // order of bid

    /// <summary>
    /// N0 gives a whole number with the current culture's group separators, e.g. 1250 as "1,250 "
    /// under en-US, plus a trailing space for concatenation.
    /// </summary>
    public string BidAmountFormattedString
    {
        get { return BidAmount.ToString("N0") + " "; }
    }
    public string PlayerNameFormattedString
    {
        get {
            // No PlayerID means an empty slot, so the name and position strings render as nothing.
            if (String.IsNullOrEmpty(PlayerID))
            {
                return string.Empty;
            }

            return FirstName + " " + LastName + " ";
        }
    }
    public string PositionFormattedString
    {
        get {
            if (String.IsNullOrEmpty(PlayerID))
            {
                return string.Empty;
            }

            return "(" + PositionCode + ") ";
        }
    }
    public string NFLTeamFormattedString
    {
        get { return NFLTeam; }
    }

    public bool ShowUpButton { get; set; }
    public bool ShowDownButton { get; set; }

    /// <summary>
    /// Field order Primary_Priority_PlayerID_BidAmount must match the four-piece parse in
    /// BidGroup's string constructor; e.g. a contingency at priority 2 for ID A bidding 15 gives
    /// "0_2_A_15".
    /// </summary>
    public string Serialized
    {
        get {

            string serializedString = (this.PrimaryPlayer ? "1" : "0");
            serializedString = serializedString + "_" + this.Priority.ToString() + "_" + this.PlayerID + "_" + this.BidAmount.ToString();

            return serializedString;
        }
    }

    public BidGroupRequestedPlayer Copy()
    {
        // Fast, as there are no reference types
        return (BidGroupRequestedPlayer)this.MemberwiseClone(); 
    }

    /// <summary>
    /// Refreshes display fields only; PlayerID, bid, primary flag and priority are unchanged.
    /// </summary>
    public void FillPlayerDetails(FAABFreeAgent fa)
    {
        this.FirstName = fa.FirstName;
        this.LastName = fa.LastName;
        this.PositionCode = fa.Position;
        this.NFLTeam = fa.NFLTeam;
    }

    public void FillPlayerDetails(BidGroupPlayer bgp)
    {
        this.FirstName = bgp.FirstName;
        this.LastName = bgp.LastName;
        this.PositionCode = bgp.PositionLabel;
        this.NFLTeam = bgp.NFLTeamLabel;
    }

    public BidGroupRequestedPlayer() 
    {  
    }

    public BidGroupRequestedPlayer(FAABFreeAgent fa, bool primaryPlayer, int priority)
    {
        this.PlayerID = fa.PlayerID;
        this.FirstName = fa.FirstName;
        this.LastName = fa.LastName;
        this.PositionCode = fa.Position;
        this.NFLTeam = fa.NFLTeam;
        this.PrimaryPlayer = primaryPlayer;
        this.Priority = priority;
        this.BidAmount = 1;
    }
}
