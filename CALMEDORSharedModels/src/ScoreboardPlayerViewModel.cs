/*
 * One player's scoreboard line: identity, fantasy points, real game score and lock state, plus
 * theme-aware colours. Display strings are derived from stored fields. The colours are read from
 * Application.Current.Resources, choosing a "Dark" key when the requested OS theme is dark. Locked
 * decides between pre-game output and in-game or final output, and GameStatus then separates final
 * from in-progress.
 */
using System;
using Xamarin.Forms;
using System.Runtime.CompilerServices;

using CALMEDOR.Shared.Models;

namespace CALMEDOR.Shared.Models
{
    public class ScoreboardPlayerViewModel
    {
        public int TeamID { get; set; }
        public string TeamName { get; set; } = null!;
        public string PlayerID { get; set; } = null!;
        public string LastName { get; set; } = null!;
        public string FirstName { get; set; } = null!;
        public string FirstInitialAndLastName
        {
            get
            {
                // "DF" returns FirstName; a null or empty first name returns LastName; otherwise
                // first "Xavier" and last "Y" give "X. Y".
                if (this.Position == "DF")
                {
                    return this.FirstName;
                }
                else if (String.IsNullOrEmpty(this.FirstName))
                {
                    return this.LastName;
                }
                else { return this.FirstName!.Substring(0, 1) + ". " + this.LastName!; }
            }
        }
        public string Position { get; set; } = null!;
        public string HeadshotImageUrl
        {
            get
            {
                String playerHeadshotImageURL = SiteSettings.PlayerHeadshotsFolder;

                // "DF" uses the team plus ".png", a missing foreign key gives the bare
                // "anonymous.png", otherwise the folder plus the trimmed key and ".jpg".
                if (this.Position == "DF")
                {
                    playerHeadshotImageURL = playerHeadshotImageURL + this.NFLTeam!.Trim() + ".png";
                }
                else if (String.IsNullOrEmpty(this.SportsDataForeignKey))
                {
                    playerHeadshotImageURL = "anonymous.png";
                }
                else { playerHeadshotImageURL = playerHeadshotImageURL + this.SportsDataForeignKey!.Trim() + ".jpg"; }

                return playerHeadshotImageURL;
            }
        }
        public string NFLTeamFormattedStringTrailingSpace
        {
            get
            {
                // The two NFLTeam formats differ only in where the single space goes; a null team
                // yields just the space.
                return this.NFLTeam + " ";
            }
        }

        public string NFLTeamFormattedStringLeadingSpace
        {
            get
            {
                return " " + this.NFLTeam;
            }
        }
        public string NFLTeam { get; set; } = null!;
        public int RosterStatus { get; set; }
        public string NextGameOpponent { get; set; } = null!;
        public string NextGameKickoff { get; set; } = null!;
        public decimal ProjectedFantasyPoints { get; set; }
        public decimal FantasyPoints { get; set; }
        public string StatsText { get; set; } = null!;
        public string GameHomeTeam { get; set; } = null!;
        public string GameVisitorTeam { get; set; } = null!;
        public int GameHomeTeamScore { get; set; }
        public int GameVisitorScore { get; set; }
        public string MatchScoreAndStateFormattedString
        {
            get
            {
                // Home team and score, two spaces, visitor and score, then status, so "AAA 21  BBB
                // 14 Final".
                return this.GameHomeTeam + " " + this.GameHomeTeamScore.ToString() + "  " + this.GameVisitorTeam + " " + this.GameVisitorScore.ToString() + " " + this.GameStatus;
            }
        }

        public string GameStatus { get; set; } = null!;

        public string GameStatusLabel
        {
            get
            {
                // Before lock the label shows GameDay; once locked it shows GameStatus.
                if (!this.Locked)
                {
                    return this.GameDay;
                }
                else { return this.GameStatus; }

            }
        }

        public Color GameStatusColor
        {
            get
            {
                // Unlocked players get no background. Once locked, GameStatus must be non-null. It
                // is lower-cased, so "Final" in any casing selects the completed colour, and every
                // other status counts as in progress.
                if (this.Locked)
                {
                    switch (this.GameStatus.ToLower())
                    {
                        case "final"://game has ended
                            if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                            {
                                // The explicit cast throws if the resource key is missing or does
                                // not hold a Color.
                                return ((Color)Application.Current.Resources["ScoreboardCompletedPlayerDark"]);
                            }
                            else
                            {
                                return ((Color)Application.Current.Resources["ScoreboardCompletedPlayer"]);
                            }
                        default://game is in-progress
                            if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                            {
                                return ((Color)Application.Current.Resources["ScoreboardInGamePlayerDark"]);
                            }
                            else
                            {
                                return ((Color)Application.Current.Resources["ScoreboardInGamePlayer"]);
                            }
                    }

                }
                else //game has not started
                {
                    return Color.Transparent;
                }
            }
        }

        //This is text that goes over its corresponding bg
        public Color GameStatusTextColor
        {
            get
            {
                if (this.Locked)
                {
                    // Mirrors GameStatusColor but returns font colours; unlike the background, the
                    // unlocked case still returns a pre-game font colour instead of Transparent.
                    switch (this.GameStatus.ToLower())
                    {
                        case "final"://game has ended
                            if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                            {
                                return ((Color)Application.Current.Resources["ScoreboardCompletedPlayerFontDark"]);
                            }
                            else
                            {
                                return ((Color)Application.Current.Resources["ScoreboardCompletedPlayerFont"]);
                            }
                        default://game is in-progress
                            if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                            {
                                return ((Color)Application.Current.Resources["ScoreboardInGamePlayerFontDark"]);
                            }
                            else
                            {
                                return ((Color)Application.Current.Resources["ScoreboardInGamePlayerFont"]);
                            }
                    }

                }
                else
                {
                    // The pre-game font also follows the requested OS theme.
                    if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                    {
                        return ((Color)Application.Current.Resources["ScoreboardPreGamePlayerFontDark"]);
                    }
                    else
                    {
                        return ((Color)Application.Current.Resources["ScoreboardPreGamePlayerFont"]);
                    }
                }

            }
        }

        public string GameDay { get; set; } = null!;
        public bool Locked { get; set; }
        public bool InPossession { get; set; }
        public Color InPossessionColor
        {
            get
            {
                // Only InPossession affects the result: true picks SEA-Secondary and false picks
                // WAS-Secondary, whether or not Locked is set.
                if (this.Locked)
                {
                    if (this.InPossession)
                    {
                        return ((Color)Application.Current.Resources["SEA-Secondary"]);
                    }
                    else
                    {
                        return ((Color)Application.Current.Resources["WAS-Secondary"]);
                    }
                }
                else
                {
                    if (this.InPossession)
                    {
                        return ((Color)Application.Current.Resources["SEA-Secondary"]);
                    }
                    else
                    {
                        return ((Color)Application.Current.Resources["WAS-Secondary"]);
                    }
                }

            }


        }

        public string SportsDataForeignKey { get; set; } = null!;
        //DEAFULT CTOR

        public ScoreboardPlayerViewModel()
        {
            // A new instance starts with an empty, non-null PlayerID; the other strings stay unset
            // until assigned.
            this.PlayerID = string.Empty;
        }
 

        public string MatchScoreFormattedString
        {
            get
            {
                // Same layout as MatchScoreAndStateFormattedString without the trailing status, so
                // "AAA 21  BBB 14".
                return this.GameHomeTeam + " " + this.GameHomeTeamScore.ToString() + "  " + this.GameVisitorTeam + " " + this.GameVisitorScore.ToString();
            }
        }


    }
}
