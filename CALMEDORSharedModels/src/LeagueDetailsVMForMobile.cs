using System;
using System.Collections.Generic;

using Xamarin.Forms;


namespace CALMEDOR.Shared.Models
{
    // Class to support league actions (as opposed to team actions)
    public class LeagueDetailsVMForMobile
    {
        // Retain basic things so we can support helper visibility functions in the helper.
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public int LastCompletedLeagueWeek { get; set; }
        public bool BestBallLeague { get; set; }
        public bool TerminatorLeague
        {
            get
            {
                // Three type IDs share the terminator rules. A new variant must be added to this
                // list or it is treated as a normal league.
                if (CALMEDORLeagueTypeID == 13 ||   // Terminator
                    CALMEDORLeagueTypeID == 31 ||   // High Roller
                    CALMEDORLeagueTypeID == 32)     // Mike Ditka
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool WeeklyChallengeLeague { get; set; }
        public bool PlayoffChallengeLeague { get; set; }
        public bool AllowTrading { get; set; }
        public bool AllowFAAB { get; set; }
        public bool DynastyLeague { get; set; }
        public bool SuperflexLeague { get; set; }
        public bool VictoryPointsScoring { get; set; }
        public int UsersTeamFAABDollarsRemaining { get; set; }
        public int UsersTeamBidGroupsCreated { get; set; }
        public int UsersTeamTradeOffersCreated { get; set; }
        public int UsersTeamTradeOffersReceived { get; set; }
        public int UsersTeamTradeOffersSentAndReceived
        {
            get
            {
                // The trade counts are summed on every read rather than stored, so the total stays
                // in step with both counts.
                return this.UsersTeamTradeOffersCreated + this.UsersTeamTradeOffersReceived;
            }
        }

        // Added to support user specific flyout menu dynamically on the mobile app
        public List<LeagueDetailsVMForMobileTeamInfo> Teams { get; set; }

        // Added to support special visibility based on League Contest status
        public bool ContestRostersLocked { get; set; }
        public bool BigGorillaEarlyRampageLeague { get; set; }


        public LeagueDetailsVMForMobile()
        {
            // Teams starts empty so the flyout menu can bind before any team is loaded.
            Teams = new List<LeagueDetailsVMForMobileTeamInfo>();
        }

    }

    // Class to support dynamic flyout menu
    public class LeagueDetailsVMForMobileTeamInfo
    {
        public int TeamID { get; set; }

        // Displays at top of flyout menu
        public string TeamName { get; set; }

        // Displays as a link to profile
        public string OwnerDisplayName { get; set; }

        public string TeamLogoFileName { get; set; }

        // This can be used at the top of the flyout menu dynamically
        public int SeasonWins { get; set; }
        public int SeasonLosses { get; set; }
        public int SeasonTies { get; set; }


        // Allow the viewmodel to map the logo up to the image
        public string TeamLogoImageUrl
        {
            get
            {
                // The folder prefix is concatenated as is, so TeamLogosFolder must end with its
                // separator. For example, folder "logos/" and file "a.png " give "logos/a.png".
                string logoUrl = SiteSettings.TeamLogosFolder;
                if (String.IsNullOrEmpty(this.TeamLogoFileName))
                {
                    // With no file name, a bare image name is returned without the folder, so it
                    // resolves as a bundled app resource.
                    logoUrl = "anonymous.png";
                }
                else
                {
                    logoUrl += this.TeamLogoFileName.Trim();
                }


                return logoUrl;
            }
        }

        public Color TeamFlyoutTextColor
        {
            get
            {
                // Read on every get and not tied to a theme-change event, so the color updates
                // only when the binding re-reads it.
                if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                {
                    // The cast throws if the resource key is missing or holds something other than
                    // a Color.
                    return (Color)Application.Current.Resources["TextColorDark"];
                }
                else
                {
                    return (Color)Application.Current.Resources["TextColorLight"];
                }
            }
        }

        public Color TeamFlyoutTextColorGray
        {
            get
            {
                if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                {
                    return (Color)Application.Current.Resources["SystemGray0Dark"];
                }
                else
                {
                    return (Color)Application.Current.Resources["SystemGray0Light"];
                }
            }
        }
        public string SeasonRecord
        {   
            get
            {
                // Ties are left out. A 5-3-1 record shows as "5-3".
                return this.SeasonWins.ToString() + "-" + this.SeasonLosses.ToString();
            }
        }
     

        public bool EmpireReigningChamp { get; set; }
    
    }



}
