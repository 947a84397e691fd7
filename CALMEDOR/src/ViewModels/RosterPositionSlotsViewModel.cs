


/*
 * Holds the number of roster slots per position and adds up the starter positions.
 */
namespace CALMEDOR.ViewModels
{
    //8:49PM 06/01/2020.
    public class RosterPositionSlotsViewModel
    {
        public int Quarterback { get; set; }
        public int RunningBack { get; set; }
        public int WideReceiver { get; set; }
        public int TightEnd { get; set; }
        public int Flex { get; set; }
        public int SuperFlex { get; set; }
        public int Defense { get; set; }
        public int PlaceKicker { get; set; }
        public int BenchSlot { get; set; }
        public int IRSlot { get; set; }
        public int RosterCap { get; set; }

        /// <summary>
        /// Adds the eight starter counts and leaves out BenchSlot, IRSlot and RosterCap. For
        /// example, 1 QB, 2 RB, 2 WR, 1 TE, 1 FLEX, 0 SuperFlex, 1 defense and 1 kicker give 9.
        /// </summary>
        public int StartingLineupSlotCount
        {
            get
            {
                return (this.Quarterback + this.RunningBack + this.WideReceiver + this.TightEnd + this.SuperFlex + this.Flex + this.Defense + this.PlaceKicker);
            }
        }
    }
}
