/*
 * Represents one rostered player chosen to drop in a bid group, holding display fields plus a
 * priority among several drops. Its Serialized text feeds BidGroup's string format, and
 * FillPlayerDetails refreshes the display fields from a rostered player or a bid group player.
 */
namespace CALMEDOR.Communications;

// player selected to drop on a waiver
public class BidGroupDropPlayer
{
    public int BidGroupID { get; set; } // bid group this request player pertains to
    public string PlayerID { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string PositionCode { get; set; }
    public string NFLTeam { get; set; }

    public int Priority { get; set; } // in case there are multiple drops

    /// <summary>
    /// Empty until a PlayerID is set; the trailing space lets the name, position and team strings
    /// be concatenated directly.
    /// </summary>
    public string PlayerNameFormattedString
    {
        get {
            if (String.IsNullOrEmpty(PlayerID))
            {
                return string.Empty;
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

    public string Serialized
    {
        get
        {
            // Field order Priority_PlayerID must match the two-piece parse in BidGroup's string
            // constructor.
            string serializedString = this.Priority.ToString() + "_" + this.PlayerID;
            return serializedString;
        }
    }

    /// <summary>
    /// A shallow clone; every field is a string, int or bool.
    /// </summary>
    public BidGroupDropPlayer Copy()
    {
        return (BidGroupDropPlayer)this.MemberwiseClone();
    }

    /// <summary>
    /// Copies display fields only; PlayerID and Priority keep their current values.
    /// </summary>
    public void FillPlayerDetails(FAABRosteredPlayer rp)
    {
        this.FirstName = rp.FirstName;
        this.LastName = rp.LastName;
        this.PositionCode = rp.Position;
        this.NFLTeam = rp.NFLTeam;
    }

    public void FillPlayerDetails(BidGroupPlayer bgp)
    {
        this.FirstName = bgp.FirstName;
        this.LastName = bgp.LastName;
        this.PositionCode = bgp.PositionLabel;
        this.NFLTeam = bgp.NFLTeamLabel;
    }

    public BidGroupDropPlayer() 
    {  
    }

    public BidGroupDropPlayer(FAABRosteredPlayer rp, int priority)
    {
        this.PlayerID = rp.PlayerID;
        this.FirstName = rp.FirstName;
        this.LastName = rp.LastName;
        this.PositionCode = rp.Position;
        this.NFLTeam = rp.NFLTeam;
        this.Priority = priority;
    }

}
