using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// a view model for use on Draft Room View - Needs Tab - CALMEDOR MObile
    /// </summary>
    public class RosterPositionDrafted
    {
        public string Position { get; set; }

        /// <summary>
        /// Roster totals for one position, shown on the Needs tab.
        /// </summary>
        public int PlayersDrafted { get; set; }

        public int MinOnRoster { get; set; } //$$ Added 2020-08-13 - needed for determining if a position needs to be drafted or not.
        public int MaxOnRoster { get; set; } //$$2020-08-14 - needed for determining if team can add anymore players at that position

        public int MinToBeDrafted { get; set; }

        public string StartingSlotCategoryCode { get; set; }

        public string StartingSlotLabel { get; set; }

        public string StartingSlotShortLabel { get; set; }

        public bool FlexPosition { get; set; }

        public int StartingSlots { get; set; }

        public int SlotsFilled { get; set; }

        public int BenchPlayers { get; set; }

        public int NumOnRoster { get; set; }

        public bool StartingSlotsAvailable { get; set; }

        /// <summary>
        /// For example, 1 of 2 starting slots filled reads "1/2".
        /// </summary>
        public string SlotCountInfo { get { return this.SlotsFilled.ToString() + "/" + this.StartingSlots.ToString(); } }

    }

    public class UpcomingDraftPickRosterRequirementsViewModel
    {
        public List<TeamRosterComposition> PositionsDrafted { get; set; }

        /// <summary>
        /// a possible time & time warning put this on bottom of App Screen
        /// </summary>
        public bool PositionsRequireImmediateFillingToMeetsMinimumRequirements { get; set; }


        //Position codes.

        /// <summary>
        /// e.g.  "DF", "QB", "TE" etc. formatted in a String for JS to for interpret easily.
        /// </summary>
        public string PositionsMustDraft { get; set; }  //for 3 RB's enter -> "RB, RB, RB"

    }

    /// <summary>
    /// The JSON names differ from the C# names. Renaming these properties leaves the wire format
    /// unchanged, but editing the attribute strings breaks it.
    /// </summary>
    public class TeamRosterComposition
    {
        public string Position { get; set; } //QB, TE, RB, WR, PK, DF

        [Newtonsoft.Json.JsonProperty("PlayersDrafted")]
        public int PlayersDraftedAtPosition { get; set; }

        [Newtonsoft.Json.JsonProperty("MaxOnRoster")]
        public int MaxAllowedAtPosition { get; set; }

        [Newtonsoft.Json.JsonProperty("MinToBeDrafted")]
        public int MinRequiredAtPosition { get; set; }

    }
}
