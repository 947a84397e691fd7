/*
 * Carries one league value, the address of its rules page.
 */
namespace CALMEDOR.Shared.Models
{
    public class FantasyLeague
    {
         public string RulesPageUrl { get; set; }
    }
}
