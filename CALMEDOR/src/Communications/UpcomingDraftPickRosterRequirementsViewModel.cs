/*
 * Describes which positions a team has drafted and which it still must draft. The JsonProperty
 * attributes let Newtonsoft.Json read the JSON names PlayersDrafted, MaxOnRoster and
 * MinToBeDrafted into the differently named properties.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class UpcomingDraftPickRosterRequirementsViewModel
    {
        public List<TeamRosterComposition> PositionsDrafted { get; set; } //Positional breakdown of players we've currently drafted

        public bool PositionsRequireImmediateFillingToMeetsMinimumRequirements { get; set; }

        public string PositionsMustDraft { get; set; } //Pos we must draft
    }
    public class TeamRosterComposition
    {
        public string Position { get; set; }
        
        [JsonProperty("PlayersDrafted")]
        public int PlayersDraftedAtPosition { get; set; }

        [JsonProperty("MaxOnRoster")]
        public int MaxAllowedAtPosition { get; set; }

        [JsonProperty("MinToBeDrafted")]
        public int MinRequiredAtPosition { get; set; }
    }
}
