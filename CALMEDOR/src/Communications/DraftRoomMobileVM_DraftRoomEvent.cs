namespace CALMEDOR.Communications
{
    /// <summary>
    /// Record of one draft room event such as a user entering; EventTypeID values are not
    /// interpreted here.
    /// </summary>
    public class DraftRoomMobileVM_DraftRoomEvent
    {
        public int DraftRoomEventID { get; set; }
        public DateTime EventTimestamp { get; set; }
        public int EventTypeID { get; set; }  //  e.g. user entered the draft room				
        public int LeagueID { get; set; }
        public string PlayerID1 { get; set; } //This is the current user for the Draft Room view
    }
}
