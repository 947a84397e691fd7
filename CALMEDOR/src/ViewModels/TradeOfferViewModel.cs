/*
 * Gives the trade offer model a sorting entry point and a validation hook.
 */
using CALMEDOR.Communications;


namespace CALMEDOR.ViewModels
{
    //10:46AM 12/03/2019.
    public partial class TradeOfferViewModel
    {
        //1:20PM 12/01/2020.
        //Sorting methods and functions.
        public void SortPlayersByPriority()
        {
            // Sorts from the viewing team's side, so ViewingTeamID must be set first.
            this.SortPlayersByPriorityViewingTeamInTradeAlternate(this.ViewingTeamID);
        }
        //9:40AM 02/07/2020.
        public int Validate()
        {
            return 1;
        }
    }
}
