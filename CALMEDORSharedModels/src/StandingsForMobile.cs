/*
 * Holds the data shapes for a league standings screen and a transactions list. A LeagueDivision
 * groups StandingsForMobile rows, one per team, and CALMEDORLeagueTransactions wraps a list of
 * report items. Both list-owning constructors start with an empty list, so callers can add rows at
 * once without a null check.
 */
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class LeagueDivision
    {
        public int DivisionID { get; set; }
        public string DivisionName { get; set; }
        public List<StandingsForMobile> StandingsRecords { get; set; }

        public LeagueDivision(int divisionID, string divisionName)
        {
            DivisionID = divisionID;
            DivisionName = divisionName;
            StandingsRecords = new List<StandingsForMobile>();
        }
    }

    public class StandingsForMobile
    {
        public int DivisionID { get; set; }
        public string DivisionName { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public int Wins { get; set; }
        public int Losses { get; set; }
        public int Ties { get; set; }
        public decimal TotalPoints { get; set; }
        public int VictoryPoints { get; set; }
        public int PlayoffsSeeding { get; set; }
        public bool CurrentPlayoffsTeam { get; set; }
        public bool ExperiencedUser { get; set; }
        public string PlayoffsSeedingLabel
        {
            get
            {
                // The label is blank for any team outside the current playoff field, even when
                // PlayoffsSeeding holds a number. A playoff team seeded 3 shows "#3".
                if (this.CurrentPlayoffsTeam == true)
                {
                    return "#" + this.PlayoffsSeeding;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public bool EmpireReigningChamp { get; set; }
    }

    public class CALMEDORLeagueTransactions
    {
        public List<TransactionsReportItemForMobile> Transactions { get; set; }

        public CALMEDORLeagueTransactions()
        {
            Transactions = new List<TransactionsReportItemForMobile>();
        }
    }
}
