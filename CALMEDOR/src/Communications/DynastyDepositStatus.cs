/*
 * Carries one team's deposit record for a league season: the entry fee, the amount deposited, who
 * paid and when, the account transaction and the balance. It has no logic. The empty constructor
 * leaves numbers at zero, DepositPaid false, strings null and DepositDateTime at
 * DateTime.MinValue.
 */
using System;

namespace CALMEDOR.Communications
{
    public class DynastyDepositStatus
    {
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int Season { get; set; }
        public int LeagueEntryFee { get; set; }
        public int DepositAmount { get; set; }
        public bool DepositPaid { get; set; }
        public int DepositedBySiteUserID { get; set; }
        public string DepositedByEmailAddress { get; set; }
        public DateTime DepositDateTime { get; set; }
        public int DepositAccountTranID { get; set; }
        public decimal AccountBalance { get; set; }
        public int CurrentTradeOfferID { get; set; }

        public DynastyDepositStatus()
        {

        }

    }
}
