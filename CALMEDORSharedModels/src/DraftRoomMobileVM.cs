/*
 * Holds the mobile draft-room view models: drafted-player and draft-pick rows, the upcoming draft
 * order, and the colored cells that render that order. DraftRoomMobileVM_DraftedPlayer and
 * DraftPickForMobile derive the same display values from the same raw fields. These are short
 * position labels, position styles from application resources, name forms that treat "DF" as a
 * team defense, headshot paths and a round.pick label. DraftOrderVMForDraftRoom walks
 * UpcomingDraftPicks in list order and turns them into at most ten DraftOrderCell objects. The
 * DraftOrderCell constructor picks colors and label text by a numeric cell type.
 */
using CALMEDOR.Shared;
using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// One drafted player as shown in the draft room. Apart from the raw fields, every member is a
    /// read-only value recomputed on each read.
    /// </summary>
    public class DraftRoomMobileVM_DraftedPlayer
    {
        public string PlayerID { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string Position { get; set; }

        public string PositionLabel
        {
            get
            {
                // Trims before matching, so " PK" still maps to "K", while unmatched codes come
                // back untrimmed, as stored. Position must not be null, since Trim is called on
                // it.
                switch (Position.Trim())
                {
                    case "PK":
                        return "K";
                    case "DF":
                        return "DST";
                    default:
                        //our default is whatever the postion is.
                        return Position;
                }
            }
        }

        public Xamarin.Forms.Style PositionColor
        {
            get
            {
                // Matches the lowercased code against six known positions; any other code gets the
                // PosColorFLEX style. The as cast yields null when a key holds something other
                // than a Style.
                switch (Position.ToLower())
                {
                    case "qb":
                       return Xamarin.Forms.Application.Current.Resources["PosColorQB"] as Xamarin.Forms.Style;
                    case "rb":
                        return Xamarin.Forms.Application.Current.Resources["PosColorRB"] as Xamarin.Forms.Style;
                    case "wr":
                        return Xamarin.Forms.Application.Current.Resources["PosColorWR"] as Xamarin.Forms.Style;
                    case "te":
                        return Xamarin.Forms.Application.Current.Resources["PosColorTE"] as Xamarin.Forms.Style;
                    case "pk":
                        return Xamarin.Forms.Application.Current.Resources["PosColorPK"] as Xamarin.Forms.Style;
                    case "df":
                        return Xamarin.Forms.Application.Current.Resources["PosColorDST"] as Xamarin.Forms.Style;
                    default:
                        return Xamarin.Forms.Application.Current.Resources["PosColorFLEX"] as Xamarin.Forms.Style;
                }
            }
        }

        public string NFLTeam { get; set; }

        public string NFLTeamAndPositionLabel
        {
            get
            {
                // Trims both parts and joins them with one space, e.g. NFLTeam "DAL " and Position
                // "WR" give "DAL WR". Both must be non-null.
                return this.NFLTeam.Trim() + " " + this.Position.Trim();
            }
        }

        public int ByeWeek { get; set; }

        public int DraftedRound { get; set; }

        public int DraftedRoundPick { get; set; }

        public string FullName
        {
            get
            {
                // A "DF" entry is a team defense whose display name is held in FirstName, so only
                // FirstName is returned. The comparison is exact and case-sensitive.
                if (this.Position == "DF")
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
                //for defense
                if (this.Position == "DF")
                {
                    return FirstName;
                }

                //rest of people
                if (String.IsNullOrEmpty(FirstName))
                {
                    return LastName;
                }
                // Keeps only the first letter, e.g. FirstName "Sam" and LastName "Lee" give "S.
                // Lee". The empty check above keeps Substring from failing on an empty first name.
                return FirstName.Substring(0, 1) + ". " + LastName;
            }
        }

        public string InjuryStatus { get; set; }

        public string SportsDataForeignKey { get; set; }

        public string HeadshotFileNameAndExtension { get; set; }

        /// <summary>
        /// Three outcomes. A defense uses its trimmed team abbreviation as a .png in the headshot
        /// folder. A player without SportsDataForeignKey gets the bare "anonymous.png" with no
        /// folder prefix. Any other player uses the trimmed key as a .jpg in that folder.
        /// </summary>
        public string HeadshotImageUrl
        {
            get
            {
                string headShotImageUrl = SiteSettings.PlayerHeadshotsFolder;
                if (this.Position == "DF")
                {
                    headShotImageUrl = headShotImageUrl + this.NFLTeam.Trim() + ".png";
                }
                else
                {
                    if (String.IsNullOrEmpty(SportsDataForeignKey))
                    {
                        headShotImageUrl = "anonymous.png";
                    }
                    else
                    {
                        headShotImageUrl = headShotImageUrl + SportsDataForeignKey.Trim() + ".jpg";
                    }

                }

                return headShotImageUrl;
            }
        }

        /// <summary>
        /// Round 0 means no round is set yet and shows " - ". Otherwise the round and the pick
        /// within the round are joined by a dot, e.g. round 3, pick 7 gives "3.7".
        /// </summary>
        public string PickLabel
        {
            get
            {
                if (DraftedRound == 0)
                {
                    return " - ";
                }
                return DraftedRound.ToString() + "." + DraftedRoundPick.ToString();
            }
        }
    }

    /// <summary>
    /// A draft slot with the team that owns it and the player picked in it. Its display properties
    /// follow the same rules as DraftRoomMobileVM_DraftedPlayer, with PickLabel driven by
    /// DraftRound and DraftRoundPick.
    /// </summary>
    public class DraftPickForMobile
    {
        public int DraftRound { get; set; }
        public int DraftRoundPick { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }

        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Position { get; set; }

        public string PositionLabel
        {
            get
            {
                switch (Position.Trim())
                {
                    case "PK":
                        return "K";
                    case "DF":
                        return "DST";
                    default:
                        //our default is whatever the postion is.
                        return Position;
                }
            }
        }

        public Xamarin.Forms.Style PositionColor
        {
            get
            {
                switch (Position.ToLower())
                {
                    case "qb":
                        return Xamarin.Forms.Application.Current.Resources["PosColorQB"] as Xamarin.Forms.Style;
                    case "rb":
                        return Xamarin.Forms.Application.Current.Resources["PosColorRB"] as Xamarin.Forms.Style;
                    case "wr":
                        return Xamarin.Forms.Application.Current.Resources["PosColorWR"] as Xamarin.Forms.Style;
                    case "te":
                        return Xamarin.Forms.Application.Current.Resources["PosColorTE"] as Xamarin.Forms.Style;
                    case "pk":
                        return Xamarin.Forms.Application.Current.Resources["PosColorPK"] as Xamarin.Forms.Style;
                    case "df":
                        return Xamarin.Forms.Application.Current.Resources["PosColorDST"] as Xamarin.Forms.Style;
                    default:
                        return Xamarin.Forms.Application.Current.Resources["PosColorFLEX"] as Xamarin.Forms.Style;
                }
            }
        }

        public string NFLTeam { get; set; }

        public string NFLTeamAndPositionLabel
        {
            get
            {
                return this.NFLTeam.Trim() + " " + this.Position.Trim();
            }
        }

        public int ByeWeek { get; set; }

        public string SportsDataForeignKey { get; set; }

        public string FullName
        {
            get
            {
                if (this.Position == "DF")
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
                //for defense
                if (this.Position == "DF")
                {
                    return FirstName;
                }

                //rest of people
                if (String.IsNullOrEmpty(FirstName))
                {
                    return LastName;
                }
                return FirstName.Substring(0, 1) + ". " + LastName;
            }
        }

        public string HeadshotImageUrl
        {
            get
            {
                string headShotImageUrl = SiteSettings.PlayerHeadshotsFolder;
                if (this.Position == "DF")
                {
                    headShotImageUrl = headShotImageUrl + this.NFLTeam.Trim() + ".png";
                }
                else
                {
                    if (String.IsNullOrEmpty(SportsDataForeignKey))
                    {
                        headShotImageUrl = "anonymous.png";
                    }
                    else
                    {
                        headShotImageUrl = headShotImageUrl + SportsDataForeignKey.Trim() + ".jpg";
                    }

                }

                return headShotImageUrl;
            }
        }

        /// <summary>
        /// Same rule as the drafted-player label: round 0 shows " - ", and any other round gives
        /// round.pick.
        /// </summary>
        public string PickLabel
        {
            get
            {
                if (DraftRound == 0)
                {
                    return " - ";
                }
                return DraftRound.ToString() + "." + DraftRoundPick.ToString();
            }
        }
    }

    /// <summary>
    /// One entry in the upcoming pick order, including whether the pick was traded and which team
    /// originally held it.
    /// </summary>
    public class DraftingTeam
    {
        public int OverallPick { get; set; }

        public int DraftRound { get; set; }
        public int DraftRoundPick { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }

        public string TeamNameTruncated
        {
            get
            {
                //Team names can only be 30 characters long. When not played with commish, computer pops in "Comp. Mgr.: <user name>".
                //this causes the user name text to truncate. Needed to remove the team name from the draft picks and show computer manager name.
                //To handle this text clipping prematurely - limiting shown name to 25 characters.
                string retName = TeamName;
                // Cuts names longer than 25 characters to their first 25, so a 30-character name
                // loses its last 5, while names of 25 or fewer pass through unchanged. TeamName
                // must be non-null.
                if (TeamName.Length > 25)
                {
                    retName = TeamName.Remove(25);
                }
                return retName;

            }
        }

        public string IconName { get; set; }

        public bool LoggedIntoDraftRoom { get; set; }

        public bool OnTheClock { get; set; }
        public bool TradedPick { get; set; }

        public int TradedPickOriginalTeamID { get; set; }


        public string TradedPickOriginalTeamName { get; set; }

    }

    /// <summary>
    /// Upcoming pick order for the draft room, plus the number of picks until the user's team is on
    /// the clock, as supplied by whoever fills the model.
    /// </summary>
    public class DraftOrderVMForDraftRoom
    {
        public List<DraftingTeam> UpcomingDraftPicks { get; set; }

        public int NumOfPicksTilUsersTeamOnClock { get; set; }

        /// <summary>
        /// Turns UpcomingDraftPicks, in list order, into at most ten display cells. Each pick
        /// becomes a type 2 cell when it belongs to usersTeamID and a type 3 cell otherwise. A type
        /// 1 round-label cell is inserted before the first pick of each later round. Trace for
        /// R1.11, R1.12 (the user's pick), then round 2: cell 0 is R1.11, cell 1 is the user's
        /// pick, cell 2 is the round-2 label, and cells 3 to 9 are the first seven round-2 picks.
        /// An empty list gives an empty result.
        /// </summary>
        public List<DraftOrderCell> GetDraftOrderCells(int usersTeamID)
        {
            int cellIndex = 0;
            List<DraftOrderCell> retCells = new List<DraftOrderCell>();
            // Starts at 0 so no label precedes the very first pick, whatever round it is in.
            int previousRoundNumber = 0;

            foreach (DraftingTeam upcomingPick in UpcomingDraftPicks)
            {
                //is this a new round that we have to add an extra cell for that says ROUND X?
                if (previousRoundNumber > 0 && previousRoundNumber != upcomingPick.DraftRound)
                {
                    DraftOrderCell roundLabelCell = new DraftOrderCell(cellIndex, upcomingPick, 1);
                    retCells.Add(roundLabelCell);
                    cellIndex += 1;

                    // The cap is also checked right after a label. If a label lands in the tenth
                    // slot, the list ends with that label and the pick that follows it is not
                    // added.
                    if (cellIndex >= 10)
                    {
                        break;
                    }
                }

                if (upcomingPick.TeamID == usersTeamID)
                {
                    //is our users team
                    DraftOrderCell usersPickCell = new DraftOrderCell(cellIndex, upcomingPick, 2);
                    retCells.Add(usersPickCell);

                }
                else
                {
                    //not our users team
                    DraftOrderCell usersPickCell = new DraftOrderCell(cellIndex, upcomingPick, 3);
                    retCells.Add(usersPickCell);

                }


                // Recorded only after the pick cell is added, so the next iteration compares its
                // round against this pick's round.
                previousRoundNumber = upcomingPick.DraftRound;
                cellIndex += 1;

                if (cellIndex >= 10)
                {
                    break;
                }
            }
            return retCells;
        }

        /// <summary>
        /// Starts with an empty list, so GetDraftOrderCells can run before any picks are assigned
        /// and simply returns no cells.
        /// </summary>
        public DraftOrderVMForDraftRoom()
        {
            this.UpcomingDraftPicks = new List<DraftingTeam>();
        }


    }

    /// <summary>
    /// One cell in the draft-order strip. CellIndex is its zero-based position as assigned by
    /// GetDraftOrderCells.
    /// </summary>
    public class DraftOrderCell
    {
        public int CellIndex { get; set; }

        public Xamarin.Forms.Color FrameBackgroundColor { get; set; }


        public bool ShowLabel { get; set; }

        public string LabelText { get; set; }

        /// <summary>
        /// Sets only CellIndex; the background color, label flag and label text stay at their
        /// defaults.
        /// </summary>
        public DraftOrderCell(int cellIndex)
        {
            this.CellIndex = cellIndex;
        }

        /// <summary>
        /// Like the one-argument form, this assigns nothing but CellIndex.
        /// </summary>
        public DraftOrderCell(int cellIndex, DraftingTeam teamPick)
        {
            this.CellIndex = cellIndex;
        }

        public DraftOrderCell(int cellIndex, DraftingTeam teamPick, int cellType)
        {
            this.CellIndex = cellIndex;

            // Type 1 is a round label with a BlueDraftRoundBar background and text of "R", a line
            // break and the round number, so round 2 reads R above 2. Type 2 is the user's pick in
            // Green4, and type 3 is another team's pick in BlueDraftRoundBarTeam; both have no
            // label. Any other value matches no case and leaves the cell as the one-argument
            // constructor would.
            switch (cellType)
            {
                case 1:
                    this.FrameBackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["BlueDraftRoundBar"];
                    this.ShowLabel = true;
                    this.LabelText = "R\n" + teamPick.DraftRound.ToString();
                    break;

                case 2:
                    //usersTeam
                    this.FrameBackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Green4"];
                    this.ShowLabel = false;
                    this.LabelText = string.Empty;
                    break;

                case 3:
                    //not users team
                    this.FrameBackgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["BlueDraftRoundBarTeam"];
                    this.ShowLabel = false;
                    this.LabelText = string.Empty;
                    break;

            }

        }

    }
}
