/*
 * Wraps a league's transaction report items, starting with an empty list rather than null.
 */
namespace CALMEDOR.Communications
{
    public class CALMEDORLeagueTransactions
    {
        public CALMEDORLeagueTransactions()
        {
            Transactions = new List<TransactionsReportItemForMobile>();
        }

        public List<TransactionsReportItemForMobile> Transactions { get; set; }
    }
}
