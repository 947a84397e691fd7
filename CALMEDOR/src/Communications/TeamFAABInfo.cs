/*
 * Carries a team's league ID and name, its team name and its FAAB balance.
 */
namespace CALMEDOR.Communications;

public class TeamFAABInfo
{
    public int LeagueID { get; set; }
    public string LeagueName { get; set; }
    public string TeamName { get; set; }
    public int FAABBalance { get; set; }
}
