/*
 * Holds one team's leaderboard row whose weekly points arrive as strings under the mapped JSON
 * names, and converts them to decimals according to DisplayWeek.
 */
using Newtonsoft.Json;

namespace CALMEDOR.Communications
{
	public class FFPCVPLeaderboardItemForMobile
	{
		public int LeagueID { get; set; }
		public int TeamID { get; set; }
		public string TeamName { get; set; }
		public bool ExperiencedOwner { get; set; }
		public int DisplayWeek { get; set; }

		[JsonProperty("WK15Points_VPLeagueLeaderboard")]
		public string WK15Points { get; set; }
		[JsonProperty("WK16Points_VPLeagueLeaderboard")]
		public string WK16Points { get; set; }
		[JsonProperty("WK17Points_VPLeagueLeaderboard")]
		public string WK17Points { get; set; }
		[JsonProperty("WK16And17TotalPoints_VPLeagueLeaderboard")]
		public string WK16And17TotalPoints { get; set; }
		public decimal WK15PointsDecimal
		{
			get
			{
				// TryParse leaves 0 when the string is null, empty or not a number, so a missing
				// score reads as 0.
				decimal retVal = 0.00m;
				decimal.TryParse(this.WK15Points, out retVal);
				return retVal;
			}
		}
		public decimal WeekPointsDecimal
		{
			get
			{
				decimal retVal = 0.00m;
				// Picks the string that matches DisplayWeek, e.g. week 16 parses WK16Points; any
				// week outside 15 to 17 returns 0.
				switch (this.DisplayWeek)
				{
					case 15:
						decimal.TryParse(WK15Points, out retVal);
						break;
					case 16:
						decimal.TryParse(WK16Points, out retVal);
						break;
					case 17:
						decimal.TryParse(WK17Points, out retVal);
						break;
				}
				return retVal;
			}
		}
		public decimal TotalPointsDecimal
		{
			get
			{
				decimal retVal = 0.00m;
				// Week 15 uses its own points as the total, while weeks 16 and 17 both read the
				// combined WK16And17TotalPoints value.
				switch (this.DisplayWeek)
				{
					case 15:
						decimal.TryParse(WK15Points, out retVal);
						break;
					case 16:
						decimal.TryParse(WK16And17TotalPoints, out retVal);
						break;
					case 17:
						decimal.TryParse(WK16And17TotalPoints, out retVal);
						break;
				}
				return retVal;
			}
		}
	}
}
