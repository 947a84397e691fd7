using System;

namespace CALMEDOR.Communications
{
    /// <summary>
    /// Holds exit data for the two playoff challenge formats, each with its own lock date and
    /// unowned counts.
    /// </summary>
    public class AllowUsersToExitPlayoffChallengeLeaguesVM
    {
        // roster lock date
        public DateTime PCRosterLockDate { get; set; }
        public DateTime PCDRRosterLockDate { get; set; }
        // pc counts
        public int FFPCPC_UnownedTeams { get; set; }
        public int AlbetorPC_UnownedTeams { get; set; }
        // pcdr counts
        public int FFPCPCDR_UnownedTeams { get; set; }
        public int AlbetorPCDR_UnownedTeams { get; set; }
        // does the eject button get exposed
        public bool DisplayExitButton { get; set; }
        // summary message of league status (roster unlock, FCFS)
        public string ExitStatusMessage { get; set; }
    }
}
