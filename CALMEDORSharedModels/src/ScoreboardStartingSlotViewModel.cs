/*
 * One roster slot row on a matchup scoreboard, pairing each team's player in that slot with fill
 * flags and a compact label.
 */
using System;

using System.Runtime.CompilerServices;

namespace CALMEDOR.Shared.Models
{
    public  class ScoreboardStartingSlotViewModel
    {
        public string SlotLabel { get; set; } = null!;

        public string SlotLabelShortened {
            get
            {
                // The match ignores case, so "SuperFlex" gives "SFLX" and "FLEX" gives "FLX".
                // Other labels are returned unchanged in their original casing, and a null
                // SlotLabel throws.
                switch (this.SlotLabel.ToLower())
                {
                    case "superflex":
                        return "SFLX";
                        
                    case "flex":
                        return "FLX";
                    default: 
                        return this.SlotLabel;
                }

            }
        }
        public bool FlexPosition { get; set; }
        public bool SlotFilledForTeam1 { get; set; }
        public bool SlotFilledForTeam2 { get; set; }
        public ScoreboardPlayerViewModel Team1Player { get; set; } = null!;
        public ScoreboardPlayerViewModel Team2Player { get; set; } = null!;
    }
}
