/*
 * Carries one credit transaction's identifiers, description and entry fee between layers, with no
 * behavior of its own.
 */
namespace CALMEDOR.Communications
{
	public class Credit
	{
        public int CreditTranID { get; set; }
        public int LeagueAllocationMethodID { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public string CreditDesc { get; set; }
        public int EntryFee { get; set; }
    }
}
