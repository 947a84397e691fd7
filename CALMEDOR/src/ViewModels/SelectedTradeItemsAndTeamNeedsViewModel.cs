/*
 * Carries the inputs for a trade search in one object: the rostered and full player lists, draft
 * picks, the players already selected, the partner team, planned drops, and league settings such
 * as age, scoring method and code.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using CALMEDOR.Communications;




namespace CALMEDOR.ViewModels
{
    public partial class SelectedTradeItemsAndTeamNeedsViewModel
    {
        public List<RosteredPlayerForTradeViewModel> AllRosteredPlayers { get; set; }
        public List<DraftPickForTradeViewModel> DraftPicks { get; set; }
        public List<SelectedPlayerForTradeViewModel> SelectedPlayers { get; set; }
        public int OtherTeamID { get; set; }
        //12:28PM 11/28/2020.
        //Dropping support.
        public List<TradeDropPlayer> DropPlayers { get; set; }
        /// <summary>
        /// Holds slot counts as a RosterPositionSlotsViewModel, so StartingLineupSlotCount is
        /// available on it.
        /// </summary>
        public RosterPositionSlotsViewModel AccountForDrops { get; set; }
        public decimal LeagueAgeForTradeSearch { get; set; }
        //2:06PM 01/04/2021.
        //Selected player search.
        public List<RosteredPlayerForTradeViewModel> AllPlayers { get; set; }
        //8:13PM 01/07/2021.
        public bool UsePartnerTeamMatchingRankings { get; set; }
        //9:51PM Wednesday, November 10, 2021.
        //Appended scoring method support.
        public int ScoringMethod { get; set; }
        //Start, 11:50AM, Tuesday 05/09/2023.
        public string LeagueCode { get; set; }
        public string LTUID { get; set; }
        //End, 11:50AM, Tuesday 05/09/2023.
    }
}
