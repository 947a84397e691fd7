using System;

namespace CALMEDOR.Communications
{
    public class TeamSummaryItemForMobile
    {
        public string LTUID { get; set; }
        public int LeagueID { get; set; }
        public string UsersTeamIcon { get; set; }
        public int UsersTeamID { get; set; }
        public string LeagueName { get; set; }
        public string UsersTeamName { get; set; }
        public bool ChopLeague { get; set; }
        // General data
        public string NavLeagueTeamDescription { get; set; }

        public string TeamLogoImageUrl
        {
            get
            {
                // set prefix then suffix
                string headshotFileName = SiteSettings.TeamLogosFolder;

                // Null or empty icon gives the bare default file name with no folder prefix.
                if (String.IsNullOrEmpty(this.UsersTeamIcon))
                {
                    // use default
                    headshotFileName = @"anonymous.png";
                }
                else
                {
                    headshotFileName += this.UsersTeamIcon.Trim();
                }

                return headshotFileName;
            }
        }
        // text color
        public Color TeamFlyoutTextColor
        {
            get
            {
                // Reads the theme on each get; nothing raises a change, so a theme switch shows
                // only after a rebind.
                return (AppTheme.Dark == Application.Current.RequestedTheme) ? (Color)Application.Current.Resources["TextColorDark"] : (Color)Application.Current.Resources["TextColorLight"];
            }
        }
        public Color TeamFlyoutTextColorGray
        {
            get
            {
                return (AppTheme.Dark == Application.Current.RequestedTheme) ? (Color)Application.Current.Resources["SystemGray0Dark"] : (Color)Application.Current.Resources["SystemGray0Light"];
            }
        }
        // for links and label suffixes
        public bool WaiversInLeague { get; set; }
        public bool DraftBoardForLeague { get; set; }
        public bool ContestLeaderboardForLeagueType { get; set; }
        // playoffs
        public string PlayoffsConfigCode { get; set; }
        public bool UsePlayoffs
        {
            get
            {
                // Any non-empty config code turns playoffs on.
                return !String.IsNullOrEmpty(PlayoffsConfigCode);
            }
        }
    }
    // AllowUsersToExitLeagueViewModel
    public class AllowUsersToExitLeagueViewModel
    {
        // set from the league type 
        public bool LeagueTypeAllowsUsersToExit { get; set; }
        // set from the league app table
        public DateTime DraftStartDateTime { get; set; }
        // set from the sp that counts open teams in a league
        public int MinutesUntilDraftStarts { get; set; }
        public int NumberOfUnownedTeamsInLeague { get; set; }
        public bool SlowDraft { get; set; }
        // is this a first year dynasty league? exception to the rule below...
        public bool FirstYearLeague { get; set; }
        public bool UserIsPrimaryTeamOwner { get; set; }
        /// <summary>
        /// Checks run in order, and the first match wins, so a non-owner gets code 6 even in a
        /// league type that forbids exit.
        /// </summary>
        public ExitLeagueStatus ExitNowStatus
        {
            get
            {
                if (!this.UserIsPrimaryTeamOwner)
                {
                    return ExitLeagueStatus.ExitNotAllowedIfNotPrimaryTeamOwner;
                }
                if (!this.LeagueTypeAllowsUsersToExit)
                {
                    return ExitLeagueStatus.ExitNotAllowedForLeagueType;
                }
                // DYNASTY LEAGUES: 1st year dynasty can be changed pre draft...
                if (this.FirstYearLeague == true)
                {
                    // who cares about draft rooms and slow drafts when the draft already started...    
                    if (this.MinutesUntilDraftStarts < 0)
                    {
                        return ExitLeagueStatus.ExitNotAllowedOnceDraftStartTimeHasPassed;
                    }
                    if (NumberOfUnownedTeamsInLeague == 0)
                    {
                        return ExitLeagueStatus.ExitNotAllowedForFilledLeague;
                    }
                    // slow draft rules
                    if (this.SlowDraft == true)// must use sit n go draft room for exiting because it isnt open 2 weeks prior to draft anyway..
                    {
                        return ExitLeagueStatus.CanExit;
                    }
                    // Exit not allowed for a league w unowned teams if the draft room is open: open = (15 minutes prior to draft - indicator for practical purpose is minutes until draft start <15)
                    // subtle scenario if I place 8 owned teams...
                    if (NumberOfUnownedTeamsInLeague > 4)
                    {
                        return ExitLeagueStatus.CanExit;
                    }
                    if (MinutesUntilDraftStarts > 15)
                    {
                        return ExitLeagueStatus.CanExit;
                    }
                    return ExitLeagueStatus.ExitNotAllowedForLeaguesWithLessThan15minsBeforeDraftAndFourOrLessUnownedTeams;
                }
                // Every league that is not first-year ends here, whatever its league type.
                return ExitLeagueStatus.ExitNotAllowedForDynastyLeaguesBeyondFirstSeason;
            }
        }
        // what did they do
        public enum ExitLeagueStatus
        {
            CanExit = 1,
            ExitNotAllowedForLeagueType = 2,
            ExitNotAllowedForFilledLeague = 3,
            ExitNotAllowedForLeaguesWithLessThan15minsBeforeDraftAndFourOrLessUnownedTeams = 4,
            ExitNotAllowedForDynastyLeaguesBeyondFirstSeason = 5,
            ExitNotAllowedIfNotPrimaryTeamOwner = 6,
            ExitNotAllowedOnceDraftStartTimeHasPassed = 7
        }
    }
}
