/*
 * Defines the data shapes a trade screen uses. NewTradeViewModelForMobile holds the initiating
 * team's roster and draft picks and the teams it could trade with. TradeTeamViewModelForMobile
 * holds the other side's roster and picks. DropPlayersForTradeViewModel holds a result code, a
 * message, how many players must be dropped, the roster and the chosen drop list. No list is
 * created here, so each stays null until set.
 */
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class NewTradeViewModelForMobile
    {
        public int InitiatingTeamID { get; set; }
        public List<TradeWithTeam> OtherTeamsInLeague { get; set; }
        public List<RosteredPlayerForTradeViewModel> InitiatingTeamRoster { get; set; }
        public List<DraftPickForTradeViewModel> InitiatingTeamDraftPicks { get; set; }
    }
    public class TradeWithTeam
    {
        public int TeamID { get; set; }
        public string TeamName { get; set; }
    }

    public class TradeTeamViewModelForMobile
    {
        public int OtherTeamID { get; set; }
        public List<RosteredPlayerForTradeViewModel> OtherTeamRoster { get; set; }
        public List<DraftPickForTradeViewModel> OtherTeamDraftPicks { get; set; }
    }

    public class DropPlayersForTradeViewModel
    {
        public int ResultCode { get; set; }
        public string InvalidRosterMessage { get; set; }
        public int NumPlayersToDrop { get; set; }

        public List<RosteredPlayerViewModel> Roster { get; set; }
        public List<RosteredPlayerViewModel> DropList { get; set; }
    }
}
