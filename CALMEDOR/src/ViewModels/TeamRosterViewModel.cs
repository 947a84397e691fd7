/*
 * Adds the league type ID and scoring method name to the team roster model.
 */
using Microsoft.Maui.Controls;
using Humanizer;



namespace CALMEDOR.ViewModels
{
    public partial class TeamRosterViewModel
    {
        public int LeagueTypeID { get; set; }
        public string ScoringMethodName { get; set; }
    }
}
