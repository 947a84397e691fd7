namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Per-team draft and chat state; the int fields mirror database columns of the same names, so
    /// renaming them breaks that mapping.
    /// </summary>
    public class TeamStateSummaryItem
    {
        //the int values below coincide with columns with the same names in the db

        public int LeagueID { get; set; }
        /// <summary>
        /// LeagueID and TeamID together identify the team.
        /// </summary>
        public int TeamID { get; set; }

        /// <summary>
        /// the Team's current position in the draft
        /// </summary>
        public int CurrentDraftState { get; set; }

        /// <summary>
        /// the number of members of the league that must draft before your team is up again
        /// </summary>
        public int PicksUntilTurn { get; set; }

        /// <summary>
        /// the number indicating the AutoDraft status for the team.
        /// 0 = No | 1 = Yes
        /// </summary>
        public int AutoDraftStatus { get; set; }

        /// <summary>
        /// the number of unread chat messages the user has in this league
        /// </summary>
        public int UnreadChatMessages { get; set; }

        /// <summary>
        /// indicates whether the Unread Chat Messages alert should be displayed
        /// </summary>
        public bool ShowUnreadChatMessagesAlert { get; set; }

        public TeamStateSummaryItem()
        {
            
        }
    }
}
