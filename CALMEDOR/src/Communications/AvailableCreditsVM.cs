/*
 * Request and response shapes for asking which credit types a session holds.
 * AvailableCreditsInputModel carries only the session ID, and AvailableCreditsVM returns one
 * AvailableCreditTypeInfo per credit type, each with its entry fee, description and count.
 */
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class AvailableCreditsInputModel
    {
        public string SessionID { get; set; }

        public AvailableCreditsInputModel(string sessionID)
        {
            this.SessionID = sessionID;
        }
    }

    public class AvailableCreditsVM
    {
        public AvailableCreditsVM()
        {
            // Created empty, so callers can add to or enumerate the list without a null check.
            this.AvailableCreditTypes = new List<AvailableCreditTypeInfo>();
        }

        public List<AvailableCreditTypeInfo> AvailableCreditTypes { get; set; }
    }

    public class AvailableCreditTypeInfo
    {
        public int LeagueAllocationMethodID { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public int EntryFee { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// This is how many credits of this type the user currently has
        /// </summary>
        public int NumberOfCredits { get; set; }
        public string AllocationMethod_LeagueTypeID { get; set; }
    }
}
