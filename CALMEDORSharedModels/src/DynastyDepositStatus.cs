using System;

namespace CALMEDOR.Shared.Models
{
    //the model that is returned with the JSON returned from the API when checking the status of a 
    //dynasty league request deposit
    public class DynastyDepositStatus
    {
        /// <summary>
        /// the ID of the newly created league
        /// </summary>
        public int LeagueID { get; set; }

        /// <summary>
        /// the name of the newly created league
        /// </summary>
        public string LeagueName { get; set; }

        /// <summary>
        /// the ID of the team that the user selected to build the new dynasty league
        /// </summary>
        public int TeamID { get; set; }

        /// <summary>
        /// the name of the team that the user selected to build the new dynasty league
        /// </summary>
        public string TeamName { get; set; }

        /// <summary>
        /// the season the new league is starting in
        /// </summary>
        public int Season { get; set; }

        /// <summary>
        /// the entry fee the user is going to pay into his league to create it
        /// </summary>
        public int LeagueEntryFee { get; set; }

        /// <summary>
        /// the amount of the initial deposit the user is going to start the process of 
        /// creating his dynasty league
        /// </summary>
        public int DepositAmount { get; set; }

        /// <summary>
        /// indicates whether or not the user has paid his deposit into the team he's
        /// creating the dynasty league with
        /// </summary>
        public bool DepositPaid { get; set; }

        /// <summary>
        /// if the user has paid his deposit, this will be the SiteUserID of the user
        /// that paid it
        /// </summary>
        public int DepositedBySiteUserID { get; set; }

        /// <summary>
        /// if the user has paid his deposit, this will be the email address on the account
        /// of the user that paid it
        /// </summary>
        public string DepositedByEmailAddress { get; set; }

        /// <summary>
        /// the date time the user paid his deposit (if he has paid it)
        /// </summary>
        public DateTime DepositDateTime { get; set; }

        /// <summary>
        /// the PK of the account transction that was added to user's account finance records
        /// when he made his deposit
        /// </summary>
        public int DepositAccountTranID { get; set; }

        /// <summary>
        /// the user's account balance after his deposit tran was recorded
        /// </summary>
        public decimal AccountBalance { get; set; }

        /// <summary>
        /// the PK of the trade offer that goes with building the dynasty league via a trade
        /// </summary>
        public int CurrentTradeOfferID { get; set; }
    }
}
