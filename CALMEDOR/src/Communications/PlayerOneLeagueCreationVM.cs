/*
 * Option lists for creating a PlayerOne league, league types and themes. Both are created empty in
 * the constructor so they can be filled directly.
 */
namespace CALMEDOR.Communications
{
    public class PlayerOneLeagueCreationVM
    {
        public List<PlayerOneLeagueType> LeagueTypes { get; set; }
        public List<PlayerOneTheme> Themes { get; set; }

        public PlayerOneLeagueCreationVM()
        {
            this.LeagueTypes = new List<PlayerOneLeagueType>();
            this.Themes = new List<PlayerOneTheme>();
        }

    }
}
