/*
 * Describes one free agent row for the bid screens: feed stats and next-game details, plus
 * computed getters for names, a headshot path, a position color style and a lock reason. Fields
 * marked ObservableProperty become change-notifying properties through the CommunityToolkit source
 * generator. AddedToBidGroup, generated from addedToBidGroup, also raises a change for
 * ShowAddButton, so the add button hides as soon as the player joins a bid group. The style
 * members read Application.Current.Resources, so instances need a running app with those keys.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.Communications;

public partial class FAABFreeAgent : ObservableObject
{
    public string PlayerID { get; set; }
    public string LastName { get; set; }
    public string FirstName { get; set; }
    public string Position { get; set; }
    public int PositionRank { get; set; }
    public string NFLTeam { get; set; }
    public string NextGameOpponent { get; set; }
    public string NextGameStartTime { get; set; }
    public decimal ProjectedFantasyPoints { get; set; }
    public decimal AvgFantasyPoints { get; set; }
    public string InjuryStatus { get; set; }
    public decimal PercentageOwned { get; set; }
    public string SportsDataForeignKey { get; set; }
    public bool Rookie { get; set; }
    public bool Locked { get; set; }
    public int CALMEDORLockReasonCode { get; set; }
    public string CALMEDORLockGameDay { get; set; }
    public int LastDroppedNFLWeek { get; set; }

    // New variables used for upgraded rosters table
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowAddButton))]
    public bool addedToBidGroup;

    [ObservableProperty]
    public string addButtonLabel = string.Empty;

    /// <summary>
    /// Evaluated when the object is constructed, so the application resources must already be
    /// loaded; a missing key or a non-Style value gives null.
    /// </summary>
    [ObservableProperty]
    public Style addButtonStyle = Application.Current.Resources["SetLineupMoveButton"] as Style;

    /// <summary>
    /// Position "DF" is treated as a team entry whose whole name sits in FirstName.
    /// </summary>
    public string FullName
    {
        get
        {
            if (Position == "DF")
            {
                return FirstName;
            }

            return FirstName + " " + LastName;
        }
    }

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

            // Takes the first character, e.g. FirstName "Sam" and LastName "Lee" give "S. Lee".
            return FirstName.Substring(0, 1) + ". " + LastName;
        }
    }

    public string NameForSorting
    {
        get
        {
            if (String.IsNullOrEmpty(FirstName))
            {
                return LastName;
            }

            // Puts the last name first so ordering groups by surname, e.g. "Lee S"; unlike the
            // display names it has no DF case.
            return LastName + " " + FirstName.Substring(0, 1);
        }
    }

    /// <summary>
    /// Appends to the headshot folder: DF uses the trimmed team code with .png, and others use the
    /// trimmed foreign key with .jpg. Without a key it returns the bare fallback file name, not a
    /// folder path.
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

    public Style PositionColorStyle
    {
        get
        {
            // Trim lets padded codes match; FLEX, SUPERFLEX and any unknown code share the FLEX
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

    /// <summary>
    /// Hidden once the player is in a bid group or is locked; only changes to AddedToBidGroup raise
    /// a notification for it, and changes to Locked do not.
    /// </summary>
    public bool ShowAddButton
    {
        get { return !AddedToBidGroup && !Locked; }
    }

    public bool ShowLockedReason
    {
        get { return Locked; }
    }

    /// <summary>
    /// Empty unless Locked. Code 1 shows the stored game-day text, 2 shows "N/A", 3 shows the drop
    /// week such as "DROP WK7", and any other code gives empty text.
    /// </summary>
    public string LockedReason
    {
        get
        {
            string reason = string.Empty;

            if (Locked)
            {
                switch(CALMEDORLockReasonCode)
                {
                    case 1:
                        reason = CALMEDORLockGameDay;
                        break;

                    case 2:
                        reason = "N/A";
                        break;

                    case 3:
                        reason = "DROP WK" + LastDroppedNFLWeek;
                        break;

                    default:
                        break;
                }
            }

            return reason;
        }
    }
}
