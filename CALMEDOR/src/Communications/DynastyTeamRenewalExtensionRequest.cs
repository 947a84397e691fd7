/*
 * Holds a request to extend a team's renewal deadline. It records the league and team, owner
 * identity, the season, when the request was made and the new deadline, along with a preformatted
 * label for that deadline.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.Communications
{
    public class DynastyTeamRenewalExtensionRequest
    {
        public int DynastyTeamRenewalExtensionRequestID { get; set; }
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int OwnerSiteUserID { get; set; }
        public string OwnerFirstName { get; set; }
        public string OwnerLastName { get; set; }
        public string OwnerEmailAddress { get; set; }
        public string OwnerNickName { get; set; }
        public string OwnerDisplayName { get; set; }
        /// <summary>
        /// The season is stored as a plain integer year value.
        /// </summary>
        public int RenewalForNFLSeason { get; set; }
        public DateTime RequestDateTime { get; set; }
        public DateTime NewRenewalDeadlineDate { get; set; }
        public string NewRenewalDeadlineDateLabel { get; set; }
    }
}
