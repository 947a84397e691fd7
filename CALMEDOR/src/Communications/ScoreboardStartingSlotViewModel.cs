/*
 * Describes one starting-lineup slot on a scoreboard and the player, if any, each of the two teams
 * has in it.
 */
namespace CALMEDOR.Communications
{
    public class ScoreboardStartingSlotViewModel
    {
        public string SlotLabel { get; set; }

        public bool FlexPosition { get; set; }

        public bool SlotFilledForTeam1 { get; set; }

        public bool SlotFilledForTeam2 { get; set; }

        public ScoreboardPlayerViewModel Team1Player { get; set; }

        public ScoreboardPlayerViewModel Team2Player { get; set; }

        public string SlotLabelShortened { get {
                // The match ignores case, so "SuperFlex" gives "SFLX" and "flex" gives "FLX".
                // Other labels are returned unchanged. SlotLabel must be non-null.
                switch (SlotLabel.ToLower())
                {
                    case "superflex":
                        { return "SFLX"; }
                    case "flex":
                        { return "FLX"; }
                    default:
                        { return SlotLabel; }
                }
            }
        }
    }
}
