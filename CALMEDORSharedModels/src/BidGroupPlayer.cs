/*
 * Plain data holder for one player's ID, first and last name, position label and NFL team label.
 */
namespace CALMEDOR.Communications
{
	public class BidGroupPlayer
	{
		public string PlayerID { get; set; } = null!;
		public string FirstName { get; set; } = null!;
		public string LastName { get; set; } = null!;
		public string PositionLabel { get; set; } = null!;
		public string NFLTeamLabel { get; set; } = null!;
	}
}
