/*
 * Carries one team's live draft and chat state by league and team ID, matching the observable
 * values MyTeamsTeam tracks.
 */
namespace CALMEDOR.Communications
{
    public class TeamStateSummaryItem
    {
        public int LeagueID { get; set; }

        public int TeamID { get; set; }

        public int CurrentDraftState { get; set; }

        public int PicksUntilTurn { get; set; }

        public int AutoDraftStatus { get; set; }

        public int UnreadChatMessages { get; set; }

        public bool ShowUnreadChatMessagesAlert { get; set; }


    }
}
