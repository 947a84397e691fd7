/*
 * Holds one ranked player row for a draft list screen and turns raw stat fields into values ready
 * for display. CommunityToolkit's [ObservableProperty] fields generate properties that raise
 * change notifications for button state and the stats section; the rest are plain properties with
 * no notification of their own. StatsMode is switched by the two commands built in the constructor
 * and picks projected (1) or previous-season (2) numbers. Its change notification makes bindings
 * re-read the six StatsColNValue getters and the tab styles. Position drives the labels, colors,
 * name format, headshot path and which stats fill each of the six columns.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.Communications;

public partial class DraftRankedPlayerViewModel : ObservableObject
{
    /// <summary>
    /// Generates a public ShowDraftButton property that raises PropertyChanged when set; the same
    /// toolkit pattern applies to each [ObservableProperty] field below.
    /// </summary>
    [ObservableProperty]
    private bool showDraftButton;

    [ObservableProperty]
    private bool showQueueButton;

    [ObservableProperty]
    private string queueButtonLabel = string.Empty;

    /// <summary>
    /// The default style is looked up in the app resources when the row is constructed, so
    /// Application.Current and its resources must already exist. The ! only suppresses the nullable
    /// warning, and a resource that is not a Style leaves the value null.
    /// </summary>
    [ObservableProperty]
    private Style queueButtonStyle = (Application.Current.Resources["QueuePlayerButton"] as Style)!;

    [ObservableProperty]
    private string actionButtonImageUrl = string.Empty;

    [ObservableProperty]
    private bool queued = false;

    /// <summary>
    /// Toggling this also raises change notifications for the arrow image and the row height, which
    /// are computed from it and would otherwise not refresh in bound views.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(StatsSectionExpandCollapseImageSource))]
    [NotifyPropertyChangedFor(nameof(StatsSectionRowHeight))]
    private bool showPlayerStatsSection;

    // Rank of player for display in list
    public int Rank { get; set; }
    // Player ID for accessing player's stats etc.
    public string PlayerID { get; set; }
    // Player's last name.
    public string LastName { get; set; }
    // Player's first name if applicable
    public string FirstName { get; set; }
    // Player's NFL position (two character position code).
    public string Position { get; set; }


    /// <summary>
    /// This is the text that gets displayed instead of the two character position code in the position circle. The reason it is necessary is that
    /// sportsdata uses "PK" as the code for placekickers, but most people call them kickers and abbreviate them K. Also the code for all defenses
    /// is DF, so this converts that to DST.
    /// </summary>
    public string PositionLabel
    {
        // Trims before matching so padded codes still map, e.g. "PK " becomes "K". The default
        // branch returns Position as stored, without trimming. Position must be non-null or Trim
        // throws.
        get
        {
            string positionLabel;

            switch (Position.Trim())
            {
                case "PK":
                    positionLabel = "K";
                    break;
                case "DF":
                    positionLabel = "DST";
                    break;
                default:
                    positionLabel = Position;
                    break;
            }

            return positionLabel;
        }
    }

    /// <summary>
    /// Matching is on the lower-cased code, so "QB" and "qb" both hit the first case, but padding
    /// is not trimmed. Any unmatched code falls through to the PosColorFLEX style.
    /// </summary>
    public Style PositionColor
    {
        get
        {
            switch (Position.ToLower())
            {
                case "qb":
                    return (Application.Current.Resources["PosColorQB"] as Style)!;
                case "rb":
                    return (Application.Current.Resources["PosColorRB"] as Style)!;
                case "wr":
                    return (Application.Current.Resources["PosColorWR"] as Style)!;
                case "te":
                    return (Application.Current.Resources["PosColorTE"] as Style)!;
                case "pk":
                    return (Application.Current.Resources["PosColorPK"] as Style)!;
                case "df":
                    return (Application.Current.Resources["PosColorDST"] as Style)!;
                default:
                    return (Application.Current.Resources["PosColorFLEX"] as Style)!;

            }
        }
    }

    // NFL team abbreviation (three character code).
    public string NFLTeam { get; set; }
    // NFL team bye week.
    public int ByeWeek { get; set; }
    // PLayer stats
    public int PassingYards { get; set; }
    /// <summary>
    /// These previous-season totals are read by the StatsColNValue getters whenever StatsMode is
    /// anything other than 1.
    /// </summary>
    public int PassingTDs { get; set; }
    public int PassesIntercepted { get; set; }
    public int RushingYards { get; set; }
    public int RushingTDs { get; set; }
    public int Receptions { get; set; }
    public int ReceivingYards { get; set; }
    public int ReceivingTDs { get; set; }
    /// <summary>
    /// Field goal counts are split by distance. For kickers, columns 1 to 3 show under 40, 40 to 49
    /// and 50 plus, in that order.
    /// </summary>
    public int FGU40 { get; set; }
    public int FG40to49 { get; set; }
    public int FG50Plus { get; set; }
    public int PATs { get; set; }
    public int Sacks { get; set; }
    public int Interceptions { get; set; }
    public int FumblesRecovered { get; set; }
    public int DefensiveTDs { get; set; }

    /// <summary>
    /// GamesPlayed and OpponentPointsAgainst feed OpponentPPG, which column 5 shows for defenses
    /// outside projected mode.
    /// </summary>
    public int GamesPlayed { get; set; }
    public int OpponentPointsAgainst { get; set; }

    public int OpponentPPG
    {
        get
        {
            // Guards against division by zero, so a defense with no games played shows 0.
            // Otherwise integer division truncates, e.g. 350 points over 17 games gives 20, not
            // 20.59.
            if (GamesPlayed == 0)
            {
                return 0;
            }
            else
            {
                return OpponentPointsAgainst / GamesPlayed;
            }
        }
    }

    /// <summary>
    /// Previous-season fantasy points, shown in column 6 for most positions and in column 5 for
    /// kickers when StatsMode is not 1.
    /// </summary>
    public decimal PreviousSeasonFP { get; set; }

    /// <summary>
    /// Projected counterparts of the season totals above; they are read only when StatsMode is 1.
    /// </summary>
    public int ProjectedPassingYards { get; set; }
    public int ProjectedPassingTDs { get; set; }
    public int ProjectedPassesIntercepted { get; set; }
    public int ProjectedRushingYards { get; set; }
    public int ProjectedRushingTDs { get; set; }
    public int ProjectedReceptions { get; set; }
    public int ProjectedReceivingYards { get; set; }
    public int ProjectedReceivingTDs { get; set; }
    public int ProjectedFGU40 { get; set; }
    public int ProjectedFG40to49 { get; set; }
    public int ProjectedFG50Plus { get; set; }
    public int ProjectedPATs { get; set; }
    public int ProjectedSacks { get; set; }
    public int ProjectedInterceptions { get; set; }
    public int ProjectedFumblesRecovered { get; set; }
    public int ProjectedDefensiveTDs { get; set; }

    public int ProjectedOpponentPointsAgainst { get; set; }

    public int ProjectedOpponentPPG
    {
        get
        {
            // Divides by a fixed 17 rather than a game count, with integer truncation, e.g. 340
            // gives 20 and 350 also gives 20.
            return ProjectedOpponentPointsAgainst / 17;
        }
    }

    /// <summary>
    /// Projected fantasy points, shown in column 6 for most positions and in column 5 for kickers
    /// in projected mode.
    /// </summary>
    public decimal ProjectedFP { get; set; }

    public decimal ADP { get; set; }

    // Player is a rookie, used for filtering.
    public bool Rookie { get; set; }
    // Foreign key for accessing player headshot image.
    public string SportsDataForeignKey { get; set; }
    public string InjuryStatus { get; set; }

    // This is the string to display on the second line under the player name
    public string NFLTeamAndPositionLabel
    {
        get
        {
            // Both codes are trimmed, so a stored "KC " and "QB" give "KC QB". NFLTeam and
            // Position must be non-null.
            return NFLTeam.Trim() + " " + Position.Trim();
        }
    }

    public bool FreeAgent { get; set; }

    public string FullName
    {
        get
        {
            // Defense rows keep their display name in FirstName alone, so LastName is not
            // appended. The check is an exact match, unlike PositionLabel, so a padded "DF " takes
            // the player branch.
            if (Position == "DF")
            {
                return FirstName;
            }
            else
            {
                return FirstName + " " + LastName;
            }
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
            else if (string.IsNullOrEmpty(FirstName))
            {
                return LastName;
            }
            else
            {
                // Takes the first character of FirstName, e.g. "Sam" and "Reed" give "S. Reed".
                // The IsNullOrEmpty check above keeps Substring from throwing on an empty or null
                // first name.
                return FirstName.Substring(0, 1) + ". " + LastName;
            }
        }
    }

    public string HeadshotImageUrl
    {
        get
        {
            // Starts from the shared headshot folder; the branches below either append a file name
            // to it or replace the whole value.
            string url = SiteSettings.PlayerHeadshotsFolder;

            if (Position == "DF")
            {
                // Defenses use a team image named by the trimmed team code with a .png extension,
                // e.g. the folder followed by "KC.png".
                url += NFLTeam.Trim() + ".png";
            }
            else if (string.IsNullOrEmpty(SportsDataForeignKey))
            {
                // Replaces rather than appends, so the fallback image name carries no folder
                // prefix.
                url = "anonymous_player.png";
            }
            else
            {
                // Players with a key get the folder, then the trimmed key, then ".jpg".
                url += SportsDataForeignKey.Trim() + ".jpg";
            }

            return url;
        }
    }

    public DraftRankedPlayerViewModel()
    {
        // The commands are get-only, so they must be created here. Each one only sets StatsMode,
        // and the generated setter raises the dependent notifications.
        ShowProjectedStatsCommand = new Command(ShowProjectedStatsMode);
        ShowPreviousSeasonStatsCommand = new Command(ShowPreviousSeasonStatsMode);

        // New rows start as free agents until other code clears this flag.
        FreeAgent = true;

    }

    public string StatsSectionExpandCollapseImageSource
    {
        get
        {
            // The theme is read on every get, but bindings only re-read this getter when
            // ShowPlayerStatsSection raises its notification. The arrow therefore matches the
            // theme that was current at the last toggle.
            if (Application.Current.RequestedTheme == AppTheme.Dark)
            {
                // Down arrow while collapsed, up arrow while expanded. The files ending in _dm are
                // used under the dark theme.
                if (ShowPlayerStatsSection == false)
                {
                    return "arrow_down_gray_dm.png";
                }
                else
                {
                    return "arrow_up_gray_dm.png";
                }
            }
            else
            {
                if (ShowPlayerStatsSection == false)
                {
                    return "arrow_down_gray.png";
                }
                else
                {
                    return "arrow_up_gray.png";
                }
            }
        }
    }


    public int StatsSectionRowHeight
    {
        get
        {
            // Collapsed rows get a height of 0 so the stats row takes no space; expanded rows get
            // 64.
            if (ShowPlayerStatsSection == false)
            {
                return 0;
            }
            else
            {
                return 64;
            }
        }
    }

    /// <summary>
    /// 1 selects projected stats and 2 previous-season stats. Every listed getter reads StatsMode,
    /// so each must stay in this list or its binding keeps showing old values after a switch. A
    /// value other than 1 or 2 clears both show flags, marks both tab buttons inactive and sends
    /// the column values down the previous-season branch.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowProjectedStats))]
    [NotifyPropertyChangedFor(nameof(ShowPreviousSeasonStats))]
    [NotifyPropertyChangedFor(nameof(ProjectedStatsButtonStyle))]
    [NotifyPropertyChangedFor(nameof(PreviousSeasonStatsButtonStyle))]
    [NotifyPropertyChangedFor(nameof(StatsCol1Value))]
    [NotifyPropertyChangedFor(nameof(StatsCol2Value))]
    [NotifyPropertyChangedFor(nameof(StatsCol3Value))]
    [NotifyPropertyChangedFor(nameof(StatsCol4Value))]
    [NotifyPropertyChangedFor(nameof(StatsCol5Value))]
    [NotifyPropertyChangedFor(nameof(StatsCol6Value))]
    int statsMode = 1;

    /// <summary>
    /// True only in mode 1. It is refreshed because StatsMode names it in its notification list.
    /// </summary>
    public bool ShowProjectedStats
    {
        get
        {
            if (StatsMode == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public bool ShowPreviousSeasonStats
    {
        get
        {
            if (StatsMode == 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public Command ShowProjectedStatsCommand { get; }

    /// <summary>
    /// Invoked through ShowProjectedStatsCommand. Setting the generated StatsMode property, not the
    /// field, is what fires the notifications.
    /// </summary>
    void ShowProjectedStatsMode()
    {
        StatsMode = 1;
    }

    public Command ShowPreviousSeasonStatsCommand { get; }

    void ShowPreviousSeasonStatsMode()
    {
        StatsMode = 2;
    }


    /// <summary>
    /// Returns the active style for the tab whose mode is current. The direct cast throws if the
    /// resource is not a Style, unlike the as casts used elsewhere.
    /// </summary>
    public Style ProjectedStatsButtonStyle
    {
        get
        {
            if (StatsMode == 1)
            {
                return (Style)Application.Current.Resources["DraftRoomMenuBarButtonActive"];
            }
            else
            {
                return (Style)Application.Current.Resources["DraftRoomMenuBarButtonInactive"];
            }
        }
    }

    public Style PreviousSeasonStatsButtonStyle
    {
        get
        {
            if (StatsMode == 2)
            {
                return (Style)Application.Current.Resources["DraftRoomMenuBarButtonActive"];
            }
            else
            {
                return (Style)Application.Current.Resources["DraftRoomMenuBarButtonInactive"];
            }
        }
    }

    /// <summary>
    /// Column headers depend only on Position, not StatsMode, so they stay fixed when the mode
    /// switches. Matching is exact and case-sensitive, and any other code leaves the header empty.
    /// Each case must line up with the same case in StatsCol1Value.
    /// </summary>
    public string StatsCol1Label
    {
        get
        {
            string label = string.Empty;

            switch (Position)
            {
                case "QB":
                    label = "PaYds";
                    break;
                case "RB":
                    label = "RuYds";
                    break;
                case "WR":
                case "TE":
                    label = "Rec";
                    break;
                case "PK":
                    label = "FG <40";
                    break;
                case "DF":
                    label = "Sack";
                    break;
            }

            return label;
        }
    }

    /// <summary>
    /// Pairs with StatsCol2Value, e.g. QB shows "PaTD" over passing touchdowns and kickers show "FG
    /// 40-49".
    /// </summary>
    public string StatsCol2Label
    {
        get
        {
            string label = string.Empty;

            switch (Position)
            {
                case "QB":
                    label = "PaTD";
                    break;
                case "RB":
                    label = "RuTD";
                    break;
                case "WR":
                case "TE":
                    label = "ReYds";
                    break;
                case "PK":
                    label = "FG 40-49";
                    break;
                case "DF":
                    label = "Int";
                    break;
            }

            return label;
        }
    }

    /// <summary>
    /// Pairs with StatsCol3Value, where QB shows interceptions thrown and RB shows receptions.
    /// </summary>
    public string StatsCol3Label
    {
        get
        {
            string label = string.Empty;

            switch (Position)
            {
                case "QB":
                    label = "Int";
                    break;
                case "RB":
                    label = "Rec";
                    break;
                case "WR":
                case "TE":
                    label = "ReTD";
                    break;
                case "PK":
                    label = "FG 50+";
                    break;
                case "DF":
                    label = "FR";
                    break;
            }

            return label;
        }
    }

    /// <summary>
    /// Pairs with StatsCol4Value, where WR and TE show rushing yards and kickers show extra points.
    /// </summary>
    public string StatsCol4Label
    {
        get
        {
            string label = string.Empty;

            switch (Position)
            {
                case "QB":
                    label = "RuYd";
                    break;
                case "RB":
                    label = "ReYd";
                    break;
                case "WR":
                case "TE":
                    label = "RuYD";
                    break;
                case "PK":
                    label = "PAT";
                    break;
                case "DF":
                    label = "TD";
                    break;
            }

            return label;
        }
    }

    /// <summary>
    /// For kickers this column holds total points, since column 6 is hidden for them. For defenses
    /// it holds opponent points per game.
    /// </summary>
    public string StatsCol5Label
    {
        get
        {
            string label = string.Empty;

            switch (Position)
            {
                case "QB":
                    label = "RuTD";
                    break;
                case "RB":
                    label = "ReTD";
                    break;
                case "WR":
                case "TE":
                    label = "RuTD";
                    break;
                case "PK":
                    label = "Pts";
                    break;
                case "DF":
                    label = "OPP PPG";
                    break;
            }

            return label;
        }
    }

    /// <summary>
    /// There is no PK case, so kickers get an empty header, matching the empty value and zero width
    /// of column 6.
    /// </summary>
    public string StatsCol6Label
    {
        get
        {
            string label = string.Empty;

            switch (Position)
            {
                case "QB":
                    label = "Pts";
                    break;
                case "RB":
                    label = "Pts";
                    break;
                case "WR":
                case "TE":
                    label = "Pts";
                    break;
                case "DF":
                    label = "Pts";
                    break;
            }

            return label;
        }
    }

    /// <summary>
    /// Picks the projected or previous-season field by StatsMode, then by Position. Unknown
    /// positions keep the "0" default. The int values print without thousands separators, e.g. 4250
    /// stays "4250".
    /// </summary>
    public string StatsCol1Value
    {
        get
        {
            string value = "0";

            if (StatsMode == 1)
            {
                switch (Position)
                {
                    case "QB":
                        value = ProjectedPassingYards.ToString();
                        break;
                    case "RB":
                        value = ProjectedRushingYards.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = ProjectedReceptions.ToString();
                        break;
                    case "PK":
                        value = ProjectedFGU40.ToString();
                        break;
                    case "DF":
                        value = ProjectedSacks.ToString();
                        break;
                }
            }
            else
            {
                switch (Position)
                {
                    case "QB":
                        value = PassingYards.ToString();
                        break;
                    case "RB":
                        value = RushingYards.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = Receptions.ToString();
                        break;
                    case "PK":
                        value = FGU40.ToString();
                        break;
                    case "DF":
                        value = Sacks.ToString();
                        break;
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Same pattern as column 1. The projected and previous-season branches must list matching
    /// stats for each position so the headers stay correct after a mode switch.
    /// </summary>
    public string StatsCol2Value
    {
        get
        {
            string value = "0";

            if (StatsMode == 1)
            {
                switch (Position)
                {
                    case "QB":
                        value = ProjectedPassingTDs.ToString();
                        break;
                    case "RB":
                        value = ProjectedRushingTDs.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = ProjectedReceivingYards.ToString();
                        break;
                    case "PK":
                        value = ProjectedFG40to49.ToString();
                        break;
                    case "DF":
                        value = ProjectedInterceptions.ToString();
                        break;
                }
            }
            else
            {
                switch (Position)
                {
                    case "QB":
                        value = PassingTDs.ToString();
                        break;
                    case "RB":
                        value = RushingTDs.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = ReceivingYards.ToString();
                        break;
                    case "PK":
                        value = FG40to49.ToString();
                        break;
                    case "DF":
                        value = Interceptions.ToString();
                        break;
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Quarterbacks show interceptions thrown here, while defenses show fumbles recovered.
    /// </summary>
    public string StatsCol3Value
    {
        get
        {
            string value = "0";

            if (StatsMode == 1)
            {
                switch (Position)
                {
                    case "QB":
                        value = ProjectedPassesIntercepted.ToString();
                        break;
                    case "RB":
                        value = ProjectedReceptions.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = ProjectedReceivingTDs.ToString();
                        break;
                    case "PK":
                        value = ProjectedFG50Plus.ToString();
                        break;
                    case "DF":
                        value = ProjectedFumblesRecovered.ToString();
                        break;
                }
            }
            else
            {
                switch (Position)
                {
                    case "QB":
                        value = PassesIntercepted.ToString();
                        break;
                    case "RB":
                        value = Receptions.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = ReceivingTDs.ToString();
                        break;
                    case "PK":
                        value = FG50Plus.ToString();
                        break;
                    case "DF":
                        value = FumblesRecovered.ToString();
                        break;
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Uses the same stat for WR and TE as for QB (rushing yards), while running backs show
    /// receiving yards instead.
    /// </summary>
    public string StatsCol4Value
    {
        get
        {
            string value = "0";

            if (StatsMode == 1)
            {
                switch (Position)
                {
                    case "QB":
                        value = ProjectedRushingYards.ToString();
                        break;
                    case "RB":
                        value = ProjectedReceivingYards.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = ProjectedRushingYards.ToString();
                        break;
                    case "PK":
                        value = ProjectedPATs.ToString();
                        break;
                    case "DF":
                        value = ProjectedDefensiveTDs.ToString();
                        break;
                }
            }
            else
            {
                switch (Position)
                {
                    case "QB":
                        value = RushingYards.ToString();
                        break;
                    case "RB":
                        value = ReceivingYards.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = RushingYards.ToString();
                        break;
                    case "PK":
                        value = PATs.ToString();
                        break;
                    case "DF":
                        value = DefensiveTDs.ToString();
                        break;
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Kickers show fantasy points here. decimal ToString keeps the stored scale and uses the
    /// current culture, e.g. 142.50m prints as "142.50" in an en-US culture. Defenses show
    /// OpponentPPG or ProjectedOpponentPPG, both whole numbers.
    /// </summary>
    public string StatsCol5Value
    {
        get
        {
            string value = "0";

            if (StatsMode == 1)
            {
                switch (Position)
                {
                    case "QB":
                        value = ProjectedRushingTDs.ToString();
                        break;
                    case "RB":
                        value = ProjectedReceivingTDs.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = ProjectedRushingTDs.ToString();
                        break;
                    case "PK":
                        value = ProjectedFP.ToString();
                        break;
                    case "DF":
                        value = ProjectedOpponentPPG.ToString();
                        break;
                }
            }
            else
            {
                switch (Position)
                {
                    case "QB":
                        value = RushingTDs.ToString();
                        break;
                    case "RB":
                        value = ReceivingTDs.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = RushingTDs.ToString();
                        break;
                    case "PK":
                        value = PreviousSeasonFP.ToString();
                        break;
                    case "DF":
                        value = OpponentPPG.ToString();
                        break;
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Kickers get an empty string, because their points appear in column 5 and this column is
    /// collapsed by StatsCol6Width. Other known positions show fantasy points for the current mode.
    /// </summary>
    public string StatsCol6Value
    {
        get
        {
            string value = "0";

            if (StatsMode == 1)
            {
                switch (Position)
                {
                    case "QB":
                        value = ProjectedFP.ToString();
                        break;
                    case "RB":
                        value = ProjectedFP.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = ProjectedFP.ToString();
                        break;
                    case "PK":
                        value = string.Empty;
                        break;
                    case "DF":
                        value = ProjectedFP.ToString();
                        break;
                }
            }
            else
            {
                switch (Position)
                {
                    case "QB":
                        value = PreviousSeasonFP.ToString();
                        break;
                    case "RB":
                        value = PreviousSeasonFP.ToString();
                        break;
                    case "WR":
                    case "TE":
                        value = PreviousSeasonFP.ToString();
                        break;
                    case "PK":
                        value = string.Empty;
                        break;
                    case "DF":
                        value = PreviousSeasonFP.ToString();
                        break;
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Kickers get an absolute width of 0 through the implicit conversion from a number, which
    /// hides column 6. Every other position, including unknown ones, gets one star share, so the
    /// Auto starting value is always overwritten.
    /// </summary>
    public GridLength StatsCol6Width
    {
        get
        {
            GridLength width = GridLength.Auto;

            if (Position == "PK")
            {
                width = 0;
            }
            else
            {
                width = GridLength.Star;
            }

            return width;
        }
    }
}
