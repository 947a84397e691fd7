/*
 * Describes one player on the team's roster for choosing drops. Its display getters parallel
 * FAABFreeAgent's, and an observable AddedToBidGroup flag, generated by the CommunityToolkit from
 * addedToBidGroup, hides the drop button once the player is picked. Style lookups read
 * Application.Current.Resources.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.Communications;

public partial class FAABRosteredPlayer : ObservableObject
{
    public string PlayerID { get; set; }
    public string LastName { get; set; }
    public string FirstName { get; set; }
    public string Position { get; set; }
    public Style PositionColorStyle
    {
        get
        {
            // Trim lets padded codes match; FLEX, SUPERFLEX and unknown codes share the FLEX
            // style.
            switch (Position.Trim())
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
    public string NFLTeam { get; set; }
    public string NextGameOpponent { get; set; }
    public string NextGameKickoff { get; set; }
    public decimal ProjectedFantasyPoints { get; set; }
    public decimal AvgFantasyPoints { get; set; }
    public decimal OwnedPercentage { get; set; }
    public string InjuryStatus { get; set; }
    public string SportsDataForeignKey { get; set; }

    // New variables used for upgraded roster table
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowDropButton))]
    public bool addedToBidGroup;

    public string FirstInitialAndLastName
    {
        get
        {
            if (Position == "DF")
            {
                return FirstName;
            }

            if (String.IsNullOrEmpty(FirstName))
            {
                return LastName;
            }

            // Takes the first character of the first name, e.g. "Sam" and "Lee" give "S. Lee"; DF
            // entries keep their whole FirstName.
            return FirstName.Substring(0, 1) + ". " + LastName;
        }
    }

    /// <summary>
    /// Unlike FAABFreeAgent.FullName, an empty first name returns the last name alone instead of
    /// one with a leading space.
    /// </summary>
    public string FullName
    {
        get
        {
            if (Position == "DF")
            {
                return FirstName;
            }

            if (String.IsNullOrEmpty(FirstName))
            {
                return LastName;
            }

            return FirstName + " " + LastName;
        }
    }

    /// <summary>
    /// DF uses the trimmed team code as a .png; other players need SportsDataForeignKey for a .jpg,
    /// otherwise the bare fallback file name replaces the folder path.
    /// </summary>
    public string HeadshotImageUrl
    {
        get
        {
            string s = SiteSettings.PlayerHeadshotsFolder;
            // Special handling for DST
            if (Position == "DF")
            {
                s += NFLTeam.Trim() + ".png";
            }
            else if (string.IsNullOrEmpty(SportsDataForeignKey))
            {
                s = "anonymous_player.png";
            }
            else
            {
                s += SportsDataForeignKey.Trim() + ".jpg";
            }

            return s;
        }
    }

    /// <summary>
    /// Recomputed from AddedToBidGroup; the generated property raises a change for this name, so
    /// the drop button hides once the player joins a drop list.
    /// </summary>
    public bool ShowDropButton
    {
        get { return !AddedToBidGroup; }
    }
}
