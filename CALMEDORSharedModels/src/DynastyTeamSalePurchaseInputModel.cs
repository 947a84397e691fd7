/*
 * Pairs a team name with a purchase request ID; it has only the default constructor, so both
 * values are set through the properties.
 */
namespace CALMEDOR.Shared.Models
{
    public class DynastyTeamSalePurchaseInputModel
    {
        public string TeamName { get; set; }
        public int DynastyTeamForSalePurchaseRequestID { get; set; }
    }
}
