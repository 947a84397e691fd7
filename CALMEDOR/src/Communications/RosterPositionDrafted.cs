namespace CALMEDOR.Communications
{
    /// <summary>
    /// Per-position roster counts and limits for one team during the draft.
    /// </summary>
    public class RosterPositionDrafted
    {
        public string Position { get; set; }
        public int PlayersDrafted { get; set; }
        public int MinOnRoster { get; set; }
        public int MaxOnRoster { get; set; }
        public int MinToBeDrafted { get; set; }
        public string StartingSlotCategoryCode { get; set; }  //For the first position (QB) the value will be QB; for the second it will be FLEX (Uncategorized player positions are grouped under FLEX)
        public string StartingSlotLabel { get; set; }  //This label will be used on the positional counter page to list out all starting positions a player in this category can play
        public string StartingSlotShortLabel { get; set; } //This label will be used on the positional counter page to list out all starting positions a player in this category can play
        public bool FlexPosition { get; set; } //If true, a user can draft towards more than one position slot register counts for players drafted in this category
        public int StartingSlots { get; set; }
        public int SlotsFilled { get; set; }
        public int BenchPlayers { get; set; }
        public int NumOnRoster { get; set; } //This contains count of starting players plus bench players -- this allows us to compare agains the MaxOnRoster value to avoid draft harvesting
        public bool StartingSlotsAvailable { get; set; }  //For positions outside the flex, this value tells us whether requires 2 RBs and we've drafted 3, stating another position would not help us meet the requirements of the roster.  Bench positions are always drafted so if a team has 2 starting spots available at a given position and at least one bench spot available, this value will always be true

        /// <summary>
        /// Filled over total starting slots, for example "1/2". Bench players are not counted here.
        /// </summary>
        public string SlotCountInfo { get { return SlotsFilled.ToString() + "/" + StartingSlots.ToString(); } }

    }
}
