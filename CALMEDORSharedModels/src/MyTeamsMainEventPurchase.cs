using System;

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// a container class to store the information for a League that's in the composition stage.
    /// </summary>
    public class MyTeamsMainEventPurchase
    {
        /// <summary>
        /// the ID of the user's league
        /// </summary>
        public int LeagueID { get; set; }

        /// <summary>
        /// the name of the user's league
        /// </summary>
        public string LeagueName { get; set; }

        /// <summary>
        /// the name of the user's fantasy team
        /// </summary>
        public string TeamName { get; set; }

        /// <summary>
        /// indicates whether the purchase is complete or not
        /// </summary>
        public bool PurchaseComplete { get; set; }

        /// <summary>
        /// the date and time the draft is scheduled to start
        /// </summary>
        public DateTime DraftStartDateTime { get; set; }

        /// <summary>
        /// DraftStartDateTime defaults to DateTime.MinValue when the JSON omits it.
        /// </summary>
        public MyTeamsMainEventPurchase()
        {
            
        }


    }
}
