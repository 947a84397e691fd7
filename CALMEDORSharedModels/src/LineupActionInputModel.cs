/*
 * Plain request models sent for lineup moves, terminations and drops. The two constructors set the
 * session, LTUID and player ID in the order given.
 */
namespace CALMEDOR.Shared.Models
{
	public class LineupActionInputModel
    {
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int ActionType { get; set; }
        public string PlayerID { get; set; }
        public string ActionPlayerSlotLabel { get; set; }
        public bool ActionPlayerIsStarter { get; set; }
        public string TargetSlotLabel { get; set; }
        public string PlayerIDSwappingWith { get; set; }
    }

    public class TerminatePlayerInputModel
    {
        public string SessionID { get; set; }
        public int SiteUserID { get; set; }
        public string LTUID { get; set; }
        public string TerminatingPlayerID { get; set; }
        /// <summary>
        /// SiteUserID is not set here and stays 0 until assigned.
        /// </summary>
        public TerminatePlayerInputModel(string sessionID, string ltuid, string terminatingPlayerID)
        {
            SessionID = sessionID;
            LTUID = ltuid;
            TerminatingPlayerID = terminatingPlayerID;
        }
    }

    public class DropPlayerInputModel
    {
        public string SessionID { get; set; }
        public string LTUID { get; set; }
        public string PlayerID { get; set; }
        public DropPlayerInputModel(string sessionID, string ltuid, string playerID)
        {
            SessionID = sessionID;
            LTUID = ltuid;
            PlayerID = playerID;
        }
    }
}
