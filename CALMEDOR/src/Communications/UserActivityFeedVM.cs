/*
 * Holds a user's activity feed as a list of items, each tied to a league, a team and a chat
 * channel ID. An item decodes its description from Base64 only for activity type 1. Its image
 * depends on the type: the team logo for chat messages, a trade icon for the three trade events,
 * and the bare logos folder otherwise.
 */
using System;

namespace CALMEDOR.Communications
{
    public class UserActivityFeedVM
    {

        public List<UserActivityItem> UserActivities { get; set; }

        public UserActivityFeedVM()
        {
            UserActivities = new List<UserActivityItem>();
        }
    }

    public class UserActivityItem
    {
        public int ActivityFeedEventID { get; set; }

        public int ActivityTypeID { get; set; }

        public string LTUID { get; set; }

        public int LeagueID { get; set; }

        public int UsersTeamID { get; set; }

        public string LeagueName { get; set; }

        public string TeamName { get; set; }

        public string TeamLogo { get; set; }

        public string ActivityTitle { get; set; }

        public DateTime ActivityDateTime { get; set; }
        
        public string SinceActivity { get; set; }
        
        public string ActivityDescription { get; set; }

        public string ActivityDescriptionDecoded
        {
            get
            {
                // Only type 1 is decoded from Base64, and every other type is returned exactly as
                // stored.
                if (ActivityTypeID == 1)
                {
                    return Services.Utilities.Base64Decode(ActivityDescription);
                }
                else
                {
                    return ActivityDescription;
                }
            }
        }

        public string AlertImageSourceUrl
        {
            get
            {
                // The logos folder is returned unchanged for any type the switch does not handle.
                string alertImageSourceUrl = SiteSettings.TeamLogosFolder;
                switch (ActivityTypeID)
                {
                    case (int)UserActivityTypes.NewChatMessage:
                        //Get the team logo associated with it
                        if(string.IsNullOrEmpty(TeamLogo))
                        {
                            alertImageSourceUrl = "anonymous_player.png";
                        }
                        else
                        {
                            alertImageSourceUrl = alertImageSourceUrl + TeamLogo.Trim();
                        }
                    break;
                    // The three trade events share one icon through stacked case labels.
                    case (int)UserActivityTypes.NewTradeOffer:
                    case (int)UserActivityTypes.TradeOfferAccepted:
                    case (int)UserActivityTypes.TradeOfferDeclined:
                        alertImageSourceUrl = "icon_trade.png";
                    break;
                }
                return alertImageSourceUrl;
            }
        }

        public int ChatChannelID { get; set; }
	}
}
