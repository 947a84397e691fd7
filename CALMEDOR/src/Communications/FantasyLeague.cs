/*
 * Minimal league data: a PlayerOne league flag and a rules page URL.
 */
namespace CALMEDOR.Communications
{
    public class FantasyLeague
    {
        public bool PlayerOneLeague { get; set; }
        public string RulesPageUrl { get; set; }
    }
}
