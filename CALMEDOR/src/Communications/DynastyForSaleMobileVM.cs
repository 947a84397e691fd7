/*
 * Holds one page of a mobile for-sale listing. Three counts sit beside the list of teams shown and
 * a flat list of rostered players. The constructor gives both lists empty instances, so callers
 * can add or enumerate without a null check.
 */
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class DynastyForSaleMobileVM
    {

        public int TotalTeamsForSale { get; set; }        
        public int TotalFilteredTeamsForSale { get; set; }
        public int TeamsForSaleDisplayed { get; set; }
        public List<DynastyTeamForSaleMobile> TeamsForSale { get; set; }
        public List<DynastyForSaleMobile_RosteredPlayer> RosteredPlayers { get; set; }
        public DynastyForSaleMobileVM()
        {
            TeamsForSale = new List<DynastyTeamForSaleMobile>();
            RosteredPlayers = new List<DynastyForSaleMobile_RosteredPlayer>();
        }
    }
}
