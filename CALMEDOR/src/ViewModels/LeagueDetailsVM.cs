/*
 * Holds the league-level settings and counters the league screens show, with a list of per-team
 * entries. Each entry computes a logo path, theme-dependent text colors and a win-loss record. The
 * members mirror LeagueDetailsVMForMobile and its team info type one for one, so values can be
 * copied across member by member.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using System.Runtime;
using System.Xml.Serialization;
using CALMEDOR.Communications;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.ApplicationModel;


namespace CALMEDOR.ViewModels
{
    public partial class LeagueDetailsVM
    {
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public int LastCompletedLeagueWeek { get; set; }
        public bool BestBallLeague { get; set; }
        /// <summary>
        /// True only for league type IDs 13, 31 and 32, the same set as the mobile model. An unset
        /// ID of 0 gives false.
        /// </summary>
        public bool TerminatorLeague
        {
            get
            {
                if (this.CALMEDORLeagueTypeID == 13 || this.CALMEDORLeagueTypeID == 31 || this.CALMEDORLeagueTypeID == 32)
                {
                    return true;
                }
                return false;
            }
        }
        public bool WeeklyChallengeLeague { get; set; }
        public bool PlayoffChallengeLeague { get; set; }
        public bool PlayerOneLeague { get; set; }
        public bool ChopLeague { get; set; }
        public bool AllowTrading { get; set; }
        public bool AllowFAAB { get; set; }
        public bool DynastyLeague { get; set; }
        public bool SuperflexLeague { get; set; }
        public bool VictoryPointsScoring { get; set; }
        public int UsersTeamFAABDollarsRemaining { get; set; }
        public int UsersTeamBidGroupsCreated { get; set; }
        public int UsersTeamTradeOffersCreated { get; set; }
        public int UsersTeamTradeOffersReceived { get; set; }
        /// <summary>
        /// Total trade traffic for the user's team: 2 created and 3 received give 5.
        /// </summary>
        public int UsersTeamTradeOffersSentAndReceived
        {
            get
            {
                return this.UsersTeamTradeOffersCreated + this.UsersTeamTradeOffersReceived;
            }
        }
        public List<LeagueDetailsVMTeamInfo> Teams { get; set; }
        public bool ContestRostersLocked { get; set; }
        public bool BigGorillaEarlyRampageLeague { get; set; }
        public bool AllowAccessToDraftRoom { get; set; }

        public LeagueDetailsVM()
        {
            // Teams starts empty, so it can be filled or bound without a null check.
            this.Teams = new List<LeagueDetailsVMTeamInfo>();
        }
    }


    //10:05AM 07/17/2020.
    public class LeagueDetailsVMTeamInfo
    {
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public string OwnerDisplayName { get; set; }
        public string TeamLogoFileName { get; set; }
        public int SeasonWins { get; set; }
        public int SeasonLosses { get; set; }
        public int SeasonTies { get; set; }
        /// <summary>
        /// Returns the trimmed file name under SiteSettings.TeamLogosFolder. With no file name it
        /// returns the bare "anonymous_player.png", without the folder.
        /// </summary>
        public string TeamLogoImageUrl
        {
            get
            {
                string result = SiteSettings.TeamLogosFolder;
                if (String.IsNullOrEmpty(this.TeamLogoFileName) == true)
                {
                    result = "anonymous_player.png";
                }
                else
                {
                    result += this.TeamLogoFileName.Trim();
                }
                return result;
            }
        }
        /// <summary>
        /// Read from the current RequestedTheme each time. Only Dark selects the dark resource;
        /// every other theme gets the light one.
        /// </summary>
        public Color TeamFlyoutTextColor
        {
            get
            {
                if (Application.Current.RequestedTheme == AppTheme.Dark)
                {
                    return (Color)Application.Current.Resources["TextColorDark"];
                }
                return (Color)Application.Current.Resources["TextColorLight"];
            }
        }
        public Color TeamFlyoutTextColorGray
        {
            get
            {
                if (Application.Current.RequestedTheme == AppTheme.Dark)
                {
                    return (Color)Application.Current.Resources["SystemGray0Dark"];
                }
                return (Color)Application.Current.Resources["SystemGray0Light"];
            }
        }
        public string SeasonRecord
        {
            get
            {
                // Ties are left out: 7 wins, 5 losses and 1 tie read "7-5".
                return this.SeasonWins + "-" + this.SeasonLosses;
            }
        }
        //6:54PM 11/09/2021.
        public bool EmpireReigningChamp { get; set; }
    }
}
