namespace CALMEDOR.Communications
{
    public class LaunchBehaviorInputModel
    {
        public int LeagueAllocationMethodID { get; set; }
        public int LeagueTypeGroupID { get; set; }

        public LaunchBehaviorInputModel()
        {

        }

        /// <summary>
        /// Parameter: Two numbers separated by _ (The LeagueAllocationMethodID and the LeagueTypeGroupID)
        /// </summary>
        /// <param name="creditToUseDetails"></param>
        public LaunchBehaviorInputModel(string creditToUseDetails)
        {
            // Example: "3_7" gives 3 and 7. Fewer than two parts throws IndexOutOfRangeException.
            // Non-numeric parts throw FormatException, too-large values throw OverflowException,
            // and extra parts are ignored.
            string[] words = creditToUseDetails.Split('_');

            this.LeagueAllocationMethodID = Convert.ToInt32(words[0]);
            this.LeagueTypeGroupID = Convert.ToInt32(words[1]);
        }
    }
}
