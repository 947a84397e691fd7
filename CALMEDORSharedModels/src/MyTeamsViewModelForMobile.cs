using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    /// <summary>
    /// Payload for the mobile My Teams screen.
    /// </summary>
    public class MyTeamsVM
    {
        /// <summary>
        /// the user's account balance
        /// </summary>
        public decimal UserAccountBalance { get; set; }

        /// <summary>
        /// unused
        /// </summary>
        public decimal AndroidAppVersion { get; set; }

        /// <summary>
        /// the current version of the Xamarin app
        /// </summary>
        public decimal XamarinAppVersion { get; set; }

        public decimal MAUIAppVersion { get; set; }

        /// <summary>
        /// the ID of the notification that was last sent to a user's device
        /// </summary>
        public int LatestActivityFeedEventIDForUser { get; set; }

        /// <summary>
        /// indicates whether the user has available credits
        /// </summary>
        public bool UserHasAvailableCredits { get; set; }

        /// <summary>
        /// the current season mode (e.g. offseason, regular season, playoffs, etc.)
        /// </summary>
        public string SeasonMode { get; set; }

        /// <summary>
        /// indicates whether or not the system has rolled over for the week
        /// </summary>
        public bool SystemRolledOverForWeek { get; set; }

        /// <summary>
        /// indicated what NFLWeek is selected for the user
        /// </summary>
        public int NFLWeek { get; set; }

        /// <summary>
        /// Collection of the teams to bind to the mobile My Teams screen
        /// </summary>
        public List<MyTeamsTeam> Teams { get; set; }

        /// <summary>
        /// a developing collection of the Main Event leagues a user has or at least started
        /// purchasing into and not yet complete
        /// </summary>
        public List<MyTeamsMainEventPurchase> MainEventPurchases { get; set; }

        /// <summary>
        /// a collection of purchases that have started but have not been completed
        /// </summary>
        public List<IncompletePurchase> IncompletePurchases { get; set; }

        /// <summary>
        /// the user's filters currently in place on the mobile My Teams screen
        /// </summary>
        public List<MobileMyTeamsFilter> Filters { get; set; }

        /// <summary>
        /// the withdrawal requests made by the user on the mobile app
        /// </summary>
        public List<WithdrawalRequest> UsersWithdrawals { get; set; }

        /// <summary>
        /// set to TRUE if the db has the MobileBannerCarousels property set to TRUE
        /// </summary>
        public bool DisplayCarousel { get; set; }

        /// <summary>
        /// set to TRUE if there are any campaign active and the user is qualified to see them
        /// </summary>
        public bool PresentTargetedMobilePopup { get; set; }

        //the collection of campaigns only used on the mobile app
        public List<TargetedMobilePopupCampaign> TargetedMobilePopupCampaignsForUser { get; set; }

        /// <summary>
        /// the actual campaign to display
        /// </summary>
        public TargetedMobilePopupCampaign MobilePopupToDisplay { get; set; }

        /// <summary>
        /// set to TRUE if the user has players on his rosters on IR that aren't eligible to be on IR
        /// </summary>
        public bool NonEligiblePlayersOnIR { get; set; }

        /// <summary>
        /// a container class for the grid vm that we bind to a GridView on the mobile My Teams screen via a popup
        /// </summary>
        public NonEligiblePlayersOnIRForUserVM NonEligiblePlayersOnIRVM { get; set; }

        /// <summary>
        /// The lists are created empty so a response missing them does not leave nulls.
        /// TargetedMobilePopupCampaignsForUser, MobilePopupToDisplay and NonEligiblePlayersOnIRVM
        /// are not created here and can be null.
        /// </summary>
        public MyTeamsVM()
        {
            this.Teams = new List<MyTeamsTeam>();
            this.MainEventPurchases = new List<MyTeamsMainEventPurchase>();
            this.IncompletePurchases = new List<IncompletePurchase>();
            this.Filters = new List<MobileMyTeamsFilter>();
            this.UsersWithdrawals = new List<WithdrawalRequest>();
        }
    }
}
